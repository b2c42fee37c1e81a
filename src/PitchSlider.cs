using UnityEngine;

/// <summary>
/// Copies the slider value into the pet's pitch, which WritePetXml saves as PetPitch.
/// </summary>
public class PitchSlider : MonoBehaviour
{
    public Pet pet;
    public UISlider slider;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void PitchValueChange(float _val) {
        pet.petPitch = slider.sliderValue;
    }
}
