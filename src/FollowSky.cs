/*
 * Keeps a two-layer sky behind the camera and cross-fades it through the sprites list while the
 * pet plays. Leaving Waiting starts the music and a WaitAndSwitch, SwitchSky, FadeSky loop that
 * restarts itself. Win or Waiting stops both, and Waiting also resets the layers through Setup.
 * Whichever renderer is fully opaque is the one faded out next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FollowSky : MonoBehaviour {

	public float followDistance;
	public float waitTime;
	public AnimationCurve transitionCurve;
	public SpriteRenderer spriteRenderer1;
	public SpriteRenderer spriteRenderer2;
	public List<Sprite> sprites;
	public Transform followTarget;
	public Pet pet;
	public AudioSource audioSource;

	bool hasStart;

	// Use this for initialization
	void Start () {
		Setup();
	}
	
	// Update is called once per frame
	void Update () {
		if(pet != null){
			// Music and the sky cycle start once when the pet leaves Waiting. hasStart stops them
			// from restarting every frame, and a win keeps them stopped.
			if(pet.currentState != Pet.CurrentState.Waiting && pet.currentState != Pet.CurrentState.Win && !hasStart){
				hasStart = true;
				audioSource.Play();
				StartCoroutine(WaitAndSwitch());
			}else if(pet.currentState == Pet.CurrentState.Win || pet.currentState == Pet.CurrentState.Waiting){
				hasStart = false;
				audioSource.Stop();
				StopAllCoroutines();
				if(pet.currentState != Pet.CurrentState.Win){
					Setup();
				}
			}
			pet.originalFallSpeed = 3;
		}else{
			pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
		}

		// Pauses the music while time is frozen and resumes it only when timeScale is exactly 1;
		// other scales leave it as is.
		if(Time.timeScale == 0 && hasStart){
			audio.Pause();
		}else if(Time.timeScale == 1 && hasStart && !audio.isPlaying){
			audio.Play();
		}

		if(followTarget != null){
			transform.position = followTarget.position- Vector3.up*followDistance+Vector3.forward*15;
		}else{
			FindCamera();
		}
	}

	void Setup(){
		spriteRenderer1.sprite = sprites[0];
		spriteRenderer1.color = new Color(1,1,1,1);
		spriteRenderer2.sprite = sprites[0];
		spriteRenderer2.color = new Color(1,1,1,0);
		FindCamera();
	}

	void FindCamera(){
		if(followTarget == null){
			CameraFollow camera = FindObjectOfType<CameraFollow>();
			if(camera){
				followTarget = camera.transform;
			}
		}
	}

	IEnumerator WaitAndSwitch(){
		// A waitTime of zero or less ends the cycle, so no further switch is scheduled.
		if(waitTime <= 0){
			yield break;
		}else{
			yield return new WaitForSeconds(waitTime);
			SwitchSky();			
		}
	}

	public void SwitchSky(){
		// Renderer 1 fully opaque means it is showing, so the next sprite goes into renderer 2 and
		// fades in over it.
		if(spriteRenderer1.color.a >= 1f){
			spriteRenderer2.sprite = GetSprite();
			StartCoroutine(FadeSky(spriteRenderer2, spriteRenderer1));
		}else{
			spriteRenderer1.sprite = GetSprite();
			StartCoroutine(FadeSky(spriteRenderer1, spriteRenderer2));
		}
	}

	Sprite GetSprite(){
		int index1 = sprites.IndexOf(spriteRenderer1.sprite);
		int index2 = sprites.IndexOf(spriteRenderer2.sprite);
		// Steps on from whichever renderer holds the later sprite and wraps to 0; e.g. with 3
		// sprites, indices 2 and 1 give 3, which wraps to 0.
		int newIndex = index1+1;

		if(index1 < index2){
			newIndex = index2+1;
		}
		if(newIndex >= sprites.Count){
			newIndex = 0;
		}
		return sprites[newIndex];
	}

	IEnumerator FadeSky(SpriteRenderer fadeIn, SpriteRenderer fadeOut){
		float time = 0;
		// Runs until the curve's last key time; the curve value is the incoming alpha and its
		// complement the outgoing one.
		while(time < transitionCurve[transitionCurve.length-1].time){
			time += Time.deltaTime;
			float alpha = transitionCurve.Evaluate(time);
			fadeIn.color = new Color(1,1,1,alpha);
			fadeOut.color = new Color(1,1,1,1-alpha);
			yield return null;
		}
		StartCoroutine(WaitAndSwitch());
	}
}
