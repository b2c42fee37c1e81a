using UnityEngine;
using System.Collections;

public class CharacterButtonsPanel : MonoBehaviour {

	public Transform rootTransform;
	public SpringPanel springPanel;
	public UIPanel uiPanel;

	void Start() {
		
	}

	void OnEnable() {
		uiPanel.clipRange = new Vector4(0f, 0f, 400f, 300f);
	}

	void Update() {
		
	}
}
