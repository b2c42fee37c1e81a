using UnityEngine;
using System.Collections;

public class PartsCategoryButton : MonoBehaviour {

	public GameObject panel;
	public CharCreationGUI gui;

	void OnClick() {
		gui.SetActive(panel);
	}
}
