using UnityEngine;

/// <summary>
/// A debug GUI of three sliders that tints currentPart.
/// </summary>
public class ColorPicker : MonoBehaviour {

    public  Rect    colorRect;
    public  float   red;
    public  float   green;
    public  float   blue;
    public  float   spacing;
    
    [HideInInspector]

    public static PetPart       currentPart;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnGUI()
    {
        // Slider values run from 0 to 255, but Color takes components in the 0 to 1 range, so
        // anything above 1 just saturates.
        red = GUI.HorizontalSlider(colorRect, red, 0f, 255f);
        green = GUI.HorizontalSlider(new Rect(
            colorRect.x,
            colorRect.y + spacing,
            colorRect.width,
            colorRect.height), green, 0f, 255f);
        blue = GUI.HorizontalSlider(new Rect(
            colorRect.x,
            colorRect.y + (spacing * 2),
            colorRect.width,
            colorRect.height), blue, 0f, 255f);

        // Throws every frame while currentPart is unassigned.
        currentPart.PartColor(new Color(red, green, blue));
    }
}
