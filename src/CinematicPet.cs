/*
 * Plays a pet animation by state: the public methods only set currentPetState, and Update
 * cross-fades each frame to the clip whose name is the state's enum name, so each value needs a
 * clip of exactly that name, e.g. Jump_New.
 */
using UnityEngine;

public class CinematicPet : SmoothMoves.TextureFunctionMonoBehaviour
{
	public SmoothMoves.BoneAnimation petAnimation;
	public enum PetState {Wait, Jump_New, Dive, Falling, Splat};
	public PetState currentPetState = PetState.Wait;

	public TrailRenderer trail;
	void Start()
	{
		Wait ();
		DeactivateTrail ();
	}
	
	void Update()
	{
		Debug.Log (currentPetState.ToString ());
		petAnimation.CrossFade(currentPetState.ToString());
	}

	public void Wait()
	{
		currentPetState = PetState.Wait;
	}

	public void Jump()
	{
		currentPetState = PetState.Jump_New;
	}
	
	public void Dive()
	{
		currentPetState = PetState.Dive;
	}

	public void Fall()
	{
		currentPetState = PetState.Falling;
	}

	public void Splat()
	{
		currentPetState = PetState.Splat;
	}

	public void ActivateTrail()
	{
		trail.renderer.enabled = true;
		trail.time = 2;
	}

	public void DeactivateTrail()
	{
		// Lifetime drops to zero before the renderer is hidden; ActivateTrail restores it to 2
		// seconds.
		trail.time = 0;
		trail.renderer.enabled = false;
	}
}
