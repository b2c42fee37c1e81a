/*
 * Star or diamond pickup. Touching a pet by collision or by trigger adds scaled score, records the
 * star on the pet, plays the sound and particles, and hides the light, sprite and shine. While
 * enabled, it subscribes LevelReset to the level manager's reset event, so a reset brings back its
 * visuals and collider before the base reset runs. DestroyDiamond marks it inactive and calls the
 * base OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class Star : PowerUp {
	public bool isLevelItem;
	
	public bool isMain;
	
	public float starTime;
	
	public float flashTime;
	
	private float currentStarTime;
	
	/// <summary>
	/// Static, so every star shares this one clip.
	/// </summary>
	public static AudioClip endSound;
	
	/// <summary>
	/// Static like endSound: shared by all stars, not set per instance.
	/// </summary>
	public static AudioClip starMusic;
	
	public AudioClip pickupSound;
	
	public ParticleSystem starParticleSystem;
	
	public ParticleSystem pickupParticleSystem;
	
	public Light starLight;

    public GameObject sprite;

    public GameObject shine;

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps disabled stars from
        // reacting to level resets.
        LevelManager.OnLevelReset += LevelReset;
    }

    void OnDisable()
    {
        LevelManager.OnLevelReset -= LevelReset;
    }

    void Awake()
    {
        // Runs in Awake, before any reset, so the base class knows the position to return to.
        SetStartTransform();
    }

	public SphereCollider sphereCollider;
	
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.GetComponent("Pet") != null)
		{
			tempPet = (Pet) col.gameObject.GetComponent("Pet");

			// Score is the star's base score times the pet's multiplier, e.g. 100 × 2 gives 200.
			tempPet.score += AddScore(tempPet.multiplier);

			// Turning the collider off first keeps later contacts from scoring the same star
			// again.
			sphereCollider.enabled = false;
            starParticleSystem.enableEmission = false;
            if (pickupSound != null)
            {
                // Any clip already playing is stopped so the pickup sound is heard alone.
                audioSource.Stop();
                audioSource.PlayOneShot(pickupSound);
            }

			tempPet.levelStars.Add(this);
			
			// Only this collision path takes the star off the obstacle list.
			if (ObstacleManager.obstaclesInSceneList != null)
				ObstacleManager.obstaclesInSceneList.Remove(this);
			
			Debug.Log("DEACTIVATE LIGHT");
			starLight.enabled = false;
			
			// Diamonds are recognised only by the object's name prefix.
			if (this.gameObject.name.StartsWith("Diamond"))
			{
				tempPet.PlayDiamondGrabSound();
			}

			if (pickupParticleSystem != null)
			{
				pickupParticleSystem.Play();
			}

            if (sprite)
                sprite.SetActive(false);

            if (shine)
                shine.SetActive(false);
		}
	}
	
	//Public for diamond special case
	public void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.GetComponent("Pet") != null)
		{
			tempPet = (Pet) col.gameObject.GetComponent("Pet");

			// Same pickup as the collision path, but the star stays on the obstacle list and
			// nothing is logged.
			tempPet.score += AddScore(tempPet.multiplier);

			sphereCollider.enabled = false;
            starParticleSystem.enableEmission = false;
            if (pickupSound != null)
            {
                audioSource.Stop();
                audioSource.PlayOneShot(pickupSound);
            } 

			tempPet.levelStars.Add(this);
			
			starLight.enabled = false;
			
			if (this.gameObject.name.StartsWith("Diamond"))
			{
				tempPet.PlayDiamondGrabSound();
			}

			if (pickupParticleSystem != null)
			{
				pickupParticleSystem.Play();
			}

            if (sprite)
                sprite.SetActive(false);

            if (shine)
                shine.SetActive(false);
		}
	}

    public override void LevelReset()
    {
        if (sprite)
            sprite.SetActive(true);

        if (shine)
            shine.SetActive(true);

        // Everything hidden on pickup is restored before base.LevelReset runs.
        sphereCollider.enabled = true;
		starLight.enabled = true;
        starParticleSystem.enableEmission = true;
		base.LevelReset();
    }
	
	public void DestroyDiamond()
	{
        isActive = false;
        OnDestroy();
	}
}
