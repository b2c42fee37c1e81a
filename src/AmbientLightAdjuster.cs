using UnityEngine;

/// <summary>
/// This script is attached to the LightFittings which demonstrates how the sequence can adjust the properties of a GameObject.
/// 
/// It simply allows a user to alter the ambientLightColor from the Editor.
/// </summary>
[ExecuteInEditMode]
public class AmbientLightAdjuster : MonoBehaviour {
	
	public Color ambientLightColor = Color.red;
	
	/// <summary>
	/// Runs in the editor too, and overwrites the scene ambient light every frame.
	/// </summary>
	void Update(){
		RenderSettings.ambientLight = ambientLightColor;
	}
}
