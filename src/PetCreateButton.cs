using UnityEngine;
using System.Collections.Generic;

public class PetCreateButton : MonoBehaviour {

	public Pet pet;
	public List<PetPart> parts;
	public ButtonType buttonType;

	/// <summary>
	/// Selects which branch OnClick takes.
	/// </summary>
	public enum ButtonType{
		Part,
		Export
	}

	public void OnClick(){
		switch (buttonType){
		case ButtonType.Part:
			foreach(PetPart _part in parts){
			}
			break;
		case ButtonType.Export:
			break;
		}
	}

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
}
