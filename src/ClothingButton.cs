using UnityEngine;
using System.Collections;

public class ClothingButton : MonoBehaviour {

	public string atlas;
	public string part;
	public Pet pet;

	void OnClick() {
		ChangeClothing();
	}

	private void ChangeClothing() {
		if (pet == null) {
			pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
		}
		if (pet == null || (atlas == null || atlas == "") || (part == null || part == "")) {
			return;
		}
		pet.SetPetPart(new PetPartData(part, atlas, 0, Vector2.zero, Vector2.zero, 0f, 1f, 1f, 1f, 1f, 0f, 0f), false, false, true);
	}
}
