/*
 * Tints a skybox, a UI sprite or a material with colours read along row 0 of a gradient texture,
 * one column per step. In real-time mode the column is the current hour; otherwise it starts at a
 * random column and moves on one column each time interval. Awake sets the first colour directly,
 * and Update then blends toward the current column each frame. The target is chosen in this order:
 * the skybox "_Tint" if useSkyBox is set, else uiSprite if assigned, else baseSky.
 */
using UnityEngine;

/// <summary>
/// This script takes a texture with a gradient and maps the
/// pixel colours to a sky box, a UI sprite or a material.
/// </summary>
public class DayNightSky : MonoBehaviour
{
	public bool isRealTime = false;
	public bool useSkyBox = false;
	public Texture2D skyGradient;
	public Material baseSky;
	public UISprite uiSprite;
	public float timeInterval;
	
	/// <summary>
	/// Column read from row 0 of skyGradient; in real-time mode it is the hour, 0 to 23.
	/// </summary>
	private int currentPixel = 0;
	private float currentTime;
	private Color skyBoxColor;
	
	void Awake(){
		if(isRealTime) currentPixel = System.DateTime.Now.Hour;
		else currentPixel = UnityEngine.Random.Range(0,24);
		
		// The first colour is applied directly, so the first frame shows the chosen column rather
		// than blending in from the old colour.
		SetColor(skyGradient.GetPixel(currentPixel,0));
	}

	void Update()
	{
		if(isRealTime) {
			currentPixel = System.DateTime.Now.Hour;
			// Spreads the blend across the hour: minute 0 gives 0 and minute 59 gives 1.
			currentTime = System.DateTime.Now.Minute/59f;
		} else {
			// Each time timeInterval seconds pass, it moves to the next column and restarts the
			// blend.
			if(currentTime >= timeInterval){
				currentPixel++;currentTime = 0;
			}
			currentTime += Time.deltaTime;
		}
		
		// The start colour is read back from the target every frame, so each frame covers part of
		// the remaining gap and the colour eases toward the gradient colour.
		if(useSkyBox) ColorLerp(RenderSettings.skybox.GetColor("_Tint"),skyGradient.GetPixel(currentPixel,0));
		else ColorLerp(uiSprite ? uiSprite.color : baseSky.color,skyGradient.GetPixel(currentPixel,0));
	}
	
	void ColorLerp(Color _currentColor,Color _nextColor)
	{
		// The blend factor is currentTime/timeInterval; for example, 1.5 s into a 3 s interval
		// gives 0.5.
		if(useSkyBox) RenderSettings.skybox.SetColor("_Tint", Color.Lerp(_currentColor,_nextColor, currentTime/timeInterval));
		else if(uiSprite) uiSprite.color = Color.Lerp(_currentColor,_nextColor, currentTime/timeInterval);
		else baseSky.color = Color.Lerp(_currentColor,_nextColor, currentTime/timeInterval);
	}
	
	void SetColor(Color _color)
	{
		if(useSkyBox) RenderSettings.skybox.SetColor("_Tint",_color);
		else if(uiSprite) uiSprite.color = _color;
		else baseSky.color = _color;
	}
}
