/*
 * Drives a player-controlled pet that falls through a level, using keyboard, touch and tilt input,
 * and also builds its look from per-bone part data. Each frame Update applies steering, flap and
 * fall movement, then StateManager acts on currentState, while FixedUpdate reads touch and the
 * filtered accelerometer and LateUpdate zeroes the rigidbody so only transform changes move the
 * pet. Flapping drains flapPower, which refills while not flapping and is shown on staminaGauge.
 * Power-ups in powerUps are ticked from Update and LateUpdate and handed to ObstacleManager once
 * flagged for removal. PetPartData entries are matched by bone name to SpriteRenderers in
 * spriteBones, with bones ending in L mirrored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;


public class Pet : MonoBehaviour{
	public enum CurrentState{ Idle, Splat, Flapping, Waiting, StartFalling, Win, Still, Frozen}
	
	/// <summary>
	/// Set on the first frame a flap is held, so the halved fall speed is worked out once per flap
	/// and not again each frame.
	/// </summary>
	private bool prevSpeedSet = false;
	private bool isRotating = false;
	/// <summary>
	/// Lets Pause record previousState only once per pause, even if Pause(true) is called
	/// repeatedly.
	/// </summary>
	private bool setState = false;
	public bool canDive = true;
	public bool canFlap = true;
	public bool canControl = true;
	public bool canMove = true;
	public bool canBlink = true;
	
	public string petName = "Blank";
    
    public float rotateAmount = 0.0f;
	public float rotSpeed = 0.0f;

    public bool isDiving = false;
	public bool touchDive = false;
	public bool isFlapping = false;
    public bool isTired = false;
    public bool isDizzy = false;
    public bool isPowerful = false;
	
	public int score = 0;
	public int multiplier = 0;
	
	public float speed = 0.0f;
	public float fallSpeed = 0.0f;
	public float velocityCap = 0.0f;
	
	public Vector2 touchSpeed = Vector2.zero;
	public Vector2 maxTouchSpeed = Vector2.zero;
	public Vector2 minTouchSpeed = Vector2.zero;
	public float tiltSpeed = 0.0f;
	public float maxTiltSpeed = 0.0f;
	public float minTiltSpeed = 0.0f;
	
	public float slowTilt = 0.0f;	
	public float whirlWindTilt = 0.0f;
	
	public Dictionary<string, float> boneScale = new Dictionary<string, float>();
	public float velocity = 0.0f;
	
	//fal and rise
	public float previousFallSpeed = 0.0f;
	/// <summary>
	/// Always twice fallSpeed, as set in Start and by the FallSpeed setter.
	/// </summary>
	public float fallSpeedClamp = 0.0f;
	
	public float maxFlapPower = 0.0f;
	public float regenFlapSpeed = 0.0f;
	
	public float originalFallSpeed = 0.0f;
	public float additionFall = 0.0f;
	
	/// <summary>
	/// Stamina for flapping: drained by one per second while in Flapping, refilled by
	/// regenFlapSpeed per second otherwise, and capped at maxFlapPower.
	/// </summary>
	public float flapPower = 0.0f;
	
	public float slowFall = 0.0f;
    
    // Quickly add an atlas for each pet
	public Material atlas;
	
	//Item Power ups
	public List<PowerUp> powerUps = new List<PowerUp>();
	public List<Star> levelStars = new List<Star>();
	
	//States
	public CurrentState currentState = CurrentState.Waiting;
	public CurrentState previousState = CurrentState.Waiting;
	
	public Collider petCollider;
	
	public float divingTouchTrigger = 0.0f;
	public float flappingTouchTrigger = 0.0f;
    
	public Gauge staminaGauge;
	
	public float slowVelocitySpeed = 0.0f;
	public float decelerateSpeed = 0.0f;
	public float boostFallSpeed = 0.0f;
	public float boostSlowSpeed = 0.0f;
	
	//Sound & pitch
	public string petNoiseProfile;
    public AudioSource petNoise;
    public AudioClip jumpAudioClip;
    public AudioClip diamondGrabAudioClip;
    public AudioClip victoryAudioClip;

    public AudioSource flapAudioSource;
    public AudioSource diveAudioSource;
    public AudioSource splatAudioSource;
    public AudioSource balloonAudioSource;

 	public float jumpAudioVolume = 1.0f;
    public float victoryAudioVolume = 1.0f;
    public float diamondGrabVolume = 1.0f;
	
	public float petPitch = 1.0f;
	
	// part indexcc
	public int petIndex = 0;
	
	[HideInInspector]
	public PetWriterReader writeRead;
	public float resetSpeed = 0.0f;
	public float fastVelocity = 0.0f;
	public bool isFrozen = false;
    public string petUser = "Premade";
	public Animator petAnimator;
	
	public List<SpriteRenderer> spriteBones = new List<SpriteRenderer>();
	
	public List<PetPartData> petParts = new List<PetPartData>();
	
	public BoxCollider fullCollider;
	
	public GameObject animationBase;
	
	//Blinking 
	bool isBlinking = false;
	
	// Testing for new Acceleramenter
	public bool useAccelerometer = true;
	public float clampDiff = 0.0f;
	public float maxMoveSpeed = 0.0f;
	private float maxBlinkTime = 10.0f;
	private float minBlinkTime = 0.5f;
	private float AccelerometerUpdateInterval = 1.0f / 60.0f;
	// The greater the value of LowPassKernelWidthInSeconds, the slower the
	// filtered value will converge towards current input sample (and vice versa).
	private float LowPassKernelWidthInSeconds = 1.0f;
	/// <summary>
	/// Worked out again in Start as AccelerometerUpdateInterval / LowPassKernelWidthInSeconds,
	/// (1/60) / 1 = 1/60, so each filtered step moves about 1.7% of the way to the new reading.
	/// </summary>
	private float LowPassFilterFactor = 1.0f / 60.0f; 
	/// <summary>
	/// Only x is filtered; y and z keep the reading taken in Start.
	/// </summary>
	private Vector3 lowPassValue = Vector3.zero;
	
	/// <summary>
	/// Set by an arrow key this frame; while false, Update eases velocity back toward zero.
	/// </summary>
	private bool input = false;
	/// <summary>
	/// Keeps the once-only Splat work (death camera, hit animation, sound, vibration) from
	/// repeating each frame.
	/// </summary>
	private bool finishSplat = false;
	private bool vibrate = false;
	private bool winSound = false;
	private bool jumpPlayed = false;
	private bool earUpdating = false;
	/// <summary>
	/// While true, Update shrinks additionFall each frame until it drops below zero.
	/// </summary>
	private bool boost = false;
	
	//Temp Touch var to determine if finger passed over pet
	private float touchDistance = 0.0f;
	/// <summary>
	/// Seconds left until the next blink; it starts at zero, so the first Blink call outside Splat
	/// shuts the eyes at once.
	/// </summary>
	private float currentBlinkTime;
	private float blinkTime;
	
	/// <summary>
	/// Created on the first StartFalling and destroyed by Update once its particles have all died.
	/// </summary>
	private ParticleSystem balloonSystem;
	private Color balloonColor;
    
    
    // Prefabs
	public CameraFollow followCameraPrefab;
    public GameObject balloonParticles;
    
    // Test for blinking
	public SpriteRenderer blinkEyeL;
	public SpriteRenderer blinkEyeR;
	public SpriteRenderer balloonSprite;
	public SpriteRenderer eyeL;
	public SpriteRenderer eyeR;
	
	/// <summary>
	/// Half the collider's width, set in ResetPet and used by GetBounds so the pet's edge, not its
	/// centre, stops at a wall.
	/// </summary>
	float halfCollider = 0.0f;
	public float splatTime = 0.5f;
	
	/// <summary>
	/// Horizontal limits for tilt movement, recomputed by GetBounds on every Accelerameter call.
	/// </summary>
	public float minClamp = 0.0f;
	public float maxClamp = 0.0f;

	/// <summary>
	/// The camera is made here so it exists before other Start methods run; petCollider is cached
	/// for later use.
	/// </summary>
	void Awake(){
		// start a camera
		InstantiateCamera();
        
		petCollider = gameObject.GetComponent(typeof(Collider)) as Collider;
	}
	
	/// <summary>
	/// Sound clips are looked up by petNoiseProfile, and flapPower starts full so the first flap is
	/// available at once.
	/// </summary>
	void Start(){ 
		//Sound
        jumpAudioClip = SoundPool.FindJumpAudioClip(petNoiseProfile);
        diamondGrabAudioClip = SoundPool.FindDiamondGrabAudioClip(petNoiseProfile);
        victoryAudioClip = SoundPool.FindVictoryAudioClip(petNoiseProfile);
		
		//Setup Accelerometer Data Storage
		lowPassValue = Input.acceleration;
		LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
		currentState = CurrentState.Waiting;
        
		fallSpeedClamp = fallSpeed * 2;
		previousFallSpeed = fallSpeed;
		flapPower = maxFlapPower;
		
		staminaGauge.SetVisible(false);
		
		RandomBalloonColor();
		
		Time.timeScale = 1.0f;
		
		SortParts();
	}
	
	/// <summary>
	/// After a scene load the camera is made again if needed and control is held back for 0.25
	/// seconds, so input carried over from the old scene doesn't act on the new one.
	/// </summary>
	void OnLevelWasLoaded(){
		
		InstantiateCamera();
		
		canControl = false;
		staminaGauge.SetVisible(false);
		StartCoroutine(ResetCanControl());
	}

    /// <summary>
    /// Puts the pet back at the start of a level: Waiting state, origin position, no power-ups or
    /// stars, full stamina and default fall speed. originalFallSpeed is set to 10 before fallSpeed
    /// copies it, so the two match afterwards. Control comes back through ResetCanControl after
    /// 0.25 seconds.
    /// </summary>
    public void ResetPet(){
		currentState = CurrentState.Waiting;
		previousState = CurrentState.Waiting;
		petAnimator.Play("Wait");
        transform.position = Vector3.zero;
 	    transform.localRotation = Quaternion.Euler(Vector3.zero);

		if(CameraFollow.Singleton != null){
			CameraFollow.Singleton.gameObject.SetActive(true);
			CameraFollow.Singleton.LevelReset();
		}
		
		DestroyItems();
		levelStars.Clear();
		
		velocity = 0.0f;
        velocityCap = 0.6f;

        originalFallSpeed = 10.0f;
		score = 0;
		
		gameObject.layer = LayerMask.NameToLayer("Default");
		flapPower = maxFlapPower;
		winSound = false;
		jumpPlayed = false;
		
        speed = resetSpeed;
		fallSpeed = originalFallSpeed;
		previousFallSpeed = fallSpeed;
		additionFall = 0.0f;
		StopAllAudioSources();
		
        canFlap = true;
        canMove = true;
        canDive = true;
        isDiving = false;
        isTired = false;
        isPowerful = false;
        isDizzy = false;
        finishSplat = false;
		vibrate = false;
		isFrozen = false;
        isFlapping = false;
		
		staminaGauge.gameObject.SetActive(true);
		staminaGauge.SetVisible(false);
		
        eyeR.enabled = eyeL.enabled = true;
        
        blinkEyeR.enabled = blinkEyeL.enabled = false;
        
		// Needs the collider's current bounds, so GetBounds clamps correctly only after at least
		// one ResetPet.
		halfCollider = collider.bounds.size.x * 0.5f;
		
		if(animationBase != null)animationBase.SetActive(true);
		
        for(int i = 0;  i < powerUps.Count; i++)
			GameObject.Destroy(powerUps[i].gameObject);
        
        powerUps.Clear();
		
		canControl = false;
		StartCoroutine(ResetCanControl());
        
		transform.position = Vector3.zero;
		
		Time.timeScale = 1.0f;
		
		RandomBalloonColor();
    }
	
	/// <summary>
	/// Runs as a coroutine, so canControl turns true a quarter second after it is started, while
	/// the game carries on.
	/// </summary>
	IEnumerator ResetCanControl(){
		yield return new WaitForSeconds(0.25f);
		canControl = true;
	}
	
	/// <summary>
	/// Stops every AudioSource on this GameObject, which includes flap, dive, splat and balloon
	/// sources only if they sit on this same object.
	/// </summary>
	private void StopAllAudioSources(){
		
		AudioSource[] audios = gameObject.GetComponents<AudioSource>();
		foreach(AudioSource a in audios){
			a.Stop();
		}
	}
	
	/// <summary>
	/// If no CameraFollow exists one is created from followCameraPrefab; the lines after read
	/// CameraFollow.Singleton straight away, so it must be set by then. The camera is made
	/// perspective with an 80 degree view and told to follow this transform.
	/// </summary>
	public void InstantiateCamera(){
		// start a camera
		if(CameraFollow.Singleton == null)
			Instantiate(followCameraPrefab);
		
	    CameraFollow.Singleton.cam.orthographic = false;
	    CameraFollow.Singleton.cam.transparencySortMode = UnityEngine.TransparencySortMode.Orthographic;
		CameraFollow.Singleton.cam.fieldOfView = 80.0f;
		CameraFollow.Singleton.newTransform = this.transform;
	}
	
	/// <summary>
	/// Points writeRead at this pet before asking it to build the pet from its saved data.
	/// </summary>
	public void LoadNewPet(){ 
		writeRead.pet = this;
		writeRead.ReadAndCreatePetXML(this);
	}
	
	/// <summary>
	/// Reads the parts stored under "/localPet/", copies each into a PetPartData with white colour,
	/// destroys the temporary PetPart objects, then applies every copy through SetPetPart. petName
	/// holds "Rusty" only while the read runs and ends as "Blank".
	/// </summary>
	public void ResetPetParts(){
		petName = "Rusty";
        
		if(petParts == null){
			petParts = new List<PetPartData>();
		}
		
		petParts.Clear();
		List<PetPart> readParts = writeRead.ReadPetXml( this, "/localPet/", -1);
		for(int i = 0; i < readParts.Count; i++){
			if(readParts[i] != null)
			{
				PetPart part = readParts[i];
				petParts.Add(new PetPartData(part.boneNames[0], part.atlasName, part.nameID, part.pivot, part.partTranslation, 
											  part.rotation, part.scale, 1.0f, 1.0f, 1.0f, part.xTrans, part.yTrans));
				GameObject.Destroy(part.gameObject);
			}
		}
		
		readParts.Clear();
		petName = "Blank";
		
		// A copy is iterated because SetPetPart writes back into petParts.
		foreach(PetPartData pd in petParts.ToArray())
			SetPetPart(pd, true, true, true);
	}

	/// <summary>
	/// Order in a frame: arrow steering and flap input, horizontal velocity damping, falling and
	/// stamina regeneration, power-up updates, then the state machine, rigidbody constraints,
	/// stamina gauge, balloon clean-up and blinking. Everything before StateManager is skipped
	/// while in Splat.
	/// </summary>
	void Update (){
		if(animationBase != null) animationBase.SetActive(true);
			
		if (currentState != CurrentState.Splat){
			
			if(canControl){
			
				if (Input.GetKey(KeyCode.RightArrow))
				{
					transform.position += Vector3.right * speed * Time.deltaTime;
					MoveRotateRight();
					input = true;
				}
				if (Input.GetKey(KeyCode.LeftArrow))
				{
					transform.position += Vector3.left * speed * Time.deltaTime;
					MoveRotateLeft();
					input = true;
				}
			
				// A flap needs the up arrow or touch (isFlapping), stamina left, canFlap and a
				// running level. With originalFallSpeed 10 the fall slows to 5 for the length of
				// the flap.
				if ((Input.GetKey(KeyCode.UpArrow) || isFlapping)
					&& flapPower > 0 && canFlap && currentState != CurrentState.Waiting && currentState != CurrentState.Splat)
				{
					if(!prevSpeedSet)
					{
						prevSpeedSet = true;
						slowFall = originalFallSpeed / 2.0f;
						fallSpeed = slowFall;
					}
					currentState = CurrentState.Flapping;
				}
				else
				{
					if(flapAudioSource.isPlaying)
						flapAudioSource.Stop();
					
					// While diving the fall speed is left as it is, so a dive isn't undone when no
					// flap is held.
					if(!isDiving)
						fallSpeed = originalFallSpeed;
					
					prevSpeedSet = false;
				}
			
				// Equals canFlap || flapPower >= maxFlapPower, so the gauge shows flapping as
				// blocked only while exhausted and still refilling.
				staminaGauge.canFlap = !(!canFlap && flapPower < maxFlapPower);
	        }
	        
            // Velocity is held within plus or minus velocityCap (0.6 after ResetPet), then divided
            // by slowVelocitySpeed again on every frame.
            CapVelocity();
			velocity = SlowVelocity();
			
			// Example: velocity 0.3, decelerateSpeed 2 and a 0.02 second frame give 0.26 on the
			// next frame.
			if(velocity != 0 && !input)
			{
				// The velocity is pushed toward zero, and snaps to zero within 0.01 of it.
				if(velocity > 0) { 
					velocity -= decelerateSpeed * Time.deltaTime;
				}
				else if(velocity < 0) {
					velocity += decelerateSpeed * Time.deltaTime;
				}
				
				if(Mathf.Abs(velocity) < 0.01)
					velocity = 0;
			}

			input = false;
			
			if(canMove)
			{
				if(isDizzy)
					fallSpeed = originalFallSpeed * 0.3f;
				
				// velocity is a per-frame x offset, not scaled by time, while the fall is per
				// second: fallSpeed 10 and a 0.02 second frame move the pet 0.2 down.
				transform.Translate(new Vector3(velocity, -(fallSpeed + additionFall) * Time.deltaTime, 0));
				
				// Stamina only refills outside Flapping; reaching the cap also restores canFlap
				// after exhaustion.
				if(currentState != CurrentState.Flapping && flapPower < maxFlapPower)
					flapPower += regenFlapSpeed *Time.deltaTime;
				
				if(flapPower >= maxFlapPower)
				{
					flapPower = maxFlapPower;
					canFlap = true;
				}
				
				staminaGauge.SetVisible(false);
				
				// Example: SpeedBoost with boostFallSpeed 6 and boostSlowSpeed 3 adds extra fall
				// that fades to zero over about two seconds.
				if(boost){
					additionFall -= boostSlowSpeed * Time.deltaTime;
					Debug.Log("Boost Slow: " + additionFall);					
					if(additionFall < 0.0f){
						boost = false;
						additionFall = 0.0f;
					}
					
				}
				
				UpdateItems();
			}
		
		}
	
			// Runs in every state, Splat included, after movement has used this frame's flags.
			StateManager();
			FreezePosition();
		
			// The gauge is hidden during movement above and shown again here whenever stamina is
			// not full, so it appears only while draining or refilling.
			if(flapPower != maxFlapPower)
			{
				staminaGauge.SetVisible(true);
				staminaGauge.SetPetPosition(new Vector2(transform.position.x, transform.position.y));
				staminaGauge.SetPercent(flapPower, maxFlapPower);
			}
			
		if (balloonSystem && !balloonSystem.IsAlive())
		{
	        Debug.Log("Destroy Balloon System");
			Destroy(balloonSystem.gameObject);
		}
		
		Blink();
	}//end update
	
	/// <summary>
	/// Touch and tilt are read at the physics rate; speed is forced to 15 on each step, replacing
	/// the value ResetPet set.
	/// </summary>
	void FixedUpdate(){
		if (currentState != CurrentState.Splat && currentState != CurrentState.Win)
		{
			//get the iTouch controls
			TouchControls();
            speed = 15.0f;
			Accelerameter();
		}
	}
	
	/// <summary>
	/// Rigidbody motion is wiped after each frame, so physics never moves the pet; only transform
	/// changes do.
	/// </summary>
	void LateUpdate(){
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		
		if(canControl)
			LateUpdateItems();
	}
    
    
	/// <summary>
	/// Acts on currentState each frame. Most branches play an animation and set the can/is flags;
	/// Splat, Flapping, Waiting and StartFalling also move the state on. isFrozen is cleared first
	/// and set again only by the Frozen branch, so it is true only in frames spent in Frozen.
	/// </summary>
	void StateManager(){
		isFrozen = false;
		petAnimator.enabled = true;
		
		switch (currentState)
		{
			// Slows the whole game to splatTime, 0.5 by default, and locks all movement.
			case CurrentState.Splat:
                Time.timeScale = splatTime;
				canDive = false;
                canControl = false;
                canMove = false;
		
			    StopAllAudioSources();
				FinishItems();
			    
			    if (finishSplat == false)
                {
					CameraFollow.Singleton.petTarget = this.transform;
					CameraFollow.Singleton.StartDeathCam();
					
					finishSplat = true;
					
					petAnimator.Play("Hit");
					
			        eyeR.enabled = eyeL.enabled = false;
			        blinkEyeR.enabled = blinkEyeL.enabled = true;
					
					if( splatAudioSource.isPlaying == false){
						splatAudioSource.Play();
					}
					
					if(!vibrate)
					{
						vibrate = true;
						Handheld.Vibrate();
					}
				}
				
				break;
				
			case CurrentState.Flapping:
				canMove = true;
                canControl = true;
				petAnimator.Play("Flapping");
				
				if(flapAudioSource.isPlaying == false)
				{
					flapAudioSource.Play();
				}
			
				//holding flap
				eyeR.enabled = eyeL.enabled = false;
				blinkEyeR.enabled = blinkEyeL.enabled = true;
					
				// One unit of stamina per second; leaving Flapping on key release or empty stamina
				// restores normal eyes and the fall speed saved in previousFallSpeed.
				flapPower -= Time.deltaTime;
				isFlapping = true;
				if (Input.GetKeyUp(KeyCode.UpArrow) || flapPower < 0 || isFlapping == false)
				{
					//finished flapping
					eyeR.enabled = eyeL.enabled = true;
					blinkEyeR.enabled = blinkEyeL.enabled = false;
					
					if(flapPower <= 0)
						canFlap = false;
					
					if(flapAudioSource.isPlaying)
						flapAudioSource.Stop();
					
					if(!isFrozen)
						currentState = CurrentState.Idle;
					
					prevSpeedSet = false;
					isFlapping = false;
					fallSpeed = previousFallSpeed;
				}
				break;
				
			case CurrentState.Idle:
			
				petAnimator.Play("Falling");
				canMove = true;
				canControl = true;
					
				break;
			
			case CurrentState.Still:
				staminaGauge.ResetClockParts();
				staminaGauge.SetVisible(false);
				petAnimator.Play("Still");
				
				break;
				
			// The level starts on a released space key or any touch, once canControl has come back
			// after a reset.
			case CurrentState.Waiting:
				petAnimator.Play("Wait");	
				//start level
				canMove = false;
                canFlap = false;
                canDive = false;
			
				if(Input.GetKeyUp(KeyCode.Space) || Input.touchCount > 0)
				{
					if(canControl)
						currentState = CurrentState.StartFalling;
				}
				break;
				
			// The coroutine is started on every frame spent here until it sets Idle; jumpPlayed
			// and the balloonSystem check keep repeats from replaying the jump sound or making a
			// second balloon system.
			case CurrentState.StartFalling:
			
				if(Tutorial.Singleton != null)
					Tutorial.Singleton.HideTutorial();
				
				StartCoroutine(StartFalling());
				break;
				
			// winSound makes the victory clip play once, and only once petNoise is free.
			case CurrentState.Win:
				
				if(petNoise != null)
				{
					if(!petNoise.isPlaying && !winSound)
					{
						petNoise.volume = victoryAudioVolume;
						petNoise.clip = victoryAudioClip;
						petNoise.Play();
						winSound = true;
					}
				}
				

				if(animationBase != null)animationBase.SetActive(false);
				
				canMove = false;
				canControl = false;
				canFlap = false;
				isDiving = false;
				canDive = false;
				velocity = 0.0f;
				
				break;
				
			// Freezing stops the animator and dive sound and blocks flapping and diving without
			// changing canMove.
			case CurrentState.Frozen:
				petAnimator.enabled = false;
				diveAudioSource.Stop();
				canDive = false;
				canFlap = false;
				isFlapping = false;
				isDiving = false;
				isFrozen = true;
				break;
			
			default:
					Debug.Log("DEFAULT STATE");
				break;
		}

		// Recorded after the switch, so it holds the state the switch just handled.
		previousState = currentState;
		
		// The tap tutorial shows while frozen or waiting; otherwise it is hidden unless another
		// tutorial is playing or this is a tutorial level.
		if(Tutorial.Singleton != null)
		{
			if(isFrozen || currentState == CurrentState.Waiting)
				Tutorial.Singleton.ShowTapTutorial();
			else if(!Tutorial.Singleton.IsPlayingOtherTutorials() && !Tutorial.Singleton.isTutorialLevel)
				Tutorial.Singleton.HideTutorial();
		}
}
	
	void CapVelocity(){
		if(velocity >= velocityCap)
		{
			velocity = velocityCap;
		}
		else if (velocity <= -velocityCap)
		{
			velocity = -velocityCap;
		}
	}
	
	/// <summary>
	/// Floors the divisor at 1, so the result never grows: slowVelocitySpeed 0.5 is raised to 1,
	/// and 2 halves the velocity.
	/// </summary>
	float SlowVelocity(){
		if(slowVelocitySpeed < 1.0f)
			slowVelocitySpeed = 1.0f;
		
		return velocity / slowVelocitySpeed;
	}
	
	/// <summary>
	/// Eases the rotation toward rotateAmount degrees about z by rotSpeed of the remaining gap each
	/// call; it does nothing while diving.
	/// </summary>
	void MoveRotateRight(){	
		if(isDiving == false)
		{
			transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.AngleAxis(rotateAmount, Vector3.forward), rotSpeed);
			isRotating = true;
		}
	}
	
	void MoveRotateLeft(){	
		if(isDiving == false)
		{
			transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.AngleAxis(-rotateAmount, Vector3.forward), rotSpeed);
			isRotating = true;
		}
    }
    
    /// <summary>
    /// Eases the z angle toward angle by the fraction rotSpeed; LerpAngle takes the shorter way
    /// round, so 350 toward 10 passes through 0.
    /// </summary>
    void MoveRotate(float angle){
		transform.localRotation = Quaternion.Euler(Vector3.forward * Mathf.LerpAngle(transform.localRotation.eulerAngles.z, angle, rotSpeed));
	}
	
	/// <summary>
	/// Write-only; keeps fallSpeedClamp at twice the new fall speed.
	/// </summary>
	public float FallSpeed{ 
        set { fallSpeed = value; fallSpeedClamp = fallSpeed * 2; } 
	}
	
	/// <summary>
	/// Plays the jump sound and a balloon pop at a random pitch from 0.6 to 1.5, then after the
	/// yield creates or replays the balloon particles in the current balloon colour and enters Idle
	/// with all controls unlocked.
	/// </summary>
	IEnumerator StartFalling(){
		if(petNoise != null)
		{
			if(!petNoise.isPlaying && !jumpPlayed)
			{
				petNoise.volume = jumpAudioVolume;
				petNoise.clip = jumpAudioClip;
				petNoise.Play();
				
				float balloonPitch = UnityEngine.Random.Range(0.6f, 1.5f);
				balloonAudioSource.pitch = balloonPitch;
				balloonAudioSource.Play();
				jumpPlayed = true;
			}
		}
		
		yield return new WaitForSeconds(0f);
		
		// The balloon particles are placed 3 units above the pet.
		if(balloonParticles && !balloonSystem){
			GameObject balloonObject = (GameObject)Instantiate(balloonParticles, transform.position + Vector3.up * 3, Quaternion.identity);
		    balloonSystem = balloonObject.GetComponent<ParticleSystem>();
			balloonSystem.startColor = balloonColor;
		}else if(balloonSystem != null){
			balloonSystem.startColor = balloonColor;
			balloonSystem.Play();
		}
		
		currentState = CurrentState.Idle;
		
		canControl = true;
        canMove = true;
        canFlap = true;
        canDive = true;
	}
	
	/// <summary>
	/// Splat and Win lock the body fully; in other states only x movement and z rotation stay free,
	/// with rotation frozen as well.
	/// </summary>
	void FreezePosition(){
		if(currentState == CurrentState.Splat || currentState == CurrentState.Win)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		else
		{
			rigidbody.constraints = (RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);
		}
    }
	
	/// <summary>
	/// Maps 0 to minTouchSpeed.x and 1 to maxTouchSpeed.x: min 2, max 10 and 0.5 give 6. Values
	/// outside 0 to 1 are not clamped; y is left unchanged.
	/// </summary>
	public void SetSwipeSensitivity(float _val){
		touchSpeed = new Vector2( (maxTouchSpeed.x - minTouchSpeed.x) * _val + minTouchSpeed.x, touchSpeed.y);
	}
	
	public void SetTiltSensitivity(float _val){
		tiltSpeed = (maxTiltSpeed - minTiltSpeed) * _val + minTiltSpeed;
	}
	
	public void SetVerticalSensitivity(float _val){
		touchSpeed = new Vector2 (touchSpeed.x, (maxTouchSpeed.y - minTouchSpeed.y) * _val + minTouchSpeed.y);
	}
    
    /// <summary>
    /// Also marks the pet as diving, so Update keeps the fall speed and arrow keys stop tilting it.
    /// </summary>
    public void SpeedBoost(){
        additionFall = boostFallSpeed;
		boost = true;
		isDiving = true;
    }
	
	// Accounts for flapping and timing of input
	void TouchControls(){
		
		// Only in Idle or Flapping does a touch count as holding a flap; lifting all fingers ends
		// a flap at once and reopens the eyes.
		if(currentState != CurrentState.Idle && currentState != CurrentState.Flapping)
			return;
			
	    if(Input.touchCount > 0)
		{
			isFlapping = true;
		}
		else
		{
			isFlapping = false;
			if(currentState == CurrentState.Flapping)
			{
				eyeR.enabled = eyeL.enabled = true;
				blinkEyeR.enabled = blinkEyeL.enabled = false;
				currentState = CurrentState.Idle;
			}
		}
	}
    
    
	/// <summary>
	/// The filtered tilt is scaled, then the pet's x is eased toward 40 times that value and held
	/// inside the bounds found by GetBounds. Example: filtered x 0.5, fixedDeltaTime 0.02 and
	/// tiltSpeed 1 give 0.025 and a target x of 1.0. The local velocity shadows the field of the
	/// same name.
	/// </summary>
	public void Accelerameter(){

		/** Use the Accelerometer to Move the Character to the left or right 
		*	this is based on the tilt of the device. */
		
		Vector3 velocity = Vector3.zero;
		
        //LowPassFilter the Values
        velocity = LowPassFilterAccelerometer();
        
        // Normalizing keeps a strong tilt from giving a vector longer than one; y and z from Start
        // still count toward the length.
        if (velocity.sqrMagnitude > 1f) 
        	velocity.Normalize(); 
		
        velocity *= Time.fixedDeltaTime;
		velocity.x *= (tiltSpeed * 2.5f);
		
		//Get the Bounds Of the Level by raycast to the outtermost Pillars
		GetBounds();
		
		if(!(currentState == CurrentState.Waiting || currentState == CurrentState.Splat
			|| currentState == CurrentState.Still || currentState == CurrentState.StartFalling))
        {
			float tilt = isFrozen ? slowTilt : maxTiltSpeed; 
			// Frozen pets use slowTilt as the easing rate, others maxTiltSpeed.
			transform.position = new Vector3(Mathf.Clamp(Mathf.Lerp(transform.position.x, velocity.x * 40f, Time.deltaTime * tilt), minClamp, maxClamp), transform.position.y, transform.position.z);
	
        }
		
		//Get the Rotation of the Pet based on the Players Input
		if(velocity.x > 0)
			MoveRotate(rotateAmount);
		else if (velocity.x < 0)
			MoveRotate(-rotateAmount);
	}
	
	/// <summary>
	/// Each call moves the stored x part of the way toward the live reading and returns the stored
	/// vector.
	/// </summary>
	private Vector3 LowPassFilterAccelerometer(){
		Vector3 inputAcceleration = Input.acceleration;
		float lpValueX = inputAcceleration.x;
		
		/* If the LowPassKernelWidthInSeconds/LowPassFilterFactor was assigned values from withing 
		* the inspector window, then these values may exceed the expected bounds (i.e. set in the
		* Start() function).
		*/
		if (LowPassFilterFactor == 0.0f)
		{
			LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
		}
		
		// Beyond plus or minus 7.65 the step is ten times larger, 1/6 in place of 1/60, so the
		// filtered value catches up faster there.
		if(transform.position.x >= -7.65f && transform.position.x <= 7.65f){
			lpValueX = Mathf.Lerp(lowPassValue.x, inputAcceleration.x, LowPassFilterFactor);
		}else{
			lpValueX = Mathf.Lerp(lowPassValue.x, inputAcceleration.x, LowPassFilterFactor*10f);
		}
		
		
		lowPassValue = new Vector3(lpValueX, lowPassValue.y, lowPassValue.z);
		return lowPassValue;
	}
	
	/// <summary>
	/// Starts from fixed limits of plus or minus 7.65 and narrows each side to the nearest
	/// Tile-layer hit within 20 units. Example: pet at x 2, left hit 5 away, halfCollider 0.5 give
	/// minClamp -2.5.
	/// </summary>
	public void GetBounds(){
		
		// default bounds
		minClamp = -7.65f;
		maxClamp = 7.65f;
		
		//Raycast to the left	
		RaycastHit hit;
		if(Physics.Raycast(transform.position, Vector3.left, out hit, 20f, 1 << LayerMask.NameToLayer("Tile")) == true){
			minClamp = transform.position.x - hit.distance + halfCollider;	
		}
		
		//Rayscat to the right
		RaycastHit hit2;
		if(Physics.Raycast(transform.position, Vector3.right, out hit2, 20f, 1 << LayerMask.NameToLayer("Tile")) == true){
			maxClamp = transform.position.x + hit2.distance - halfCollider;	
		}
	}
    
    /// <summary>
    /// Ignored during Splat. Pausing stores the state once and stops movement; resuming restores
    /// that state and movement.
    /// </summary>
    public void Pause(bool isPaused){
        if(currentState != CurrentState.Splat)
        {
            if(isPaused == true)
            {
                if(!setState)
                {
                    setState = true;
		            previousState = currentState;
                    canMove = false;
                }
            }
            else
            {
                currentState = previousState;
                setState = false;
                canMove = true;
            }
        }
    }
	
	/// <summary>
	/// Ticks each power-up; any flagged for removal is handed to
	/// ObstacleManager.obstaclesInSceneList, when that list exists, deactivated and disabled, then
	/// dropped from powerUps.
	/// </summary>
	public void UpdateItems(){
		for(int i = 0; i < powerUps.Count; i++)
		{
			powerUps[i].ItemUpdate();
			
			if(powerUps[i].isDestroy == true)
            {
                if(ObstacleManager.obstaclesInSceneList != null)
                {   
                    ObstacleManager.obstaclesInSceneList.Add(powerUps[i]);
                    ObstacleManager.obstaclesInSceneList[ObstacleManager.obstaclesInSceneList.Count-1].gameObject.SetActive(false);
                    ObstacleManager.obstaclesInSceneList[ObstacleManager.obstaclesInSceneList.Count-1].enabled = false;
                }
			    // Stepping back after the removal keeps the next item in this frame's pass.
			    powerUps.RemoveAt(i);
			    i--;
            }
		}
	}
	
	/// <summary>
	/// Same removal as UpdateItems, but only active power-ups get the late tick; LateUpdate calls
	/// it only while canControl is true.
	/// </summary>
	public void LateUpdateItems(){
		for(int i = 0; i < powerUps.Count; i++)
		{
			if(powerUps[i].isActive)
				powerUps[i].LateItemUpdate();
			
			if(powerUps[i].isDestroy == true)
            {
                if(ObstacleManager.obstaclesInSceneList != null)
                {   
                    ObstacleManager.obstaclesInSceneList.Add(powerUps[i]);
                    ObstacleManager.obstaclesInSceneList[ObstacleManager.obstaclesInSceneList.Count-1].gameObject.SetActive(false);
                    ObstacleManager.obstaclesInSceneList[ObstacleManager.obstaclesInSceneList.Count-1].enabled = false;
                }
				powerUps.RemoveAt(i);
				i--;
            }
		}
	}
	
    /// <summary>
    /// Tells each power-up the run is over; StateManager calls it on every Splat frame.
    /// </summary>
    public void FinishItems(){
		for(int i = 0; i < powerUps.Count; i++)
		{
			powerUps[i].OnFinish();
		}
	}
    
    /// <summary>
    /// Cleans up and destroys every power-up object, then empties the list.
    /// </summary>
    public void DestroyItems(){
        
        for(int i = 0; i < powerUps.Count; i++)
        {
            Debug.Log(powerUps[i].name);
            powerUps[i].CleanUp();
			Destroy(powerUps[i].gameObject);
        }
        
        powerUps.Clear();
    }
	
	//Handles the blinking
	public void Blink(){
		
		// Eyes not assigned are looked up among spriteBones by exact name.
		if(!eyeL)
			eyeL = spriteBones.Find(x=>x.name.Equals("EyeL"));
		if(!eyeR)
			eyeR = spriteBones.Find(x=>x.name.Equals("EyeR"));
		
        if(currentState != CurrentState.Splat)
			if(!isBlinking){
			currentBlinkTime -= Time.deltaTime;
			// Shuts the eyes for 0.1 to 0.2 seconds; blinks do not start during Splat, though one
			// already running still finishes.
			if(currentBlinkTime <= 0)
            {
                //Shut Eyes
				eyeL.renderer.enabled = eyeR.renderer.enabled = false;
				blinkEyeL.renderer.enabled = blinkEyeR.renderer.enabled = true;
				isBlinking = true;
				blinkTime = UnityEngine.Random.Range(0.1f, 0.2f);
			}
		}
				
		if(isBlinking){
			blinkTime -= Time.deltaTime;
			if(blinkTime <= 0){
				//Reopen Eyes
				eyeL.renderer.enabled = eyeR.renderer.enabled = true;
				blinkEyeL.renderer.enabled = blinkEyeR.renderer.enabled = false;
				isBlinking = false;
				currentBlinkTime = 0;
				// The next blink comes after 0.5 to 10 seconds.
				currentBlinkTime = UnityEngine.Random.Range(minBlinkTime, maxBlinkTime);
			}
		}
	}
    
    /// <summary>
    /// Copies a moved part back into its PetPartData, matched by bone name; nothing happens for a
    /// null part, an empty name or an unknown bone.
    /// </summary>
    public void UpdatePetPart(Transform _part, string _boneName){
		
		if(_part == null || string.IsNullOrEmpty(_boneName))
		{
			return;
		}
		
	    PetPartData pd= petParts.Find(x=>x.boneName.Equals(_boneName));
		
		if(pd != null)
		{
			// World x and y are stored, while SetPetPart applies xTrans and yTrans as a local
			// position.
			pd.xTrans = _part.position.x;
			pd.yTrans = _part.position.y;
			// The angle in degrees, signed as SetPetPart applies it back.
			pd.rotation = -_part.rotation.eulerAngles.z;
			pd.scale =_part.localScale.x;
		}
	}
    
    /// <summary>
    /// Stores the part, replacing one with the same bone name or appending it, then applies sprite,
    /// colour, rotation, position and scale to the SpriteRenderer named after that bone. If no such
    /// renderer exists the part stays stored but nothing is drawn.
    /// </summary>
    public void SetPetPart(PetPartData _petPart, bool _updatePosition, bool _updateRotation, bool _findSprite){
        
        if(_petPart == null)
			return;
	    
		
		int partIndex = petParts.FindIndex(x=>x.boneName.Equals(_petPart.boneName));
        
		
        if(partIndex != -1)
            petParts[partIndex] = _petPart;
        else{
            petParts.Add(_petPart);
            partIndex = petParts.Count - 1;
        }

		
		int boneIndex = spriteBones.FindIndex(x=>x.name.Equals(petParts[partIndex].boneName) == true);
 
 		if(boneIndex == -1){
			Debug.LogError("Could Not find: " + petParts[partIndex].boneName);
			return;
		}
		
		if(_findSprite)
			spriteBones[boneIndex].sprite = AtlasPool.FindSprite(petParts[partIndex].ToString());
		
		spriteBones[boneIndex].color = new Color(_petPart.red, _petPart.green, _petPart.blue, 1f);
		
		
        float xPos = _petPart.xTrans; 
		float rot = -_petPart.rotation;
		float scale = _petPart.scale;
        
        // Bones with Inner in the name always get a positive scale.
        if(petParts[partIndex].boneName.Contains("Inner")){
			scale = Mathf.Abs(_petPart.scale);
		}
		
		// Bones ending in L, other than Inner ones, are mirrored: xTrans 0.4, rotation 10 and
		// scale 1 become x -0.4, z angle 10 and x scale -1, where the right-hand bone gets -10.
		if(petParts[partIndex].boneName.EndsWith("L") && !petParts[partIndex].boneName.Contains("Inner")){
			xPos = xPos * -1.0f;
			rot = rot * -1.0f;
			scale = scale * -1.0f;
		}
		
        if(_updateRotation)
			spriteBones[boneIndex].transform.localRotation = Quaternion.Euler(Vector3.forward * rot);
        
        if(_updatePosition)
            spriteBones[boneIndex].transform.localPosition = new Vector3(xPos, _petPart.yTrans);        
            
        // Only x carries the sign, so mirroring flips sideways without turning the sprite upside
        // down.
        spriteBones[boneIndex].transform.localScale = new Vector3(scale, Mathf.Abs(scale), Mathf.Abs(scale));
		
		// ClothingBack is always switched off after being set.
		if(petParts[partIndex].boneName.Equals("ClothingBack")){
			spriteBones[boneIndex].gameObject.SetActive(false);
		}
		
		// The pet's cloth eye is placed at the height of the left eye
		if(petParts[partIndex].boneName.Contains("ClothingEye")) {
			// Needs a bone whose name contains EyeL; Find returns null otherwise.
			Vector3 pos = spriteBones[boneIndex].transform.position;
			float yPos = spriteBones.Find(x => x.name.Contains("EyeL")).transform.position.y;
			spriteBones[boneIndex].transform.position = new Vector3(pos.x, yPos, pos.z);
		}
    }
    
    /// <summary>
    /// Returns null when no part has that bone name.
    /// </summary>
    public PetPartData GetPetPart(string _boneName){
        return petParts.Find(x=>x.boneName.Equals(_boneName));
    }
	
	// A way to play the diamond power up sound
	public void PlayDiamondGrabSound(){
		// Skipped, not queued, while petNoise is already playing.
		if(petNoise != null)
		{
			if(!petNoise.isPlaying)
			{
				petNoise.volume = diamondGrabVolume;
				petNoise.clip = diamondGrabAudioClip;
				petNoise.Play();
			}
		}
	}
	
	//set bone
	void SetBone( string _boneName, Sprite _boneSprite){
        // The name must match a bone, since Find returns null otherwise.
        SpriteRenderer bone = spriteBones.Find(x=>x.name.Equals(_boneName));
        bone.sprite = _boneSprite;
	}
	
	/// <summary>
	/// Shows or hides every bone whose name contains Clothing.
	/// </summary>
	public void HideClothes(bool _isHidden){
		for(int i = 0; i < spriteBones.Count; i++){
			if(spriteBones[i].name.Contains("Clothing"))
				spriteBones[i].gameObject.SetActive(!_isHidden);
		}
	}
	
	/// <summary>
	/// Makes sure every bone GameObject carries a PetPart component.
	/// </summary>
	public void SetEnabledPetPartComponenets(bool _isEnabled){
		for(int i = 0; i < spriteBones.Count; i++){
			string boneName = spriteBones[i].name;
			NGUITools.AddMissingComponent<PetPart>(spriteBones[i].gameObject);
		}
	}
	
	/// <summary>
	/// Picks one of seven colours at random for the balloon sprite; the same colour is kept for the
	/// balloon particles made in StartFalling.
	/// </summary>
	protected void RandomBalloonColor(){
		List<Color> balloonColors = new List<Color>();
		
		balloonColors.Add(new Color(0.3372549f, 1f, 0.3372549f)); // green
		balloonColors.Add(new Color(1f, 0f, 0f)); // red
		balloonColors.Add(new Color(0f, 1f, 0f)); // green
		balloonColors.Add(new Color(1f, 0f, 1f)); // purple
		balloonColors.Add(new Color(1f, 0.5f, 0f)); // orange
		balloonColors.Add(new Color(1f, 0.921568f, 0f)); // yellow
		balloonColors.Add(new Color(0.5411765f, 0.27058825f, 0.6f)); // violet
		
		balloonColor = balloonColors[UnityEngine.Random.Range(0, balloonColors.Count)];
		balloonSprite.color = balloonColor;
	}
	
	/// <summary>
	/// Raises sorting orders by 500, for the blink eyes and then for each sprite bone, so calling
	/// it again raises them further.
	/// </summary>
	protected void SortParts(){
		blinkEyeL.sortingOrder += 500;
		blinkEyeR.sortingOrder += 500;
		
        spriteBones.ForEach(x => x.sortingOrder += 500);
	}
}
