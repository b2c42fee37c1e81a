using UnityEngine;

/// <summary>
/// A button attached to a certain object part.
/// </summary>
public class PetPartButton : MonoBehaviour {
	
	/// <summary>
	/// The part this button belongs to.
	/// </summary>
	public PetPart petPart;
	
	/// <summary>
	/// reference to the pet object
	/// </summary>
	public Pet pet;
	
	/// <summary>
	/// Sets the reference to the pet
	/// </summary>
	void Start()
	{
		// Uses a pet assigned in the Inspector when there is one; otherwise finds it by the "Pet"
		// tag.
		if (pet == null)
		{
			pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
		}
		
	}
	
    /// <summary>
    /// Clicking this button does nothing.
    /// </summary>
    public void OnClick()
	{
		
	}
}
