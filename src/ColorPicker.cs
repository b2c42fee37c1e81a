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
        // Slider values run from 0 to 1, the range Color takes its components in.
        red = GUI.HorizontalSlider(colorRect, red, 0f, 1f);
        green = GUI.HorizontalSlider(new Rect(
            colorRect.x,
            colorRect.y + spacing,
            colorRect.width,
            colorRect.height), green, 0f, 1f);
        blue = GUI.HorizontalSlider(new Rect(
            colorRect.x,
            colorRect.y + (spacing * 2),
            colorRect.width,
            colorRect.height), blue, 0f, 1f);

        // Throws every frame while currentPart is unassigned.
        currentPart.PartColor(new Color(red, green, blue));
    }
}
