using UnityEngine;
using System.Collections.Generic;

public class PartButton : MonoBehaviour {

	public PetPart part;
	public CharCreationGUI charGUI;
	public PartsCategoryButton categoryButton;

	void OnClick() {
		if (charGUI != null) {
			charGUI.SetCurrentPart(part);
		}
	}
}
