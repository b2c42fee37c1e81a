using UnityEngine;
using System.Collections;

public class ClothingCategoryButton : MonoBehaviour {

	public GameObject panel;
	public ClothingChooserGUI gui;

	void OnClick() {
		gui.SetActive(panel);
	}
}
