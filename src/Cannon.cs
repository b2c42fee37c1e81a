/*
 * Fires pooled Bullet objects along the barrel's direction and keeps the fire animation in step
 * with a set rate. WaitAndFire starts itself again each period and plays the animation. Fire picks
 * a free bullet or makes one, launches it and plays a sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cannon : MonoBehaviour
{
    public Bullet bullet;
    public float fireRatePerSecond;
    public Animation cannonAnimation;
    public Transform cannonBarrel;
    public Transform bulletStart;

    public AudioClip cannonFireClip;

	public float distance = 10.0f;
	public float bulletSpeed = 10.0f;
	
	[HideInInspector]
	public List<Bullet> bullets = new List<Bullet>();
	Bullet tempBullet;
	

	void Start ()
	{
		StartCoroutine(WaitAndFire());
	}

	IEnumerator WaitAndFire ()
	{
		// The floor keeps a zero or negative rate from dividing by zero: a rate of 0 gives a 100
		// second wait.
		float fireRate = 1 / Mathf.Max(.01f, fireRatePerSecond);
		
        yield return new WaitForSeconds(fireRate);
        
		StartCoroutine(WaitAndFire());
		cannonAnimation.Play("Cannon", PlayMode.StopAll);
        cannonAnimation.wrapMode = WrapMode.Once;
        // A clip longer than the time between shots is sped up to fit it; speed never drops below 1.
        cannonAnimation["Cannon"].speed = Mathf.Max(1.0f, cannonAnimation["Cannon"].length * fireRatePerSecond);
	}

	public void Fire ()
    {
        if (bullet == null) return;

		tempBullet = bullets.Find(x => x.canFire);
		
		if(!tempBullet)
        {
            tempBullet = Instantiate(bullet, transform.position, Quaternion.identity) as Bullet;
        
            tempBullet.name = "" + bullets.Count;
            
 			bullets.Add(tempBullet);
		}
			
		// The +90 makes a barrel rotation of zero fire straight up. A barrel z of 300 gives 390,
		// which is normalised below to 30 degrees, about 0.52 radians.
		float angle = cannonBarrel.rotation.eulerAngles.z + 90;
		
		tempBullet.Fire(bulletStart.position, bulletSpeed, distance, Quaternion.Euler(Vector3.forward * angle).eulerAngles.z * Mathf.Deg2Rad);
		
		if(audio != null && cannonFireClip != null)
        {
            audio.pitch = Random.Range(0.8f, 1.0f);
            audio.PlayOneShot(cannonFireClip);
        }
    }
}
