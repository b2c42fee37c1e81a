/*
 * Moves a background cloud sprite along a line from origin to goal in one of four modes,
 * optionally after a delay. When randomize is set, Start first picks the delay, height, depth,
 * speed, sprite, mirrored scale and alpha. The RandomCloud mode fades the sprite out near the end
 * of each pass and back in at the start, using the fadeCurve and currentAlpha that FadeIn and
 * FadeOut share.
 */
using UnityEngine;
using System.Collections;

public class CloudMovement : MonoBehaviour 
{
	public float speed;
	public float minSpeed;
	public float maxSpeed;
	public float minY;
	public float maxY;
	public float minZ;
	public float maxZ;
	public float minScale;
	public float maxScale;
	public float delayTime;
	public float minDelay; 
	public float maxDelay;
	public float minAlpha;
	public float maxAlpha;
	public Vector3 origin;
	public Vector3 goal;
	public CloudMoveType currentCloudMovement;
	public tk2dSprite cloudSprite;
	public bool localPos;
	public bool delay;
	public bool sortCloud = true;
	public bool randomize;
	public AnimationCurve fadeCurve;
	
	private bool isSetup;
	private bool isFadingOut;
	private float lerpValue;
	private float currentAlpha; 	
	private Vector3 tempVector;
	private bool checkZ;
	
	public enum CloudMoveType
	{
		Loop,
		PingPong,
		RandomY,
		RandomCloud
	}

	void Start()
	{
		currentAlpha = minAlpha;
		if (randomize)
		{	
			delayTime = Random.Range (minDelay, maxDelay);
			Randomize ();
		}	
	}
	
	void Update() 
	{
		if (!delay)
		{
			MoveCloud ();
		}
		else
		{
			StartCoroutine(Delay());
		}
	}
	
	void SortCloud ()
	{
		if (sortCloud)
		{
			// Nearer clouds draw in front: local z 3.7 gives order -3. The int cast truncates
			// toward zero, so z -0.4 gives 0.
			cloudSprite.SortingOrder = -(int) transform.localPosition.z;
		}
	}
	
	void MoveCloud ()
	{
		switch (currentCloudMovement)
		{
			case CloudMoveType.Loop:
				tempVector = Vector3.Lerp(origin, goal, lerpValue);
				lerpValue += Time.deltaTime * speed;
				if (lerpValue > 1.0f)
				{
					lerpValue = 0;
				}
				break;
			case CloudMoveType.PingPong:
				tempVector = Vector3.Lerp(origin, goal, Mathf.PingPong(Time.time * speed, 1.0f));
				break;
			case CloudMoveType.RandomY:
				tempVector = Vector3.Lerp(origin, goal, lerpValue);
				lerpValue += Time.deltaTime * speed;
				if (lerpValue > 1.0f)
				{
					lerpValue = 0;
					// Origin and goal get the same new height, so each pass stays level.
					float tempRandomY = Random.Range (minY, maxY);
					origin = new Vector3 (origin.x, tempRandomY, origin.z);
					goal = new Vector3 (goal.x, tempRandomY, goal.z);
				}
				break;
			case CloudMoveType.RandomCloud:
				tempVector = Vector3.Lerp (origin, goal, lerpValue);
				lerpValue += Time.deltaTime * speed;
				
				// The flag makes FadeOut start only once per pass, in the last 5% of it.
				if (lerpValue > 0.95f && isFadingOut == false)
				{
					isFadingOut = true;
					StartCoroutine("FadeOut");
				}
				if (lerpValue > 1.0f)
				{
					lerpValue = 0;
					cloudSprite.color = new Color (1f, 1f, 1f, 0f);					
					// FadeOut was started by name, and that is what lets StopCoroutine by name end
					// it here.
					StopCoroutine("FadeOut");
					isFadingOut = false;
					StartCoroutine(FadeIn());
					
				}
				break;
			// An unlisted value falls back to Loop; on that frame tempVector keeps its previous
			// point.
			default:
				currentCloudMovement = CloudMoveType.Loop;
				break;
		}
		if (localPos)
		{
			transform.localPosition = tempVector;
		}
		else
		{
			transform.position = tempVector;
		}
	}
	
	IEnumerator Delay ()
	{
		yield return new WaitForSeconds (delayTime);
		// The first wait to end lets the cloud move; no more waits start after it.
		delay = false;
	}
	
	float GetZ (float _minZ, float _maxZ)
	{
		// If both bounds lie in [-0.5, 0.5), the depth is forced to 0.
		if (Between (_minZ, -0.5f, 0.5f) && Between (_maxZ, -0.5f, 0.5f))
			return 0f;
		
		float t = Random.Range (_minZ, _maxZ);
		// When the cloud's current z sits in that band, one more value is drawn; checkZ limits
		// this to a single retry per Randomize.
		if (Between (transform.position.z, -0.5f, 0.5f) && !checkZ)
		{
			checkZ = true;
			t = GetZ(_minZ, _maxZ);
		}
		return t;
	}
	
	void Randomize ()
	{		
		checkZ = false;
		float tempRandomY = Random.Range (minY, maxY);
		float tempRandomZ = GetZ (minZ, maxZ);
		
		SortCloud();
		
		origin = new Vector3 (origin.x, tempRandomY, tempRandomZ);
		goal = new Vector3 (goal.x, tempRandomY, tempRandomZ);
		
		if (isSetup == false)
		{
			// Only the first setup starts the cloud partway along its path, so clouds begin spread
			// out.
			lerpValue = Random.Range (0f, 1f);
		}
		
		speed = Random.Range (minSpeed, maxSpeed);		
		
		cloudSprite.SetSprite(Random.Range(0, cloudSprite.Collection.Count));	
		
		float tempScale = Random.Range (minScale, maxScale);
		int tempScaleValue = Random.Range (0, 100);
		// Fifty of the hundred values are even, so about half of the clouds are mirrored in x.
		if (tempScaleValue % 2 == 0)
		{
			transform.localScale = new Vector3 (-tempScale, tempScale, transform.localScale.z);
		}
		else
		{			
			transform.localScale = new Vector3 (tempScale, tempScale, transform.localScale.z);
		}
		
		currentAlpha = Random.Range (minAlpha, maxAlpha);
		
		if (isSetup == false)
		{
			isSetup = true;
			cloudSprite.color = new Color (1, 1, 1, currentAlpha);
		}
		else
		{
			cloudSprite.color = new Color (1f, 1f, 1f, 0f);
			StartCoroutine(FadeIn());
		}
	}
	
	IEnumerator FadeIn()
	{	
		if(fadeCurve == null || fadeCurve.length <= 0)
		{
			cloudSprite.color = new Color(1f,1f,1f, currentAlpha);
			yield break;
		}
		
		float time = 0f;		
		// Runs until the last curve key's time. With keys from 0 to 1 over one second and
		// currentAlpha 0.6, alpha is 0.3 at half a second.
		while(time < fadeCurve[fadeCurve.length-1].time)
		{			
			float alpha = fadeCurve.Evaluate(time) * currentAlpha;
			cloudSprite.color = new Color(1f,1f,1f, alpha);
			time += Time.deltaTime;
			yield return null;
		}
	}
	
	IEnumerator FadeOut()
	{
		if(fadeCurve == null || fadeCurve.length <= 0)
		{
			cloudSprite.color = new Color(1f,1f,1f, 0f);
			yield break;
		}
		
		float time = 0f;
		while(time < fadeCurve[fadeCurve.length-1].time)
		{			
			// Works like FadeIn in reverse: alpha falls from currentAlpha toward 0 as the curve
			// rises.
			float alpha = currentAlpha - fadeCurve.Evaluate(time)*currentAlpha;
			cloudSprite.color = new Color(1f,1f,1f, alpha);
			time += Time.deltaTime;
			yield return null;
		}
	}
	
	bool Between(float _value, float _min, float _max)
	{
		// A half-open range: the minimum counts as inside, but the maximum does not.
		return _min <= _value && _value < _max;
	}
	
}
