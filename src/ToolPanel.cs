using UnityEngine;
using System.Collections.Generic;

public class ToolPanel : MonoBehaviour {

	public List<UISlider> sliders;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Enables every listed slider; a null entry in the list throws.
	/// </summary>
	public void SlidersOn(){
		foreach(UISlider slider in sliders){
			NGUITools.SetActive(slider.gameObject, true);
		}
	}

	public void SlidersOff(){
		foreach(UISlider slider in sliders){
			NGUITools.SetActive(slider.gameObject, false);
		}
	}
}
