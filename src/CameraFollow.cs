/*
 * Drives a single camera that tracks the object named "Pet" vertically, sizes its distance or
 * viewport to the screen's aspect, and plays a death sequence of zoom, pan and shake. Setup runs
 * at Start and again on any frame the target is missing, fixing the distance and the pan limits
 * DeathPan uses. On screens at least as wide as tall the viewport is narrowed to 2:3 and OnGUI
 * covers the side bars with blankTexture. The two coroutine handles are kept so StopDeathCam can
 * stop exactly those runs.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour 
{
	public float followDistance;

	public Transform newTransform;
	public float smoothSpeed;
	public float zoomAmount;
	public float panSpeed;
	public Camera cam;

	public CameraReset camReset;
	public CameraReset leftCheck;
	public CameraReset rightCheck;
	
	public bool hitInvisibleWall = false;
	
	public Texture blankTexture;

	public float duration;
	public float magnitude;
	public float damper;
	public AnimationCurve zoomCurve;
	public AnimationCurve panCurve;
	[HideInInspector]
	public Transform petTarget;
	bool winMode = false;

	bool drawSides = false;
	int counter = 0;
	
	float cameraHalfWidth = 0f;
	
	Rect leftScreen;
	Rect rightScreen;
	
	// Singleton Instance
	public static CameraFollow Singleton;

	public float minPan;
	public float maxPan;

	private IEnumerator deathZoomRoutine;
	private IEnumerator deathPanRoutine;

	void OnEnable()
	{
		if(Singleton == null)
		{
			Singleton = this;
		}else
		{
			// A second instance destroys its own game object, leaving the first as Singleton.
			Destroy(gameObject);
		}
	}
	
	void OnDisable()
	{
		if (Singleton == this)
			Singleton = null;
	}

	public static bool follow = true;

	void Start()
	{
		Setup();
	}

	private bool updateFOV;
	void Update()
	{
		if (newTransform != null)
		{
			if(follow)
			{				
				cam.fieldOfView = baseFOV;			
				// x stays pinned at 0 and the camera sits followDistance below the target; follow
				// is static, shared by all instances.
				transform.position = new Vector3(0, newTransform.position.y - followDistance, -cameraDistance);
			}
		}else
		{
			Setup();
		}
	}

	public void LevelReset()
	{
		StopDeathCam();
		transform.position = new Vector3(newTransform.position.x, newTransform.position.y - followDistance, -cameraDistance);
		cam.fieldOfView = baseFOV;
		// Bits for layers 0, 1, 4, 19, 20 and 21 plus the layers named "Cloud" and "Tile".
		cam.cullingMask = (1 << 0) + (1 << 1) + (1 << 4) + (1 << LayerMask.NameToLayer("Cloud")) + (1 << 19) + (1 << 20) + (1 << 21) + (1 << LayerMask.NameToLayer("Tile"));
		cam.clearFlags = CameraClearFlags.Skybox;

		winMode = false;

		// Colliders are off while the flags are cleared and on again afterwards, so overlaps that
		// still hold reach the CameraReset triggers as new enters.
		camReset.collider.enabled = false;
		leftCheck.collider.enabled = false;
		rightCheck.collider.enabled = false;
		
		hitInvisibleWall = false;

		camReset.isInRect = false;
		camReset.wallXPos = 0;
		camReset.wallInRect = false;
		
		leftCheck.isInRect = false;
		leftCheck.wallXPos = 0;
		leftCheck.wallInRect = false;		
		
		rightCheck.isInRect = false;
		rightCheck.wallXPos = 0;
		rightCheck.wallInRect = false;
		
		camReset.collider.enabled = true;
		leftCheck.collider.enabled = true;
		rightCheck.collider.enabled = true;
	}

	public void Setup()
	{
		newTransform = GameObject.Find("Pet").transform;
		camReset.pet = leftCheck.pet = rightCheck.pet = newTransform.GetComponent<Pet>();

		cameraHalfWidth = cam.ViewportToWorldPoint(new Vector3(1f, 0f, 10)).x / 2f;
		
		SetupDistance (); 
		SetupPanClamp();
	}
	
	public void SetupDistance()
	{
		// Portrait: pick the distance at which desiredWidth world units span the screen width;
		// e.g. 1080x1920 needs a visible height of 21.6/1080*1920 = 38.4, and at an 80 degree
		// field of view 38.4 / (2*tan 40°) ≈ 22.9. The angle is read from Camera.main.
		if((float)Screen.width / (float)Screen.height < 1)
		{
			drawSides = false;
			cameraDistance = desiredWidth / Screen.width * Screen.height;
			cameraDistance = (cameraDistance) / (2.0f * Mathf.Tan(0.5f * Camera.main.fieldOfView * Mathf.Deg2Rad)); 
			transform.position = new Vector3(transform.position.x, transform.position.y, -cameraDistance);
		}else
		{ 
			// This branch leaves cameraDistance at its previous value, 17 unless changed.
			WideScreenCamera();
		}
	}

	public float desiredWidth = 21.6f;
	private float baseFOV = 80;
	private float cameraDistance = 17f;

	private void ScreenShake(float _normalizedTime)
	{
		// Full strength up to a normalized time of 0.75, then falling linearly to zero at 1; e.g.
		// 0.875 gives 1 - 0.5 = 0.5.
		float dampingFactor = 1 - Mathf.Clamp(4 * _normalizedTime - 3f, 0f, 1f);
		float x = Random.value * 2.0f - 1.0f;
		float y = Random.value * 2.0f - 1.0f;

		x *= magnitude * dampingFactor;
		y *= magnitude * dampingFactor;

		// DeathPan sets the position afresh each frame before calling this, so offsets do not pile
		// up.
		transform.position += new Vector3(x, y, 0);
	}

	public void StartDeathCam()
	{
		deathZoomRoutine = DeathZoom();
		StartCoroutine(deathZoomRoutine);
		deathPanRoutine = DeathPan();
		StartCoroutine(deathPanRoutine);
	}

	public void StopDeathCam()
	{
		if(deathZoomRoutine != null)
			StopCoroutine(deathZoomRoutine);
		if(deathPanRoutine != null)
			StopCoroutine(deathPanRoutine);
	}

	public IEnumerator DeathZoom()
	{
		float time = 0;
		// Runs until the time of the curve's last key; a curve with no keys makes this index
		// throw.
		while(time < zoomCurve.keys[zoomCurve.length - 1].time)
	    {
			cam.fieldOfView = baseFOV - zoomCurve.Evaluate(time) * zoomAmount;
			time += Time.deltaTime;
			yield return null;
		}
	}

	public IEnumerator DeathPan()
	{
		// Without a petTarget the pan ends at once and only the zoom plays.
		if(!petTarget) yield break;

		float time = 0;
		Vector3 deathPos = transform.position;
		
		while(time < panCurve.keys[panCurve.length - 1].time)
		{
			float curvePos = panCurve.Evaluate(time) * panSpeed;
			// Mathf.Lerp clamps its factor to 0..1, so curve values times panSpeed above 1 hold
			// the camera on the target; x stays within minPan..maxPan and z at -15.
			transform.position = new Vector3(Mathf.Clamp(Mathf.Lerp(deathPos.x, petTarget.position.x, curvePos), minPan, maxPan), Mathf.Lerp(deathPos.y, petTarget.position.y, curvePos), -15);
			ScreenShake(curvePos);
			time += Time.deltaTime;
			yield return null;
		}
	}

	void SetupPanClamp()
	{
		float currentRatio = (float)Screen.width / (float)Screen.height;
		// Each test matches within 0.02 of its ratio; a screen matching none keeps the minPan and
		// maxPan it already had.
		if (Mathf.Abs(currentRatio - 0.5625f) < 0.02f) // 9:16
		{ 
			minPan = -3.7f;
			maxPan = 3.7f;
		}
		if (Mathf.Abs(currentRatio - 0.625f) < 0.02f) // 5:8
		{ 
			minPan = -2.8f;
			maxPan = 2.8f;
		}
		
		if (Mathf.Abs(currentRatio - 0.75f) < 0.02f) // 3:4
		{ 
			minPan = -1.6f;
			maxPan = 1.6f;
		}
		
		if (Mathf.Abs(currentRatio - 0.6666f) < 0.02f) // 2:3
		{ 
			minPan = -2.2f;
			maxPan = 2.2f;
		}
	}
	
	void WideScreenCamera()
	{
		float orthoX = 2;
		float orthoY = 3;
		float width = Screen.width;
		float height = Screen.height;
		float orthoTargetHeight = width * (orthoY/orthoX);
		float rectWidth = 1;
		float rectHeight = 1;
		float rectX = 0;
		float rectY = 0;
		float rect = 0;
		
		rectHeight = orthoTargetHeight / height;
		// Screen wider than 2:3: e.g. 1920x1080 gives rectWidth 720/1920 = 0.375 and rectX (1 -
		// 0.375)/2 = 0.3125, centering the view.
		if(rectHeight > 1)
		{
			float rectWidthScreenFraction = height * (orthoX/orthoY);
			rectWidth = rectWidthScreenFraction / width;
			rect = (1 - rectWidth) / 2;
			rectX = rect;
		}else
		{
			rect = (1 - rectHeight) / 2;
			rectY = rect;
		}
		
		camera.rect = new Rect(rectX, rectY, rectWidth, rectHeight);		
		
		rightScreen = leftScreen = camera.rect;
		// Side bars in pixels: for 1920x1080 each is 0.3125*1920 = 600 wide and the right one
		// starts at (0.3125+0.375)*1920 = 1320.
		float newScreenCoord = camera.rect.x * width;
		rightScreen.width = newScreenCoord;
		leftScreen.width = newScreenCoord;
		newScreenCoord = height;
		rightScreen.height = newScreenCoord;
		leftScreen.height = newScreenCoord;
		
		leftScreen.x = 0;
		rightScreen.x = (camera.rect.x+camera.rect.width) * width;
		
		drawSides = true;
	}
	
	void OnGUI()
	{
		if(drawSides && !LoadingScreen.isLoading)
		{
			GUI.DrawTexture(leftScreen, blankTexture);
			GUI.DrawTexture(rightScreen, blankTexture);
		}
	}
}
