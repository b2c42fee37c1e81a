using UnityEngine;

public class CameraReset : MonoBehaviour 
{
	public bool isInRect;
	public bool secondCheck;

	public bool wallInRect; //added for invis wall checking for rect

	public Pet pet;
	
	public float wallXPos; //This is for Rect line. Will change camera follow to that if larger

	void OnTriggerEnter(Collider col)
	{
		// An entry counts only after an exit has set secondCheck, so the first entry is ignored
		// unless secondCheck starts true.
		if(col.gameObject.GetComponent<Pet>() != null && pet.Equals(col.gameObject.GetComponent<Pet>()) && secondCheck)
		{
			isInRect = true;
			secondCheck = false;
			Debug.Log("IS IN RECT");
		}

		if(col.gameObject.GetComponent<InvisibleWall>() != null)
		{
			wallInRect = true;
			// Records this trigger's own x, not the wall's.
			wallXPos = transform.position.x;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(pet.Equals(col.gameObject.GetComponent<Pet>()))
		{
			isInRect = false;
			secondCheck = true;
			Debug.Log("NOT IN RECT");
		}

		if(col.gameObject.GetComponent<InvisibleWall>() != null)
		{
			wallInRect = false;
		}
	}
}
