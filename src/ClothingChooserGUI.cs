using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClothingChooserGUI : MonoBehaviour {

	public Pet pet;
	public PetWriterReader writerReader;
	public List<GameObject> categoryPanels;

	void Start() {
		if (writerReader == null) {
			writerReader = GameObject.Find("PetWriterReader").GetComponent<PetWriterReader>();
		}
		pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
	}

	public void SetActive(GameObject _panel) {
		for (int i = 0; i < categoryPanels.Count; i++) {
			categoryPanels[i].SetActive(false);
		}
		_panel.SetActive(true);
	}

	public void ResetClothes() {
		if (pet == null) {
			pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
		}
		if (writerReader != null && pet != null) {
			writerReader.ReadAndCreatePetXML(pet, string.Empty, pet.petIndex);
		}
	}

	public void SaveClothes() {
		if (pet == null) {
			pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
		}
		if (writerReader != null && pet != null) {
			writerReader.EditPetXml(pet);
		}
	}
}
