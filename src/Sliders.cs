using UnityEngine;

/// <summary>
/// Each frame copies the seven NGUI sliders into the fields below and pushes any change to
/// currentPart. Position, rotation and scale are multiplied by sliderCoefficient; colour channels
/// use the raw slider value.
/// </summary>
public class Sliders : MonoBehaviour {

	// Values that will be set based off the slider position
	public float vSliderValue;				
	public float prevV;
	public float prevH;
	public float hSliderValue;
	public float rotSliderValue; 			
	public float prevRot;
	public float scaleSliderValue;
	public float prevScale;
	public float redSliderValue;
	public float prevRed;
	public float greenSliderValue;
	public float prevGreen;
	public float blueSliderValue;
	public float prevBlue;

	public float sliderCoefficient = 1;
	public PetPart currentPart;	

	public UISlider vSlider;				// Slider controlling vertical value of catcap
	public UISlider hSlider;				// Slider controlling horizontal value of catcap
	public UISlider rotSlider; 				// Slider controlling rotation value of catcap
	public UISlider scaleSlider; 			// Slider controlling scale of catcap
	public UISlider redSlider;				// Slider controlling red value of catcap
	public UISlider greenSlider;			// Slider controlling green value of catcap
	public UISlider blueSlider;				// Slider controlling blue value of catcap
	
	void Start () {

	}
	
	void Update () 
	{
		vSliderValue = vSlider.sliderValue * sliderCoefficient;		// Updating slider value constantly
		hSliderValue = hSlider.sliderValue * sliderCoefficient;		// Updating slider value constantly
		rotSliderValue = rotSlider.sliderValue * sliderCoefficient;		// Updating slider value constantly
		scaleSliderValue = scaleSlider.sliderValue * sliderCoefficient; 	// Updating slider value constantly
		redSliderValue = redSlider.sliderValue;			// Updating slider value constantly
		blueSliderValue = blueSlider.sliderValue;		// Updating slider value constantly
		greenSliderValue = greenSlider.sliderValue;		// Updating slider value constantly
		
		// If slider value changed then change part
		if (vSliderValue != prevV || hSliderValue != prevH)
		{
			// At most one transform change is applied per frame, in the order translation,
			// rotation, scale. All prev values are overwritten below, so a lower slider that moved
			// in the same frame is not applied until it moves again.
			currentPart.PartTranslation(new Vector2(hSliderValue, vSliderValue));
		}
		else if (rotSliderValue != prevRot)
		{
		 	currentPart.PartRotation(rotSliderValue);
		}
		else if (scaleSliderValue != prevScale)
		{
			currentPart.PartScale(scaleSliderValue);
		}
		
		if (redSliderValue != prevRed)
		{
			// Each colour branch keeps the part's other channels and alpha. It follows the same
			// one-per-frame order: red, then green, then blue.
			currentPart.PartColor(new Color(redSliderValue,currentPart.color.g, currentPart.color.b,currentPart.color.a));
		}
		else if (greenSliderValue != prevGreen)
		{
			currentPart.PartColor(new Color(currentPart.color.r,greenSliderValue, currentPart.color.b,currentPart.color.a));
		}
		else if (blueSliderValue != prevBlue)
		{
			currentPart.PartColor(new Color(currentPart.color.r,currentPart.color.g, blueSliderValue,currentPart.color.a));
		}	    		        		
		
		// These are refreshed after the checks, so the next frame compares against this frame's
		// readings.
		prevV = vSliderValue;			// used to update sliders only when a change is made
		prevH = hSliderValue;			// used to update sliders only when a change is made
		prevRot = rotSliderValue;		// used to update sliders only when a change is made
		prevScale = scaleSliderValue;	// used to update sliders only when a change is made
		prevRed = redSliderValue;		// used to update sliders only when a change is made
		prevGreen = greenSliderValue;	// used to update sliders only when a change is made
		prevBlue = blueSliderValue;		// used to update sliders only when a change is made
	}
	
	public void CatPressed ()
	{
		// Loads the part's current colour into the colour sliders so they start from it.
		redSlider.sliderValue = currentPart.color.r;
		blueSlider.sliderValue = currentPart.color.b;
		greenSlider.sliderValue = currentPart.color.g;
	}
	
	public void SliderReset () 
	{
		// Only the cached values are cleared; the next Update reads them back from the sliders.
		vSliderValue = 0;
		hSliderValue = 0;
	}		
}
