using UnityEngine;

public class Gauge : MonoBehaviour {

	public float followDistance = 0f;
	
	//gameplay
	public SpriteRenderer rightSide;
	public SpriteRenderer leftSide;
	public SpriteRenderer back;
	public SpriteRenderer blocker;
	public SpriteRenderer shiny;
	public SpriteRenderer finished;
	public SpriteRenderer finishedLeft;
	public SpriteRenderer finishedRight;
	
	//extra
	[HideInInspector]
	public bool canFlap;
	
	//percents
	private float percent = 100f;
	private bool isVisible = true;
	
	// Update is called once per frame
	void Update () 
	{
		// Everything is switched off first, so only what the branch below enables is shown. When
		// hidden, the whole gauge stays off.
		ResetClockParts();
		
		if(isVisible)
		{
			
			bool firstHalf = percent < 50f;
			
			// Maps percent to a clock angle, e.g. 25 gives 90 and 75 gives 270.
			float degrees = (percent/100f) * 360f; //do math to get angle
			
			back.enabled = canFlap;
			
			finished.enabled = !canFlap;
			
			if(firstHalf)
			{
				
				leftSide.enabled = true;
				rightSide.enabled = false;
				
				// Below half, only the left half turns, offset by 180. At 25 percent it sits at
				// 270.
				leftSide.transform.eulerAngles = Vector3.forward * (degrees + 180f); //set rotation from degrees
				
				if(canFlap)
				{
					blocker.enabled = true;
				}
				else
				{
					finishedRight.enabled = true;
				}
				
			}
			else
			{
				rightSide.enabled = true;
				// From half up, the right half shows the angle and the left half stays fixed at
				// zero.
				rightSide.transform.eulerAngles = Vector3.forward * degrees;
				
				leftSide.enabled = true;
				leftSide.transform.eulerAngles = Vector3.zero;
				
				if(canFlap)
				{
					blocker.enabled = false;
				}
				else
				{
					finishedRight.enabled = false;
				}
			}
			
			// At zero or below, the finished sprite replaces the left half and blocker whatever
			// canFlap is.
			if(percent <= 0f)
			{
				leftSide.enabled = false;
				blocker.enabled = false;
				finished.enabled = true;
			}
			
			shiny.enabled = true;
		}
	}
	
	//reset all the clock parts
	public void ResetClockParts()
	{
		back.enabled = false;
		blocker.enabled = false;
		finished.enabled = false;
		
		leftSide.enabled = false;
		rightSide.enabled = false;
		
		finishedLeft.enabled = false;
		finishedRight.enabled = false;
		
		shiny.enabled = false;
	}
	
	//set the gauge percent using the current gauge values
	public void SetPercent(float currentValue, float maxValue)
	{
		// Unlike the one-argument overload, this result is not clamped, e.g. 3 of 4 gives 75.
		percent = (currentValue / maxValue) * 100f;
	}
	
	//set the gauge percent directly
	public void SetPercent(float _percent)
	{
		// Negative input becomes 0 so Update shows the finished state. Values above 100 pass
		// through unchanged.
		if(_percent < 0)
		{
			_percent = 0;
		}
		
		percent = _percent;
	}
	
	//set whether the gauge is visible
	public void SetVisible(bool _visible)
	{
		isVisible = _visible;
	}
	
	//hide the gauge
	public void HideGauge()
	{
		blocker.enabled = false;
		leftSide.enabled = false;
		rightSide.enabled = false;
		shiny.enabled = false;
		back.enabled = false;
		finished.enabled = false;
		finishedLeft.enabled = false;
		finishedRight.enabled = false;
		
		// Update resets the parts every frame, so the gauge stays hidden only while isVisible is
		// false.
		isVisible = false;
	}
	
	//set the position of the cooldown gauge for petpopup
	public void SetPetPosition(Vector2 _position)
	{
		// Keeps the current z so depth sorting is unchanged and places the gauge followDistance
		// below the given point.
		transform.position = new Vector3(_position.x, _position.y - followDistance, transform.position.z);
	}
	
	public void SetPosition(Vector2 _position)
	{
		// The Vector2 converts to a Vector3 with z of 0.
		transform.position = _position;
	}
}
