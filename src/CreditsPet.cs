/*
 * Loads a pet from the credits XML path, randomizes its balloon color and raises its sorting
 * orders; every frame it stays Waiting and blinks.
 */
using UnityEngine;

public class CreditsPet : Pet {

	void Awake()
	{
		
	}

	void Start () {
		string FilePath = "/localPet/credits/";
		
		writeRead.ReadAndCreatePetXML(this, FilePath, -1);
		
		RandomBalloonColor();
		
		CreditsSortParts();
	}
	
	void Update () {
		
		currentState = CurrentState.Waiting;
		
		Blink();
	} //end Update
	
	void LateUpdate()
	{
	
	} //end LateUpdate
	
	void FixedUpdate()
	{

	} //end FixedUpdate
	
	protected void CreditsSortParts()
	{
		// Offsets rather than sets, so an eye at order 5 ends at 205.
		blinkEyeL.sortingOrder = blinkEyeL.sortingOrder + 200;
		blinkEyeR.sortingOrder = blinkEyeR.sortingOrder + 200;
		
		foreach(var bone in spriteBones)
		{
			bone.sortingOrder = bone.sortingOrder + 200;
		}
	}
}
