using UnityEngine;
using System.Collections.Generic;

public class PartPanel : MonoBehaviour {

	public CharCreationGUI gui;
	public UIPanel panel;

	void Start() {
		
	}

	void Update() {
		
	}

	void OnEnabled() {
		
	}

	public void Activate() {
		
	}
}
