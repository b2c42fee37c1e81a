/*
 * Runs a pet-creation screen. It reads the scene's Pet to find, for each body region, the part
 * button whose name matches the pet's sprite and the colour that region is drawn with. The player
 * then picks a region, moves, scales, rotates and recolours it, chooses a sound profile and pitch,
 * and saves. The chosen parts and colours sit in static fields, so GetColor and other code can
 * read them without an instance. Slider settings are remembered per bone key in four dictionaries
 * that Start creates, so Start must run before SetSliderValues or any slider callback. The editPet
 * flag decides whether the name is locked and whether CreatePet writes a new record or edits the
 * existing one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CharCreationGUI : MonoBehaviour
{

	/// <summary>
	/// The pet being edited. When it is not assigned in the scene, Start or Update looks it up by
	/// the "Pet" tag.
	/// </summary>
	public Pet pet;

	/// <summary>
	/// The part that the sliders and SetPetPartColor act on. Being static, it is shared by every
	/// instance of this component.
	/// </summary>
	[SerializeField] public static PetPart currentPetPart;
	/// <summary>
	/// The PetPart of the selected button for each region. GetPetParts, Randomize and the
	/// SetCurrentPart methods fill these.
	/// </summary>
	[SerializeField] public static PetPart currentArmPart;
	[SerializeField] public static PetPart currentBodyPart;
	[SerializeField] public static PetPart currentEarPart;
	[SerializeField] public static PetPart currentEyePart;
	[SerializeField] public static PetPart currentFootPart;
	[SerializeField] public static PetPart currentHeadPart;
	[SerializeField] public static PetPart currentMouthPart;
	[SerializeField] public static PetPart currentNosePart;
	[SerializeField] public static PetPart currentWhiskerPart;
	[SerializeField] public static PetPart currentTailPart;

	/// <summary>
	/// Colour per region. SetPetPartColor writes these and GetColor reads them, both by matching
	/// substrings of bone names. Until one of them or GetPetParts sets a value, it is the all-zero
	/// default Color.
	/// </summary>
	[SerializeField] public static Color currentArmColor;
	[SerializeField] public static Color currentBodyColor;
	[SerializeField] public static Color currentEarColor;
	[SerializeField] public static Color currentEyeColor;
	[SerializeField] public static Color currentFootColor;
	[SerializeField] public static Color currentHeadColor;
	[SerializeField] public static Color currentMouthColor;
	[SerializeField] public static Color currentNoseColor;
	[SerializeField] public static Color currentTailColor;
	[SerializeField] public static Color currentWhiskerColor;

	public UIButton firstCategoryButton;

	/// <summary>
	/// Randomize treats a panel's position in this list as the region index arm, body, ear, eye,
	/// foot, head, mouth, nose, tail, whisker, so the order here must follow that sequence.
	/// </summary>
	public List<GameObject> partsCategoryPanels;

	/// <summary>
	/// Raised after every successful write or edit in CreatePet.
	/// </summary>
	public static bool updatePet = true;

	/// <summary>
	/// Update sets its enabled state every frame, and ToggleColliders copies that state onto every
	/// part button. SetActive points its scrollView at the panel that is shown.
	/// </summary>
	public UIDragScrollView dragScrollEmptyWidget;

	public UIPanel categoryPanel;
	public UIPanel toolPanel;
	public UIPanel colorPanel;

	public UIPlayTween toolTween;
	public UIPlayTween colorTween;

	public GameObject noNamePopup;

	public UISlider vertSlider;
	public UISlider horSlider;
	public UISlider scaleSlider;
	public UISlider rotSlider;
	public UISlider pitchSlider;
	public UIPopupList popupList;

	/// <summary>
	/// Playback pitch, mapped from the slider's 0..1 onto minPitch..1.75.
	/// </summary>
	public float pitch = 0f;

	public float pitchStrength = 0.0f;

	public UIInput nameInput;

	public UISprite nameInputSprite;

	/// <summary>
	/// When true, CreatePet skips the name check and edits the existing record. CheckNameInput also
	/// locks the name field.
	/// </summary>
	public static bool editPet = false;

	public PanelManager panelManager;

	/// <summary>
	/// Each button carries a PetPart and a UIPlaySound. Its GameObject name is matched against
	/// sprite names in GetPetParts and against atlas, bone and image-ID text in GetCurrent.
	/// </summary>
	public List<UIButton> armParts;
	public List<UIButton> bodyParts;
	public List<UIButton> earParts;
	public List<UIButton> eyeParts;
	public List<UIButton> footParts;
	public List<UIButton> headParts;
	public List<UIButton> mouthParts;
	public List<UIButton> noseParts;
	public List<UIButton> whiskerParts;
	public List<UIButton> tailParts;

	/// <summary>
	/// SetSliderState parents the sliders it shows under toolGrid and parks the hidden ones under
	/// tempHolder.
	/// </summary>
	public UIGrid toolGrid;
	public GameObject toolBackground;
	public GameObject colorBackground;
	public UIButton toolButton;
	public Transform tempHolder;

	/// <summary>
	/// SetSliderState picks which of the four transform sliders are shown from this value.
	/// </summary>
	public enum SliderStates{
		Arm = 0,
		Body = 1,
		InnerBody = 2,
		Ear = 3,
		Eye = 4,
		InnerFace = 5,
		Foot = 6,
		Head = 7,
		Mouth = 8,
		Nose = 9,
		Tail = 10,
		Whiskers = 11
	}

	/// <summary>
	/// Update drives the scroll widget and the button colliders only while this is true.
	/// </summary>
	public bool guiEnabled;

	public PetWriterReader writeRead = new PetWriterReader();

	/// <summary>
	/// Its CurrentSelection is the sound profile saved with the pet, and its comboItems fill the
	/// dropdown.
	/// </summary>
	public ComboPanel comboPanel;

	/// <summary>
	/// Lower end of the pitch range. With 1.75 as the upper end, a slider value of 0 gives 0.65 and
	/// 1 gives 1.75.
	/// </summary>
	float minPitch = 0.65f;
	/// <summary>
	/// Slider values remembered per bone key, which is the part's first bone name with trailing L
	/// and R trimmed. Left and right parts of one region therefore share one entry.
	/// </summary>
	Dictionary<string, float> horSliderVals;
	Dictionary<string, float> vertSliderVals;
	Dictionary<string, float> scaleSliderVals;
	Dictionary<string, float> rotSliderVals;

	bool toolActive = false;

	/// <summary>
	/// Wires the sliders and creates the dictionaries. It must run before any slider callback,
	/// because the handlers index these dictionaries.
	/// </summary>
	void Start(){

		if( pet == null ){
			pet = GameObject.FindGameObjectWithTag ("Pet").GetComponent<Pet>();
		}

		if( pet != null ){
			// Turns on the pet's part components so they can be edited here.
			pet.SetEnabledPetPartComponenets(true);
		}

		// Both position sliders feed one handler. That handler reads both values, so moving either
		// slider writes the pair.
		vertSlider.onChange.Add (new EventDelegate (this, "PosUpdate"));
		horSlider.onChange.Add (new EventDelegate (this, "PosUpdate"));
		scaleSlider.onChange.Add (new EventDelegate (this, "ScaleUpdate"));
		rotSlider.onChange.Add (new EventDelegate (this, "RotUpdate"));
		// The pitch slider uses the parameterless UpdatePitch, which reads the slider value
		// itself.
		pitchSlider.onChange.Add (new EventDelegate (this, "UpdatePitch"));

		horSliderVals = new Dictionary<string, float> ();
		vertSliderVals = new Dictionary<string, float> ();
		scaleSliderVals = new Dictionary<string, float> ();
		rotSliderVals = new Dictionary<string, float> ();
	}

	void Update(){
		// After a level the scene's pet gives way to the one carried back, which is found here.
		if( pet == null ){ pet = GameObject.FindGameObjectWithTag ("Pet").GetComponent<Pet>(); }
		if (guiEnabled) {
			// Part buttons work only while both the colour and tool backgrounds sit below world y
			// -25. For example, a colour panel at y -10 disables the scroll widget and, through
			// ToggleColliders, every part button.
			dragScrollEmptyWidget.enabled = colorBackground.transform.position.y < -25f && toolBackground.transform.position.y < -25f;
			ToggleColliders ();

		}
	}

	void OnDisable(){
	}

	/// <summary>
	/// Hides every parts panel, shows the category panel and sends the tool and colour panels back
	/// to their other tween ends.
	/// </summary>
	public void SetupPanels(){
		DeactivatePartsPanels();

		// Activates a category panel for the user
		if (categoryPanel) {
			categoryPanel.gameObject.SetActive (true);
		}

		ResetToolColorPanelTweens ();
	}

	/// <summary>
	/// For each region it finds the pet's child by a fixed path and reads its sprite name. It then
	/// looks for the part button whose GameObject name equals that sprite name, and records the
	/// button's PetPart and the renderer's colour. When no button matches, that region keeps its
	/// previous part and colour.
	/// </summary>
	public void GetPetParts(){

		if(pet == null){
			return;
		}

		// This zero-sized sprite named _PetButton is used wherever a child transform is missing,
		// so the name lookup still gets a name.
		Sprite defaultSprite = Sprite.Create(new Texture2D(0, 0), new Rect(0, 0, 0, 0), Vector2.zero);
		defaultSprite.name = "_PetButton";

		string spriteName = "_PetButton";

		Transform tempTrans; 
		Sprite tempSprite;


		////ARMS////
		tempTrans = pet.transform.FindChild("Base/Body Holder/ArmR");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		SpriteRenderer tempSpriteRenderer = null;

		// A renderer whose sprite is null falls back to the atlas name given here.
		spriteName = tempSprite != null ? tempSprite.name : "Pug Atlas_Arm";

		// List.Find returns null when no name matches, and the whole region is then left as it
		// was.
		UIButton tempButton = armParts.Find(p=>p.name.Equals(spriteName));
		if( tempButton){
			currentArmPart = tempButton.GetComponent<PetPart>();
			if(tempTrans){
				tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
				currentArmColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;
				if(currentArmPart != null){
					currentArmPart.color = currentArmColor;
				}
			}
		}

		//BODYPARTS//
		tempTrans = pet.transform.FindChild("Base/Body Holder/Body");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		spriteName = tempSprite != null ? tempSprite.name : "Pug Atlas_Arm";


		tempButton = bodyParts.Find(p=>p.name.Equals(spriteName));
		if( tempButton){
			currentBodyPart = tempButton.GetComponent<PetPart>();
			if( tempTrans ){
				tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
				currentBodyColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;
				currentBodyPart.color = currentBodyColor;
			}
		}


		//FEET//
		tempTrans = pet.transform.FindChild("Base/Body Holder/FootR");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		spriteName = tempSprite != null ? tempSprite.name : "Pug Atlas_Foot";

		tempButton = footParts.Find(p=>p.name.Equals(spriteName));
		if( tempButton){
			currentFootPart = tempButton.GetComponent<PetPart>();
			if( tempTrans ){
				tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
				currentFootColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;
				currentFootPart.color = currentFootColor;
			}
		}

		////EARS////
		tempTrans = pet.transform.FindChild("Base/Head Holder/EarR");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		spriteName = tempSprite != null ? tempSprite.name : "Pug Atlas_Ear";

		tempButton = earParts.Find(p=>p.name.Equals(spriteName));
		if( tempButton){
			currentEarPart = tempButton.GetComponent<PetPart>();
			if( tempTrans ){
				tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
				currentEarColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;
				currentEarPart.color = currentEarColor;
			}
		}

		//EYES//
		tempTrans = pet.transform.FindChild("Base/Head Holder/Face/Eyes/EyeR");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		spriteName = tempSprite != null ? tempSprite.name : "Pug Atlas_Eye";

		tempButton = eyeParts.Find(p=>p.name.Equals(spriteName));
		if( tempButton){
			currentEyePart = tempButton.GetComponent<PetPart>();
			if( tempTrans ){
				tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
				currentEyeColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;
				currentEyePart.color = currentEyeColor;
			}
		}

		//HEAD//
		tempTrans = pet.transform.FindChild("Base/Head Holder/Head");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		// The head colour is set whether or not a head button matches.
		if( tempTrans ){
			tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
		}
		spriteName = tempSprite != null ? tempSprite.name : "Pug Atlas_Head";

		currentHeadColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;

		tempButton = headParts.Find(p=>p.name.Equals(spriteName));
		if( tempButton){
			currentHeadPart = tempButton.GetComponent<PetPart>();
			currentHeadPart.color = currentHeadColor;
		}


		//MOUTHS//
		tempTrans = pet.transform.FindChild("Base/Head Holder/Mouth");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		if( tempTrans ){
			tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
		}
		spriteName = tempSprite != null ? tempSprite.name : "Rusty Atlas_Mouth";

		// A missing mouth transform yields "_PetButton", which is mapped to the mouth fallback
		// name so a button can still be found.
		if(spriteName.Equals("_PetButton")) spriteName = "Rusty Atlas_Mouth";

		tempButton = mouthParts.Find(p=> p.name.Equals(spriteName));
		if( tempButton){
			currentMouthPart = tempButton.GetComponent<PetPart>();
			if( tempTrans ){
				currentMouthColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;
				currentMouthPart.color = currentMouthColor;
			}
		}

		//NOSES//
		tempTrans = pet.transform.FindChild("Base/Head Holder/Face/Nose");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		spriteName = tempSprite != null ? tempSprite.name : "Pug Atlas_Nose";
		// For example, without a Nose child the name goes from "_PetButton" to "Pug Atlas_Nose".
		if(spriteName.Equals("_PetButton")) spriteName = "Pug Atlas_Nose";
		
		tempButton = noseParts.Find(p=>p.name.Equals(spriteName));
		if( tempButton){
			currentNosePart = tempButton.GetComponent<PetPart>();

			if( tempTrans ){
				tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
				currentNoseColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;
				Debug.Log ("NOSE COLOR: " + currentNoseColor);
				currentNosePart.color = currentNoseColor;
			}
		}

		//TAIL//
		tempTrans = pet.transform.FindChild("Base/Body Holder/TailHolder/Tail");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		spriteName = tempSprite != null ? tempSprite.name : "Pug Atlas_Tail";
		if(spriteName.Equals("_PetButton")) spriteName = "Rusty Atlas_Tail";
		
		tempButton = tailParts.Find(p=>p.name.Equals(spriteName));
		if( tempButton){
			currentTailPart = tempButton.GetComponent<PetPart>();
			if( tempTrans ){
				tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
				currentTailColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;
				currentTailPart.color = currentTailColor;
			}
		}

		//SNOTS1//
		tempTrans = pet.transform.FindChild("Base/Head Holder/Face/WhiskersR");
		tempSprite = tempTrans != null ? tempTrans.GetComponent<SpriteRenderer>().sprite : defaultSprite;
		spriteName = tempSprite != null ? tempSprite.name : "Pug Atlas_Whiskers";

		// Whiskers whose sprite is named "Blank" are mapped to the same fallback as missing ones.
		if(spriteName.Equals("_PetButton") || spriteName.Equals("Blank")) spriteName = "Rusty Atlas_Whiskers";

		tempButton = whiskerParts.Find(p=>p.name.Equals(spriteName));
		if( tempButton){
			currentWhiskerPart = tempButton.GetComponent<PetPart>();
			
			if( tempTrans ){
				tempSpriteRenderer = tempTrans.GetComponent<SpriteRenderer>();
				currentWhiskerColor = tempSpriteRenderer != null ? tempSpriteRenderer.color : Color.white;
				currentWhiskerPart.color = currentWhiskerColor;
			}
		}

		// The sprite and its texture were created above for this lookup only, so both are
		// destroyed before returning.
		Destroy(defaultSprite.texture);
		Destroy(defaultSprite);
	}

	/// <summary>
	/// Copies the scroll widget's enabled flag onto every part button's collider and isEnabled.
	/// Buttons that are null or have no collider are skipped. Update runs this every frame while
	/// guiEnabled is set.
	/// </summary>
	public void ToggleColliders(){
		for( int i=0; i <armParts.Count; i++){
			if( armParts[i] != null && armParts[i].collider != null ){
				armParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				armParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
		for( int i=0; i <bodyParts.Count; i++){
			if( bodyParts[i] != null && bodyParts[i].collider != null ){
				bodyParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				bodyParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
		for( int i=0; i <earParts.Count; i++){
			if( earParts[i] != null && earParts[i].collider != null ){
				earParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				earParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
		for( int i=0; i <eyeParts.Count; i++){
			if( eyeParts[i] != null && eyeParts[i].collider != null ){
				eyeParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				eyeParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
		for( int i=0; i <footParts.Count; i++){
			if( footParts[i] != null && footParts[i].collider != null ){
				footParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				footParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
		for( int i=0; i <headParts.Count; i++){
			if( headParts[i] != null && headParts[i].collider != null ){
				headParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				headParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
		for( int i=0; i <mouthParts.Count; i++){
			if( mouthParts[i] != null && mouthParts[i].collider != null ){
				mouthParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				mouthParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
		for( int i=0; i <noseParts.Count; i++){
			if( noseParts[i] != null && noseParts[i].collider != null ){
				noseParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				noseParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
		for( int i=0; i <whiskerParts.Count; i++){
			if( whiskerParts[i] != null && whiskerParts[i].collider != null ){
				whiskerParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				whiskerParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
		for( int i=0; i <tailParts.Count; i++){
			if( tailParts[i] != null && tailParts[i].collider != null ){
				tailParts[i].collider.enabled = dragScrollEmptyWidget.enabled;
				tailParts[i].isEnabled = dragScrollEmptyWidget.enabled;
			}
		}
	}

	public void NewPet(){

		Debug.Log("NEWPET");
		// Finds the pet by its GameObject name "Pet", where Start and Update find it by tag.
		pet = GameObject.Find("Pet").GetComponent<Pet>();

		// Reset parts to blank
		pet.ResetPetParts();
		pet.HideClothes(true);
		// Leaving edit mode also clears the name field and reads the freshly reset parts into the
		// buttons.
		SetEditPetFalse();
		Activate();

		// Activate has just cleared init, so if the slider raises onChange, UpdatePitch sets pitch
		// to 0.5 * 1.1 + 0.65 = 1.2 without playing a sound.
		pitchSlider.value = 0.5f;
	}

	/// <summary>
	/// The trimmed name decides the outcome. In create mode, a name that CheckName flags stops
	/// here. An empty or whitespace-only name does nothing. Otherwise the pitch, sound profile and
	/// clips are copied onto the pet and the record is written or edited.
	/// </summary>
	public void CreatePet(){
		string enteredName = nameInput.value.Trim();

		// duplicate name
		if( !editPet && PetWriterReader.CheckName(enteredName) ){
			Debug.Log("WHAT ARE WE DOING IN HERE");
			return;

		} else if( !String.IsNullOrEmpty(enteredName) ){

			Debug.Log("CREATING PET");

			// This stores the mapped pitch (0.65..1.75), not the raw slider value. SetPitch turns
			// it back into a slider position when editing.
			pet.petPitch = pitch;

			pet.petNoiseProfile = comboPanel.CurrentSelection;

			pet.jumpAudioClip = SoundPool.FindJumpAudioClip(comboPanel.CurrentSelection);
      pet.diamondGrabAudioClip = SoundPool.FindDiamondGrabAudioClip(comboPanel.CurrentSelection);
			pet.victoryAudioClip = SoundPool.FindVictoryAudioClip(comboPanel.CurrentSelection);

			if( !editPet){
				Debug.Log("WRITING PET");
				// The entered name is copied onto the pet only for a new pet, so editing keeps the
				// stored name.
				pet.petName = enteredName;
				writeRead.WritePetXml( pet );
			} else {
				Debug.Log("Editing Pet");
				writeRead.EditPetXml( pet );
			}

			updatePet = true;
			if(panelManager != null){
				panelManager.CreationMenuCreateClicked();
			}
			pet.HideClothes(false);
		}
	}

	/// <summary>
	/// Picks a random button from each of the ten lists and sends it OnClick with click sounds
	/// muted, recording each button's PetPart as the current one. Random.Range with ints excludes
	/// the upper bound, so each index is 0..Count-1. Every list must hold at least one button, and
	/// each button must carry a UIPlaySound.
	/// </summary>
	public void Randomize(){
		Debug.Log ("Randomize");
		int categoryIndex = 0;
		int[] randomPartIndex = new int[10];
		string sendMessageString = "OnClick";

		// Remembers the panel that is visible now. Every panel is then switched on so that each
		// button can receive OnClick, and the end restores the remembered panel. If no panel was
		// active, active is null, categoryIndex stays 0, and the panels are all switched off again.
		GameObject active = partsCategoryPanels.Find(x => x.activeSelf);

		for(int i = 0; i < partsCategoryPanels.Count; i++){
			partsCategoryPanels[i].SetActive(true);
			if( active == partsCategoryPanels[i]){
				categoryIndex = i;
			}
		}

		// Used only to mute and unmute the click sounds. Its order matches the randomPartIndex
		// slots.
		List<UIButton>[] listArray = new List<UIButton>[] { 
			armParts, 
			bodyParts, 
			earParts, 
			eyeParts, 
			footParts, 
			headParts, 
			mouthParts, 
			noseParts, 
			tailParts, 
			whiskerParts
		};

		foreach(List<UIButton> list in listArray){
			foreach(UIButton button in list){
				// Muting stops the simulated clicks from each playing a click sound.
				button.GetComponent<UIPlaySound>().enabled = false;
			}
		}

		//arms
		randomPartIndex[0] = UnityEngine.Random.Range(0,armParts.Count);
		armParts[randomPartIndex[0]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentArmPart = armParts[randomPartIndex[0]].GetComponent<PetPart>();

		//bodies
		randomPartIndex[1] = UnityEngine.Random.Range(0,bodyParts.Count);
		bodyParts[randomPartIndex[1]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentBodyPart = bodyParts[randomPartIndex[1]].GetComponent<PetPart>();

		//ears
		randomPartIndex[2] = UnityEngine.Random.Range(0,earParts.Count);
		earParts[randomPartIndex[2]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentEarPart = earParts[randomPartIndex[2]].GetComponent<PetPart>();

		//eyes
		randomPartIndex[3] = UnityEngine.Random.Range(0,eyeParts.Count);
		eyeParts[randomPartIndex[3]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentEyePart = eyeParts[randomPartIndex[3]].GetComponent<PetPart>();

		//feet
		randomPartIndex[4] = UnityEngine.Random.Range(0,footParts.Count);
		footParts[randomPartIndex[4]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentFootPart = footParts[randomPartIndex[4]].GetComponent<PetPart>();

		//heads
		randomPartIndex[5] = UnityEngine.Random.Range(0,headParts.Count);
		headParts[randomPartIndex[5]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentHeadPart = headParts[randomPartIndex[5]].GetComponent<PetPart>();

		//mouths
		randomPartIndex[6] = UnityEngine.Random.Range(0,mouthParts.Count);
		mouthParts[randomPartIndex[6]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentMouthPart = mouthParts[randomPartIndex[6]].GetComponent<PetPart>();

		//noses
		randomPartIndex[7] = UnityEngine.Random.Range(0,noseParts.Count);
		noseParts[randomPartIndex[7]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentNosePart = noseParts[randomPartIndex[7]].GetComponent<PetPart>();

		//tails
		randomPartIndex[8] = UnityEngine.Random.Range(0,tailParts.Count);
		tailParts[randomPartIndex[8]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentTailPart = tailParts[randomPartIndex[8]].GetComponent<PetPart>();

		//whiskers
		randomPartIndex[9] = UnityEngine.Random.Range(0,whiskerParts.Count);
		whiskerParts[randomPartIndex[9]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		currentWhiskerPart = whiskerParts[randomPartIndex[9]].GetComponent<PetPart>();

		// The button in the category shown before the call gets a second OnClick after all the
		// others, so it is the last click received. For example, with the eye panel active (index
		// 3), the random eye button is clicked twice.
		if(categoryIndex == 0){
			armParts[randomPartIndex[0]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		}	else if(categoryIndex == 1){
			bodyParts[randomPartIndex[1]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		} else if(categoryIndex == 2){
			earParts[randomPartIndex[2]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		}	else if(categoryIndex == 3){
			eyeParts[randomPartIndex[3]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		}	else if(categoryIndex == 4){
			footParts[randomPartIndex[4]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		}	else if(categoryIndex == 5){
			headParts[randomPartIndex[5]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		}	else if(categoryIndex == 6){
			mouthParts[randomPartIndex[6]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		}	else if(categoryIndex == 7){
			noseParts[randomPartIndex[7]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		}	else if(categoryIndex == 8){
			tailParts[randomPartIndex[8]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		} else if(categoryIndex == 9){
			whiskerParts[randomPartIndex[9]].SendMessage(sendMessageString, SendMessageOptions.DontRequireReceiver);
		}

		foreach(List<UIButton> list in listArray){
			foreach(UIButton button in list){
				button.GetComponent<UIPlaySound>().enabled = true;
			}
		}

		// With no panel shown before the call, all panels go back off. SetActive(null) then
		// returns at once.
		if( active == null ){
			DeactivatePartsPanels();
		}
		SetActive(active);
	}

	/// <summary>
	/// Makes the part the slider target and loads the slider values remembered for its bone key.
	/// </summary>
	public void SetCurrentPart( PetPart _part ){
		currentPetPart = _part;
		SetSliderValues();
	}

	/// <summary>
	/// Local y -2678 is the dividing line. Above it, group 0 is played, and below it, group 1.
	/// Play(false) runs the chosen group in reverse, and a panel exactly at -2678 plays nothing.
	/// </summary>
	public void ResetToolColorPanelTweens(){
		// Tween to end
		if(toolPanel.transform.localPosition.y > -2678){ 
			toolTween.tweenGroup = 0;
			toolTween.Play(false);
		} else if(toolPanel.transform.localPosition.y < -2678){ // Tween to Start
			toolTween.tweenGroup = 1;
			toolTween.Play(false);
		}
		
		if(colorPanel.transform.localPosition.y > -2678){ // Tween to End
			colorTween.tweenGroup = 0;
			colorTween.Play(false);
		} else if(colorPanel.transform.localPosition.y < -2678){ // Tween to Start
			colorTween.tweenGroup = 1;
			colorTween.Play(false);
		}
	}

	public void DeactivatePartsPanels(){
		for(int i = 0; i < partsCategoryPanels.Count; i++){
			partsCategoryPanels[i].SetActive(false);
		}
	}

	/// <summary>
	/// Shows only the given panel. A null argument leaves every panel as it is. If the panel has a
	/// UIScrollView, the empty-area drag widget is pointed at it.
	/// </summary>
	public void SetActive( GameObject _panel ){
		if( _panel == null){
			return;
		}

		foreach( GameObject g in partsCategoryPanels ){
			g.SetActive(false);
		}

		_panel.SetActive( true );

		UIScrollView tempScroll = _panel.GetComponent<UIScrollView>();

		if( tempScroll ){
			dragScrollEmptyWidget.scrollView = tempScroll;
		}

	}

	/// <summary>
	/// Syncs the name field and sound dropdown with edit mode, hides the no-name popup and shows
	/// the category panel.
	/// </summary>
	public void Activate(){

		//checks to make sure gui keeps empty name when no name is given
		CheckNameInput();
		CheckSoundDropDown();

		if( noNamePopup != null ){
			noNamePopup.SetActive(false);
		}

		// Activates a category panel for the user
		if( categoryPanel != null){
			categoryPanel.gameObject.SetActive( true );
		}

		// Clears init, so pitch changes stay silent until Init is called.
		init = false;
	}

	/// <summary>
	/// Loads the sliders with the values stored for the current part's bone key. A key seen for the
	/// first time starts with both position sliders at 0.5, while scale and rotation take whatever
	/// the sliders show at that moment.
	/// </summary>
	public void SetSliderValues(){

		if( currentPetPart == null){
			return;
		}


		// The part must have at least one bone name. TrimEnd removes every trailing L or R, so
		// "EarR" and "EarL" both give "Ear".
		string boneKey = currentPetPart.boneNames[0].TrimEnd(new char[]{'L','R'});

		// A name made only of L and R characters trims to empty, and the sliders are then left
		// alone.
		if( String.IsNullOrEmpty(boneKey) ){
			return;
		}

		// Setup dictionaries if needed
		if( !horSliderVals.ContainsKey(boneKey)){
			horSliderVals.Add(boneKey, 0.5f);
		}
		
		if( !vertSliderVals.ContainsKey(boneKey)){
			vertSliderVals.Add(boneKey, 0.5f);
		}

		if( !scaleSliderVals.ContainsKey(boneKey)){
			scaleSliderVals.Add(boneKey, scaleSlider.value);
		}

		if( !rotSliderVals.ContainsKey(boneKey)){
			rotSliderVals.Add(boneKey, rotSlider.value);
		}


		// This flag makes the next slider callback skip applying its value and clear the flag
		// instead. Setting each slider value below raises onChange when it changes, and without
		// the flag those echoes would be written back onto the part. It is set before each value
		// and cleared after the last, so the player's next move goes through.
		updatingSliders = true;
		horSlider.value = horSliderVals[boneKey];
		updatingSliders = true;
		vertSlider.value = vertSliderVals[boneKey];
		updatingSliders = true;
		scaleSlider.value = scaleSliderVals[boneKey];
		updatingSliders = true;
		rotSlider.value = rotSliderVals[boneKey];
		horSlider.ForceUpdate ();
		vertSlider.ForceUpdate ();
		scaleSlider.ForceUpdate ();
		rotSlider.ForceUpdate ();
		// This explicit clear is needed because a slider set to the value it already has raises no
		// callback to clear the flag, which would leave it set and swallow the player's next move.
		updatingSliders = false;
	}

	/// <summary>
	/// Shared by all three transform handlers. Whichever one fires next consumes it.
	/// </summary>
	bool updatingSliders = false;

	/// <summary>
	/// Ignores val and reads both position sliders, counting a disabled slider as 0. For example,
	/// horizontal 0.7 with vertical disabled stores and applies (0.7, 0). When the flag is set, the
	/// call only clears it.
	/// </summary>
	public void PosUpdate(float val){
		if( currentPetPart != null && !updatingSliders ){
			float tempHor = horSlider.enabled ? horSlider.value : 0;
			float tempVert = vertSlider.enabled ? vertSlider.value : 0;

			horSliderVals[currentPetPart.boneNames[0].TrimEnd(new char[] { 'L', 'R' })] = tempHor;
			vertSliderVals[currentPetPart.boneNames[0].TrimEnd(new char[] { 'L', 'R' })] = tempVert;

			currentPetPart.PartTranslation(new Vector2(tempHor, tempVert));
		} else {

			updatingSliders = false;
		}
	}

	/// <summary>
	/// Same pattern as PosUpdate for scale. The value is remembered under the bone key before it is
	/// applied to the part.
	/// </summary>
	public void ScaleUpdate(float val ){
		if( currentPetPart != null && !updatingSliders ){
			scaleSliderVals[currentPetPart.boneNames[0].TrimEnd(new char[] { 'L', 'R' })] = scaleSlider.value;
			currentPetPart.SetPartScale( scaleSlider.value );
		} else {
			updatingSliders = false;
		}
	}

	/// <summary>
	/// Same pattern as PosUpdate for rotation.
	/// </summary>
	public void RotUpdate(float val){
		if( currentPetPart != null && !updatingSliders ){
			rotSliderVals[currentPetPart.boneNames[0].TrimEnd(new char[] { 'L', 'R' })] = rotSlider.value;
			currentPetPart.SetPartRotation( rotSlider.value );
		} else {
			updatingSliders = false;
		}
	}

	/// <summary>
	/// Gates the preview sound on pitch changes. Init sets it and Activate clears it.
	/// </summary>
	bool init = false;

	public void Init(){
		init = true;
	}

	/// <summary>
	/// Maps val onto minPitch..1.75. For example, 0 gives 0.65, 0.5 gives 1.2 and 1 gives 1.75.
	/// </summary>
	public void PitchUpdate(float val){
		pitch = val * (1.75f - minPitch) + minPitch;
		if( init ) PlaySound();
	}

	/// <summary>
	/// Same mapping as PitchUpdate, but it reads the slider directly. This is the handler that
	/// Start subscribes.
	/// </summary>
	public void UpdatePitch(){
		pitch = pitchSlider.value * (1.75f - minPitch) + minPitch;
		if( init ) PlaySound();
	}

	public void SetPitch(float pitch){
		// The inverse of UpdatePitch: a pitch of 1.2 gives the slider midpoint 0.5.
		pitchSlider.value = (pitch - minPitch) / (1.75f - minPitch);
	}

	/// <summary>
	/// Acts only when SoundPool holds a clip named val + "Jump". It then sets the pet's profile and
	/// its diamond-grab and victory clips. The jump clip reaches the pet only through the chained
	/// assignment, which runs only when this object has an AudioSource. It plays a preview if asked
	/// and nothing is already playing.
	/// </summary>
	public void PopupUpdate(string val, bool playSound){
		if(SoundPool.HasAudioClip(val+"Jump")){
			pet.petNoiseProfile = val;
			if(audio != null) audio.clip = pet.jumpAudioClip = SoundPool.FindJumpAudioClip(val);
			pet.diamondGrabAudioClip = SoundPool.FindDiamondGrabAudioClip(val);
			pet.victoryAudioClip = SoundPool.FindVictoryAudioClip(val);
			if(audio != null && !audio.isPlaying && playSound) audio.Play();
		}
	}

	/// <summary>
	/// Plays the current AudioClip with the current pitch.
	/// </summary>
	public void PlaySound(){
		audio.pitch = pitch;
		// Stopping first restarts the clip, so each pitch change replays it from the start at the
		// new pitch.
		if(audio.isPlaying) audio.Stop();
		audio.Play();
	}

	/// <summary>
	/// First shows all four sliders under toolGrid and enables the tool button. Each state then
	/// hides the sliders it does not use and parks them under tempHolder. Arm, Foot and Head keep
	/// scale only. InnerBody, Mouth and Nose keep vertical and scale. Tail keeps horizontal and
	/// scale. Body hides all four and disables the tool button. Every other state shows all four.
	/// </summary>
	public void SetSliderState( SliderStates _sliderState ){

		horSlider.gameObject.SetActive(true);
		vertSlider.gameObject.SetActive(true);
		scaleSlider.gameObject.SetActive(true);
		rotSlider.gameObject.SetActive(true);

		horSlider.transform.parent = toolGrid.transform;
		vertSlider.transform.parent = toolGrid.transform;
		scaleSlider.transform.parent = toolGrid.transform;
		rotSlider.transform.parent = toolGrid.transform;

		toolButton.isEnabled = true;

		switch( _sliderState ){
		case SliderStates.Arm:

			horSlider.gameObject.SetActive(false);
			vertSlider.gameObject.SetActive(false);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(false);

			horSlider.transform.parent = tempHolder;
			vertSlider.transform.parent = tempHolder;
			scaleSlider.transform.parent = toolGrid.transform;
			rotSlider.transform.parent = tempHolder;
			break;

		case SliderStates.Body:
			toolButton.isEnabled = false;
			// For Body, the panels are sent back only when the tool panel's first child is above
			// -2678.
			if(toolPanel.transform.GetChild(0).localPosition.y > -2678){
				ResetToolColorPanelTweens();
			}
			horSlider.gameObject.SetActive(false);
			vertSlider.gameObject.SetActive(false);
			scaleSlider.gameObject.SetActive(false);
			rotSlider.gameObject.SetActive(false);

			horSlider.transform.parent = tempHolder;
			vertSlider.transform.parent = tempHolder;
			scaleSlider.transform.parent = tempHolder;
			rotSlider.transform.parent = tempHolder;

			break;

		case SliderStates.Ear:

			horSlider.gameObject.SetActive(true);
			vertSlider.gameObject.SetActive(true);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(true);
			break;

		case SliderStates.Eye:

			horSlider.gameObject.SetActive(true);
			vertSlider.gameObject.SetActive(true);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(true);
			break;

		case SliderStates.Foot:

			horSlider.gameObject.SetActive(false);
			vertSlider.gameObject.SetActive(false);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(false);

			horSlider.transform.parent = tempHolder;
			vertSlider.transform.parent = tempHolder;
			scaleSlider.transform.parent = toolGrid.transform;
			rotSlider.transform.parent = tempHolder;
			break;

		case SliderStates.Head:

			horSlider.gameObject.SetActive(false);
			vertSlider.gameObject.SetActive(false);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(false);

			horSlider.transform.parent = tempHolder;
			vertSlider.transform.parent = tempHolder;
			scaleSlider.transform.parent = toolGrid.transform;
			rotSlider.transform.parent = tempHolder;
			break;
		
		case SliderStates.InnerBody:

			horSlider.gameObject.SetActive(false);
			vertSlider.gameObject.SetActive(true);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(false);

			horSlider.transform.parent = tempHolder;
			vertSlider.transform.parent = toolGrid.transform;
			scaleSlider.transform.parent = toolGrid.transform;
			rotSlider.transform.parent = tempHolder;
			break;

		case SliderStates.InnerFace:

			horSlider.gameObject.SetActive(true);
			vertSlider.gameObject.SetActive(true);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(true);
			break;

		case SliderStates.Mouth:
			horSlider.gameObject.SetActive(false);
			vertSlider.gameObject.SetActive(true);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(false);

			horSlider.transform.parent = tempHolder;
			vertSlider.transform.parent = toolGrid.transform;
			scaleSlider.transform.parent = toolGrid.transform;
			rotSlider.transform.parent = tempHolder;
			break;

		case SliderStates.Nose:
			horSlider.gameObject.SetActive(false);
			vertSlider.gameObject.SetActive(true);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(false);

			horSlider.transform.parent = tempHolder;
			vertSlider.transform.parent = toolGrid.transform;
			scaleSlider.transform.parent = toolGrid.transform;
			rotSlider.transform.parent = tempHolder;
			break;

		case SliderStates.Tail:

			horSlider.gameObject.SetActive(true);
			vertSlider.gameObject.SetActive(false);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(false);

			horSlider.transform.parent = toolGrid.transform;
			vertSlider.transform.parent = tempHolder;
			scaleSlider.transform.parent = toolGrid.transform;
			rotSlider.transform.parent = tempHolder;
			break;

		case SliderStates.Whiskers:

			horSlider.gameObject.SetActive(true);
			vertSlider.gameObject.SetActive(true);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(true);
			break;

		default:

			horSlider.gameObject.SetActive(true);
			vertSlider.gameObject.SetActive(true);
			scaleSlider.gameObject.SetActive(true);
			rotSlider.gameObject.SetActive(true);
			break;

		}

		// The grid relays out its children, now only the shown sliders, on its next update.
		toolGrid.repositionNow = true;

		// Runs after the layout change so the shown sliders display the current part's remembered
		// values.
		SetSliderValues();
	}

	/// <summary>
	/// Turns the slider component on or off, tints its first child sprite white or grey, and
	/// toggles every BoxCollider beneath it. PosUpdate reads a disabled position slider as 0. Any
	/// exception is caught and only logged.
	/// </summary>
	public void SetEnableSlider(UISlider _slider, bool _enabled){

		try{
			if( _slider != null){
				_slider.enabled = _enabled;
				UISprite tempChildSprite = _slider.GetComponentInChildren<UISprite>();
				
				if( tempChildSprite != null){
					if( _enabled ){
						tempChildSprite.color = Color.white;
					} else {
						tempChildSprite.color = Color.grey;
					}
				}

				BoxCollider[] tempChildColliders = _slider.gameObject.GetComponentsInChildren<BoxCollider>();

				foreach( BoxCollider c in tempChildColliders){
					c.enabled = _enabled;
				}
			}

		}catch{
			Debug.Log("Null Exception");
		}

	}

	public void ToggleGravity(){
		// Flips the static flag shared by all EarGravity users.
		EarGravity.updateEar = !EarGravity.updateEar;
	}

	/// <summary>
	/// Makes sure name input is set to the correct state/value
	/// </summary>
	public void CheckNameInput(){
		// Does nothing without both a name field and a pet. In edit mode the field shows the pet's
		// name and is locked. In create mode it is unlocked, but its text is left unchanged.
		if( nameInput != null && pet != null ){

			UISprite tempSprite = nameInput.GetComponentInChildren<UISprite>();

			if( editPet ){
				if( tempSprite != null ){
					tempSprite.color = Color.grey;
				}
				nameInput.text = pet.petName;
				nameInput.enabled = false;
			} else {
				if( tempSprite != null ){
					tempSprite.color = Color.white;
				}
				nameInput.enabled = true;
			}
		}

	}

	/// <summary>
	/// Makes sure popupList [sound dropdown] is set to the correct state/selection
	/// </summary>
	public void CheckSoundDropDown(){

		// In edit mode it restores the pet's profile if the dropdown lists it, otherwise it uses
		// the first item, and then restores the pitch. An empty comboItems list makes the index
		// throw, which is caught and logged as an error.
		try {
			if( editPet){
				if(comboPanel.comboItems.Contains(pet.petNoiseProfile)){
          comboPanel.Setup(pet.petNoiseProfile);
				} else {
          comboPanel.Setup(comboPanel.comboItems[0]);
				}

				SetPitch( pet.petPitch );
			} else {
        comboPanel.Setup(comboPanel.comboItems[0]);
				// SetPitch takes a pitch, not a slider value, so 0.5 gives (0.5 - 0.65) / 1.1 ≈
				// -0.14 as the slider value.
				SetPitch( 0.5f );
			}
		} catch {
			Debug.LogError("Check Sound Input Error");
		}
	}
	
	/// <summary>
	/// Simulates a click on the first category, then selects the arm part and its slider layout.
	/// </summary>
	public void SetFirstCategoryPressed(){
		firstCategoryButton.SendMessage("OnClick");
		SetCurrentPartArm();
	}

	/// <summary>
	/// Without a pet only the flag changes. With one, it locks the name field, reads the pet's
	/// parts and refreshes the UI.
	/// </summary>
	public void SetEditPetTrue(){
		editPet = true;

		if( pet != null ){
			nameInput.value = pet.petName;
			nameInputSprite.color = Color.gray;
			nameInput.enabled = false;
			GetPetParts();
			Activate();
		}
	}

	/// <summary>
	/// Clears and unlocks the name field, and re-reads the pet's parts when there is a pet.
	/// </summary>
	public void SetEditPetFalse(){
		editPet = false;
		nameInput.value = String.Empty;
		nameInputSprite.color = Color.white;
		nameInput.enabled = true;

		if( pet != null ){
			GetPetParts();
		}
	}

	/// <summary>
	/// Applies the colour to the current part and redraws it, then stores it in the region slot
	/// chosen by the first matching substring of its first bone name. The test order matters:
	/// "EarR" lands in the ear slot, and "InnerBody" in the body slot. A name matching none of them
	/// keeps the colour only on the part.
	/// </summary>
	public void SetPetPartColor( Color _color ){

		if( currentPetPart == null ){
			return;
		}

		currentPetPart.color = _color;
		currentPetPart.UpdatePart( true );

		string boneName = currentPetPart.boneNames[0];

		if( boneName.Contains("Arm")){
			currentArmColor = _color;
		} else if( boneName.Contains("Body") ){
			currentBodyColor = _color;
		} else if( boneName.Contains("Ear") ){
			currentEarColor = _color;
		} else if( boneName.Contains("Eye") ){
			currentEyeColor = _color;
		} else if( boneName.Contains("Foot") ){
			currentFootColor = _color;
		} else if( boneName.Contains("Head") ){
			currentHeadColor = _color;
		} else if( boneName.Contains("Mouth") ){
			currentMouthColor = _color;
		} else if( boneName.Contains("Nose") ){
			currentNoseColor = _color;
		} else if( boneName.Contains("Tail") ){
			currentTailColor = _color;
		} else if( boneName.Contains("Whisker") ){
			currentWhiskerColor = _color;
		}
	}

	/// <summary>
	/// Uses the same substring order as SetPetPartColor, so a colour stored for a bone name is read
	/// back for that name. White is returned when nothing matches.
	/// </summary>
	public static Color GetColor(string _boneName){
		if( _boneName.Contains( "Arm" ) )
			return currentArmColor;
		else if( _boneName.Contains( "Body" ) )
			return currentBodyColor;
		else if( _boneName.Contains( "Ear" ) )
			return currentEarColor;
		else if( _boneName.Contains( "Eye" ) )
			return currentEyeColor;
		else if( _boneName.Contains( "Foot" ) )
			return currentFootColor;
		else if( _boneName.Contains( "Head" ) )
			return currentHeadColor;
		else if( _boneName.Contains( "Mouth" ) )
			return currentMouthColor;
		else if( _boneName.Contains( "Nose" ) )
			return currentNoseColor;
		else if( _boneName.Contains( "Tail" ) )
			return currentTailColor;
		else if( _boneName.Contains( "Whisker" ) )
			return currentWhiskerColor;

		else{
			return Color.white;
		}
	}

	public void SetColorPanelForward(){
		// The panel with the higher depth draws on top.
		colorPanel.depth = 11;
		toolPanel.depth = 10;
	}

	/// <summary>
	/// Mirror of SetColorPanelForward, with the tool panel drawn on top.
	/// </summary>
	public void SetToolPanelForward(){
		colorPanel.depth = 10;
		toolPanel.depth = 11;
	}

	/// <summary>
	/// Takes the first pet part whose bone name contains boneName but not "Inner". It builds the
	/// expected button text atlasName + "_" + boneName, adding imageID when that is 0 or more. For
	/// example, atlas "Pug Atlas", "Ear" and ID 3 give "Pug Atlas_Ear3". Matching uses Contains, so
	/// the first button in list order whose name contains that text is chosen. Null is returned
	/// when none does.
	/// </summary>
	PetPart GetCurrent(string boneName, List<UIButton> buttons){
		PetPartData tempBoneData = pet.petParts.Find(delegate (PetPartData x) {
			return x.boneName.Contains(boneName) && !x.boneName.Contains("Inner");
		});

		UIButton tempButton = null;
		if(tempBoneData.imageID >= 0){
			tempButton = buttons.Find(delegate (UIButton x)
				{
				return x.gameObject.name.Contains(tempBoneData.atlasName + "_" + boneName + tempBoneData.imageID);
				}
			);
		}else{
			tempButton = buttons.Find(delegate (UIButton x)
				{
				return x.gameObject.name.Contains(tempBoneData.atlasName + "_" + boneName);
				}
			);
		}

		PetPart buttonPart = null;
		if(tempButton != null){
			buttonPart = tempButton.GetComponent<PetPart>();
		}

		return buttonPart;
	}

	/// <summary>
	/// Makes the arm part the slider and colour target and gives it the stored arm colour. When no
	/// button is found, the previous target stays. The slider layout is still switched, and that
	/// loads the target's remembered values.
	/// </summary>
	public void SetCurrentPartArm(){
		currentArmPart = GetCurrent("Arm", armParts);

		if(currentArmPart){
			currentPetPart = currentArmPart;
			currentPetPart.color = currentArmColor;
		}

		SetSliderState( SliderStates.Arm );
	}

	/// <summary>
	/// Same steps for the body. Its slider state hides every slider and disables the tool button.
	/// </summary>
	public void SetCurrentPartBody(){
		currentBodyPart = GetCurrent("Body", bodyParts);

		if(currentBodyPart){
			currentPetPart = currentBodyPart;
			currentPetPart.color = currentBodyColor;
		}

		SetSliderState( SliderStates.Body );
	}

	/// <summary>
	/// Uses "Foot" as the bone text, so bone names must contain "Foot", not "Feet".
	/// </summary>
	public void SetCurrentPartFeet(){
		currentFootPart = GetCurrent("Foot", footParts);

		if(currentFootPart){
			currentPetPart = currentFootPart;
			currentPetPart.color = currentFootColor;
		}

		SetSliderState( SliderStates.Foot );
	}

	public void SetCurrentPartEar(){
		currentEarPart = GetCurrent("Ear", earParts);

		if(currentEarPart){
			currentPetPart = currentEarPart;
			currentPetPart.color = currentEarColor;
		}

		SetSliderState( SliderStates.Ear );
	}

	public void SetCurrentPartEye(){
		currentEyePart = GetCurrent("Eye", eyeParts);

		if(currentEyePart){
			currentPetPart = currentEyePart;
			currentPetPart.color = currentEyeColor;
		}

		SetSliderState( SliderStates.Eye );
	}
	
	public void SetCurrentPartHead(){
		currentHeadPart = GetCurrent("Head", headParts);

		if(currentHeadPart){
			currentPetPart = currentHeadPart;
			currentPetPart.color = currentHeadColor;
		}

		SetSliderState( SliderStates.Head );
	}
	
	public void SetCurrentPartMouth(){
		currentMouthPart = GetCurrent("Mouth", mouthParts);

		if(currentMouthPart){
			currentPetPart = currentMouthPart;
			currentPetPart.color = currentMouthColor;
		}

		SetSliderState( SliderStates.Mouth );
	}
	
	public void SetCurrentPartNose(){
		currentNosePart = GetCurrent("Nose", noseParts);

		if(currentNosePart){
			currentPetPart = currentNosePart;
			currentPetPart.color = currentNoseColor;
		}

		SetSliderState( SliderStates.Nose );
	}
	
	public void SetCurrentPartTail(){
		currentTailPart = GetCurrent("Tail", tailParts);

		if(currentTailPart){
			currentPetPart = currentTailPart;
			currentPetPart.color = currentTailColor;
		}

		SetSliderState( SliderStates.Tail );
	}
	
	/// <summary>
	/// "Whisker" also matches bone names such as "WhiskersR" through Contains. The Whiskers state
	/// shows all four sliders.
	/// </summary>
	public void SetCurrentPartWhisker(){
		currentWhiskerPart = GetCurrent("Whisker", whiskerParts);

		if(currentWhiskerPart){
			currentPetPart = currentWhiskerPart;
			currentPetPart.color = currentWhiskerColor;
		}

		SetSliderState( SliderStates.Whiskers );
	}
}
