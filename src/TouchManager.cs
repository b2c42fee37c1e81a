/*
 * Turns mouse and touch input into messages sent to the object under the pointer. A left press
 * raycasts from touchCamera. If the hit object's name is in the base bone list, it gets a PetPart
 * and an OnTouched message. While held, a single pointer sends OnTouchedDrag, and two touches or a
 * held right button send OnTouchedRotate and OnTouchedScale every frame. Release sends OnTouchedUp
 * and clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchManager : MonoBehaviour {
	
	/// <summary>
	/// Multiplier on the per-frame turn change in degrees. The minimum thresholds of 0 let any
	/// nonzero change pass.
	/// </summary>
	const float pinchTurnRatio = Mathf.PI / 2;
	const float minTurnAngle = 0;
	const float pinchRatio = 1;
	const float minPinchDistance = 0;
	const float panRatio = 1;
	const float minPanDistance = 0;
	
	public Camera touchCamera;
	
	/// <summary>
	/// Public results of Calculate, reset to 0 at the start of each call.
	/// </summary>
	public float turnAngleDelta;
	public float turnAngle;
	public float pinchDistanceDelta;
	public float pinchDistance;
	
	bool isTouching;
	Vector3 touchPoint;
	GameObject selectedObject;
	bool secondFinger;
	
	public float minimumDragDistance = 0.1f;
	
	List<string> baseBoneNames = new List<string>();
	
	void Start()
	{
		string[] boneNames = {"Head", "WhiskersR", "WhiskersL", "Mouth", "Nose", "EyeL", "EyeR", "EarL", "EarR", "InnerEarL", "InnerEarR", "FootL", "FootR", "InnerFootL", "InnerFootR", "Tail", "ArmL", "ArmR", "InnerArmL", "InnerArmR", "Body", "InnerBody", "ClothingHead", "ClothingEyes", "ClothingBody", "ClothingArmLeft", "ClothingArmRight", "ClothingFace", "ClothingNeck"};
		baseBoneNames.AddRange(boneNames);
	}
	
	void Update()
	{
		CheckTouch();
	}
	
	void CheckTouch()
	{
		if (!isTouching && Input.GetMouseButtonDown(0))
		{
			isTouching = true;
			selectedObject = null;
			
			RaycastHit hit;
			// If the ray misses, hit.collider stays null and nothing is selected. touchPoint is
			// the press position 10 units in front of the camera and is the origin for drag
			// amounts.
			Physics.Raycast(touchCamera.ScreenPointToRay(Input.mousePosition), out hit, 200f);
			touchPoint = touchCamera.ScreenToWorldPoint(Input.mousePosition + Vector3.forward * 10f);
			
			if (hit.collider != null)
			{
				selectedObject = hit.collider.gameObject;
				
				// Objects with other names stay selected and still receive drag and two-finger
				// messages. They just get no OnTouched and no PetPart.
				if (baseBoneNames.Contains(selectedObject.name))
				{
					if (selectedObject.GetComponent<PetPart>() == null)
					{
						selectedObject.AddComponent<PetPart>();
					}
					
					selectedObject.SendMessage("OnTouched", hit, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		// Release only counts once every finger is up, so lifting one finger of a pinch keeps the
		// selection. The lifted finger's touch is still counted in the frame it ends.
		if (Input.GetMouseButtonUp(0) && Input.touchCount <= 1)
		{
			secondFinger = isTouching = false;
			
			if (selectedObject != null)
			{
				selectedObject.SendMessage("OnTouchedUp", null, SendMessageOptions.DontRequireReceiver);
			}
			
			selectedObject = null;
		}
		
		// A held right button is treated as a second finger. It is cleared only after the gesture
		// runs, so a right release still counts in its own frame.
		if (Input.GetMouseButtonDown(1))
		{
			secondFinger = true;
		}
		
		if (isTouching && selectedObject != null)
		{
			if (secondFinger || Input.touchCount > 1)
			{
				OnTwoFinger();
			}
			else
			{
				OnTouchHeld();
			}
		}
		
		if (Input.GetMouseButtonUp(1))
		{
			secondFinger = false;
		}
	}
	
	void OnTouchHeld()
	{
		Vector3 position = touchCamera.ScreenToWorldPoint(Input.mousePosition + Vector3.forward * 10f);
		Vector3 amount = position - touchPoint;
		Vector3 direction = position - selectedObject.transform.position;
		
		DragSummary summary = new DragSummary();
		summary.position = position;
		summary.amount = amount;
		summary.direction = direction;
		
		// amount is measured from the press point, not the previous frame. Once it passes
		// minimumDragDistance (0.1 world units), every frame sends a drag until release.
		if (amount.magnitude > minimumDragDistance)
		{
			selectedObject.SendMessage("OnTouchedDrag", summary, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnTwoFinger()
	{
		Debug.Log("TWO FINGERS");
		
		float scale = 0f;
		// Rotation starts from this manager's own transform and turns about z opposite to
		// turnAngleDelta.
		Quaternion rotation = transform.rotation;
		
		Calculate();
		
		// scale is this frame's change in pixel distance between the fingers. For example, going
		// from 100 to 130 px apart gives 30.
		if (Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
		{
			scale = pinchDistanceDelta;
		}
		
		if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
		{
			Vector3 rotationDeg = Vector3.zero;
			rotationDeg.z = -turnAngleDelta;
			rotation *= Quaternion.Euler(rotationDeg);
		}
		
		// Both messages go out every frame, even with no change, so when idle a receiver gets this
		// transform's rotation and a scale of 0.
		selectedObject.SendMessage("OnTouchedRotate", rotation, SendMessageOptions.DontRequireReceiver);
		selectedObject.SendMessage("OnTouchedScale", scale, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Calculate()
	{
		pinchDistance = pinchDistanceDelta = 0f;
		turnAngle = turnAngleDelta = 0f;
		
		// Only exactly two touches produce values. With the right mouse button there are no
		// touches, so all four values stay 0.
		if (Input.touchCount == 2)
		{
			Touch touch1 = Input.touches[0];
			Touch touch2 = Input.touches[1];
			
			if (touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
			{
				pinchDistance = Vector2.Distance(touch1.position, touch2.position);
				// Last frame's positions are rebuilt by subtracting each touch's deltaPosition.
				float prevDistance = Vector2.Distance(touch1.position - touch1.deltaPosition, touch2.position - touch2.deltaPosition);
				pinchDistanceDelta = pinchDistance - prevDistance;
				
				if (Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
				{
					pinchDistanceDelta *= pinchRatio;
				}
				else
				{
					pinchDistance = pinchDistanceDelta = 0f;
				}
				
				turnAngle = Angle(touch1.position, touch2.position);
				float prevTurn = Angle(touch1.position - touch1.deltaPosition, touch2.position - touch2.deltaPosition);
				// DeltaAngle wraps the change into -180..180, so going from 359 to 1 gives 2, not
				// -358. The result is then scaled by pi/2.
				turnAngleDelta = Mathf.DeltaAngle(prevTurn, turnAngle);
				
				if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
				{
					turnAngleDelta *= pinchTurnRatio;
				}
				else
				{
					turnAngle = turnAngleDelta = 0f;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the direction from pos1 to pos2 as 0 to 360 degrees from +x. Vector2.Angle covers
	/// only 0..180, so the sign of the cross product's z picks the side. For example, pos2 directly
	/// above pos1 gives 90, and directly below gives 270.
	/// </summary>
	float Angle(Vector2 pos1, Vector2 pos2)
	{
		Vector2 from = pos2 - pos1;
		Vector2 to = new Vector2(1f, 0f);
		
		float result = Vector2.Angle(from, to);
		
		if (Vector3.Cross(from, to).z > 0f)
		{
			result = 360f - result;
		}
		
		return result;
	}
}
