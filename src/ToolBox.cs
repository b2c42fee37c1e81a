/*
 * Draws an immediate-mode panel: a background texture, then four rows, each an icon with a slider
 * beside it, for horizontal, vertical, rotation and scale values. Each row sits a further multiple
 * of spacingY below iconRect, and its slider is shifted right of the icon by spacingX. Slider
 * results are written back to the public fields, so other code reads them after OnGUI runs.
 */
using UnityEngine;

public class ToolBox : MonoBehaviour {

	public float spacingX;
	public float spacingY;
	public Rect backgroundRect;
	public Rect iconRect;
	public Rect sliderRect;
	public Texture background;
	public Texture horIcon;
	public Texture verIcon;
	public Texture rotIcon;
	public Texture scaleIcon;

	public float horSlider;
	public float minHor;
	public float maxHor;
	
	public float verSlider;
	public float minVer;
	public float maxVer;

	public float rotSlider;
	public float minRot;
	public float maxRot;

	public float scaleSlider;
	public float minScale;
	public float maxScale;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unity may call OnGUI several times per frame, and each call redraws every row and reassigns
	/// all four slider fields.
	/// </summary>
	void OnGUI(){

		GUI.DrawTexture(backgroundRect, background);
		
		// Rows start one spacingY below iconRect.y, not at it. For example, with iconRect.y 10 and
		// spacingY 30, the rows land at 40, 70, 100 and 130.
		GUI.DrawTexture(new Rect(iconRect.x, iconRect.y + spacingY, iconRect.width, iconRect.height), horIcon);
		// The slider returns the value the user set within minHor..maxHor. Storing it keeps the
		// value across OnGUI calls.
		horSlider = GUI.HorizontalSlider(new Rect(iconRect.x + spacingX, iconRect.y + spacingY, sliderRect.width, sliderRect.height), horSlider, minHor, maxHor);

		GUI.DrawTexture(new Rect(iconRect.x, iconRect.y + (spacingY * 2), iconRect.width, iconRect.height), verIcon);
		verSlider = GUI.HorizontalSlider(new Rect(iconRect.x + spacingX, iconRect.y + (spacingY * 2), sliderRect.width, sliderRect.height), verSlider, minVer, maxVer);

		GUI.DrawTexture(new Rect(iconRect.x, iconRect.y + (spacingY * 3), iconRect.width, iconRect.height), rotIcon);
		rotSlider = GUI.HorizontalSlider(new Rect(iconRect.x + spacingX, iconRect.y + (spacingY * 3), sliderRect.width, sliderRect.height), rotSlider, minRot, maxRot);

		GUI.DrawTexture(new Rect(iconRect.x, iconRect.y + (spacingY * 4), iconRect.width, iconRect.height), scaleIcon);
		scaleSlider = GUI.HorizontalSlider(new Rect(iconRect.x + spacingX, iconRect.y + (spacingY * 4), sliderRect.width, sliderRect.height), scaleSlider, minScale, maxScale);
	}
}
