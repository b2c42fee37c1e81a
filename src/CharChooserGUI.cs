using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class CharChooserGUI : MonoBehaviour
{
	public Pet pet;
	public GameObject petButtonPrefab;
	public UIGrid grid;
	public UIScrollView scrollView;
	public PetWriterReader writerReader;
	public UILabel label;
	public UILabel deleteLabel;
	public Camera chooseCam;
	public CharCreationGUI charCreationGUI;
	public UIPanel choosePanel;
	public GameObject yesButton;
	public GameObject noButton;
	public GameObject okButton;
	private List<ChoosePet> choosePetButtons;
	
	// Use this for initialization
	void Awake ()
	{
		// Premades are restored before the buttons are built so they appear in the list.
		LoadPremades();
		choosePetButtons = new List<ChoosePet>();
		LoadButtons();
		
		// The static flag makes the first pet load only on the first menu load.
		if(MenuManager.firstLoad){
			ReloadPet();
			MenuManager.firstLoad = false;
		}
	}
	
	void Start(){
		if(pet == null){
			pet = GameObject.Find("Pet").GetComponent<Pet>();
		}
	}
	
	public void Disable(){
		this.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{ 
		// Keeps the pet frozen every frame while the chooser is active.
		if(pet != null){
			pet.canControl = false;
			pet.canMove = false;
		}else{
			// The pet carried back from a level replaces the scene's own.
			pet = GameObject.Find("Pet").GetComponent<Pet>();
		}
	}
	
	//Adjusting labels and names
	public void ReloadPet(){
		#region Load the Pet
		if(pet == null){
			pet = GameObject.Find("Pet").GetComponent<Pet>();
		}
		
		//if we are editing let's see if we choose the same pet
		if(CharCreationGUI.editPet)
		{
			Debug.Log("RESET THE PET");
			
			for(int i = 0; i < choosePetButtons.Count; i++)
			{
				Debug.Log("Button Name: " + choosePetButtons[i].buttonName);
				Debug.Log("Pet Name: " + pet.petName);
				
				//if the selected pet is the same, reload that one
				if(choosePetButtons[i].buttonName.Equals(pet.petName) && choosePetButtons[i].petIndex == pet.petIndex)
				{
					pet.ResetPetParts();
					choosePetButtons[i].LoadPet();
					label.text = choosePetButtons[i].buttonName;
					break;
				}
			}
		}
		else
		{
			//otherwise, load the first one
			pet.ResetPetParts();
			choosePetButtons[0].LoadPet();
			label.text = choosePetButtons[0].buttonName;
		}
		
		pet.HideClothes(false);
		#endregion
	}
	
	public void SetBlankPet(){
		if(pet != null){
			pet.ResetPetParts();
		}
	}
	
	public void WaitAndLoad(){
		StartCoroutine(WaitAndReloadPetFiles());
	}
	
	//wait so this won't give a IO error
	IEnumerator WaitAndReloadPetFiles()
	{
		yield return new WaitForSeconds(0.1f);
		ReloadPetFiles();
	}
		
	public void ReloadPetFiles(){
		DestroyButtons();
		LoadButtons();
	}
	
	public void LoadButtons(){
		CreateButtons( PetLoader.GetPetFiles(), PetLoader.GetPetImages() );
	}
	
	private void CreateButtons(string[] _petFileNames, string[] _imageFileNames)
	{
		// do not create buttons if there are no save files
		if( _petFileNames == null || _petFileNames.Length == 0)
		{
			return;	
		}
		
		Debug.Log("Create Buttons");
		
		List<string> listNames = new List<string>(_petFileNames);
		
		listNames.Sort();
		
		string nameToAvoid = Application.persistentDataPath + "/localPet/New.xml";
		
		for(int i = 0; i < _petFileNames.Length; i++)
		{
			// Writes the sorted names back into the caller's array, so buttons are created in
			// alphabetical file order.
			_petFileNames[i] = listNames[i];
			// Skips empty entries, non-xml files and the New.xml file in localPet.
			if( !string.IsNullOrEmpty( _petFileNames[ i ] ) && _petFileNames[ i ].Contains(".xml") && !_petFileNames[i].Equals(nameToAvoid))
			{
				GameObject obj = (GameObject)Instantiate( petButtonPrefab );
				
				obj.transform.parent = grid.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				
				ChoosePet petButton = obj.GetComponent<ChoosePet>();
				
				petButton.charCreation = charCreationGUI;
				petButton.pet = pet;
				
				string name = FormatButtonName(Path.GetFileNameWithoutExtension(_petFileNames[i]).Trim());
				
				obj.name = name;
				petButton.buttonName = name;
				
				petButton.petIndex = GetPetIndexFromFileName(Path.GetFileNameWithoutExtension(_petFileNames[i]).Trim());
				
				// Thumbnails are matched either as "name(index)" for saved pets or as "Premade"
				// plus the name for premades.
				string strIndex = (petButton.petIndex>=0)?""+petButton.petIndex:"Premade";
				
				try
				{
					//if the image name contains the pet name and the pet index, grab the texture
					if(_imageFileNames.Length > 0)
					{
						for(int j = 0; j < _imageFileNames.Length; j++){
							if(_imageFileNames[j].Contains(petButton.buttonName + "("+strIndex+")") || 
								_imageFileNames[j].Contains("Premade" + petButton.buttonName))
							{
								// LoadImage replaces this size with the size of the decoded image.
								Texture2D image = new Texture2D(320,480, TextureFormat.ARGB32, false);
								if(image.LoadImage(File.ReadAllBytes(_imageFileNames[j])))
								{
									Debug.Log("IMAGE FILE NAME: " + _imageFileNames[j]);
									petButton.petImage.mainTexture = image;
									break;
								}
								else
								{
									// On a failed decode the search continues with the remaining
									// images.
									Debug.LogError("TILE IMAGE LOAD FAIL: " + petButton.buttonName);
								}
							}
						}
					}
				}
				catch (IOException ex)
				{
					Debug.LogError("File Load ERROR: " + ex.ToString());
				}
				
				petButton.writerReader = writerReader;
				petButton.petLabel = label;
				
				choosePetButtons.Add(petButton);
			}
			
			grid.Reposition();
		}	
	}//create buttons
	
	public void DestroyButtons()
	{
		for(int i = 0; i < choosePetButtons.Count; i++)
		{
			// Destroy only takes effect at the end of the frame. Removing the buttons immediately
			// keeps them out of the grid while the rebuilt buttons are repositioned.
			DestroyImmediate(choosePetButtons[i].gameObject);
		}
		choosePetButtons.Clear();
	}
		
	//Make the first pet you reload.  Specifically when you delete a character
	public void LoadFirstPet(){
		if(choosePetButtons.Count > 0){
			choosePetButtons[0].LoadPet();
		}
	}
	
	//Formats the woot(1) and Premadewoot(1) to just "woot"
	public string FormatButtonName(string _baseName){
		
		//first get rid of end (1)
		if(_baseName.EndsWith(")"))
		{
			// Strips from the last opening bracket: "woot(12)" gives "woot", and "Premadewoot(1)"
			// gives "Premadewoot" and then "woot" below.
			_baseName = _baseName.Remove(_baseName.LastIndexOf('('));
		}
		
		if(_baseName.StartsWith("Premade"))
		{
			return _baseName.Remove(0,7);
		}
		
		return _baseName;
	}
	
	public int GetPetIndexFromFileName(string _file)
	{
		//premades return a negative one
		if(_file.Contains("Premade"))
		{
			if(!_file[_file.Length - 1].Equals(')'))
			{
				return -1;
			}
		}
		
		int index = 0;
		
		// Reads the digits between the last brackets, so "woot(13)" gives 13. If they aren't a
		// number, TryParse leaves index at 0.
		string indexText = _file.Substring(_file.LastIndexOf('(') + 1).TrimEnd(')');
		int.TryParse(indexText, out index);
		
		return index;
	}
	
	//If we don't have any pets make some
	public void LoadPremades(){
		if(!PetLoader.HasPetInDirectory() 
			|| !PetLoader.HasPremadesInDirectory()
			|| PetLoader.DifferenceInPremades())
		{
			PetLoader.LoadPremades();
			PetLoader.LoadCredits();
		}
	}
		
	public void SetLabel(){
		if(label != null && pet != null){
			label.text = pet.petName;
		}
	}
	
	public void ShowDelete(){
		//If it's negative and we deleted we can't back out if they
		//add clothes or parts.  It will only delete the ORIGINAL premade
		//but will say (-1) which will break things further down
		int petIndex = pet.petIndex;
		
		// A negative index marks a premade, which can't be deleted, so only OK is offered.
		if(petIndex < 0){
			deleteLabel.text = pet.petName + " doesn't want to leave.";
			yesButton.SetActive(false);
			noButton.SetActive(false);
			okButton.SetActive(true);
		}
		else{
			deleteLabel.text = "Do you really want to delete your pet " + pet.petName + "?";				
			yesButton.SetActive(true);
			noButton.SetActive(true);
			okButton.SetActive(false);
		}
	}
	
	public void DeletePrompt(){
		yesButton.SetActive(false);
		noButton.SetActive(false);
		okButton.SetActive(true);
		
		// DeletePet ends with LoadFirstPet, so the name is read first for the messages below.
		string petName = pet.petName;
		
		int check = DeletePet();
		
		switch(check){
		//No delete
		case -1:
			deleteLabel.text = petName + " doesn't want to leave.";
			break;
		//No file
		case -2:
			deleteLabel.text = "Something weird happened. \nerror code: -2";
			break;
		//No Image
		case -3:
			deleteLabel.text = "Something weird happened. \nerr code: -3";
			break;
		//success
		default:
			deleteLabel.text = petName + " says goodbye.";
			break;
		}
	}
	
	/// <summary>
	/// Returns -1 for a premade (nothing deleted), -2 when the save file is missing (nothing
	/// deleted), -3 when the save was deleted but no image was found, and 1 when both were deleted.
	/// </summary>
	public int DeletePet(){
		
		if(pet.petIndex < 0){
			return -1;
		}
		
		int deleteCheck = 1;
		
		string fileName = pet.petName + "(" + pet.petIndex + ")";
		
		string fileToFullDelete = Application.persistentDataPath + "/localPet/" + fileName + ".xml";
		
		Debug.Log(fileToFullDelete);
		
		string imageToDelete = Application.persistentDataPath + "/localPet/images/" + fileName +  ".png";
		
		Debug.Log(imageToDelete);
		
		if(File.Exists(fileToFullDelete))
		{
			File.Delete(fileToFullDelete);
		}else{
			deleteCheck = -2;
			return deleteCheck;
		}
		
		if(File.Exists(imageToDelete))
		{
			File.Delete(imageToDelete);
		}else{
			// A missing image still counts as a deletion, so the button is still removed.
			deleteCheck = -3;
		}
		
		//remove from the buttons
		ChoosePet button = choosePetButtons.Find(
			delegate(ChoosePet x) 
			{ return x.buttonName == pet.petName && x.petIndex == pet.petIndex; }
		);
		
		choosePetButtons.Remove(button);
		
		Destroy(button.gameObject);
		
		scrollView.ResetPosition();
		grid.repositionNow = true;
		grid.Reposition();
		
		LoadFirstPet();
		
		return deleteCheck;
	}
}
