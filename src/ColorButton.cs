using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColorButton : MonoBehaviour {

	public Color color;
	public CharCreationGUI gui;
	public UISprite background;

	void Start() {
		gui = transform.root.GetComponent<CharCreationGUI>();
		background.color = color;
	}

	void OnClick() {
		if (gui != null) {
			Debug.Log("Clicking: " + color.ToString());
			gui.SetPetPartColor(color);
		}
	}
}
