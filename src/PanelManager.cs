/*
 * Drives the main menu scene. On load it prunes duplicate pets and picks the opening panel from
 * MenuManager.firstMenu. Each frame it pins the pet in a still pose at a fixed spot, with the
 * gameplay camera and stamina gauge hidden. Button handlers move between panels by playing named
 * camera animations forward, and each Return or Back handler plays the matching clip in reverse.
 * The GameType path jumps the menu camera and then, at the end of the frame, centres level select
 * on MenuManager.currentWorld.
 */
using UnityEngine;
using System.Collections;

public class PanelManager : MonoBehaviour {

	public Pet pet;
	public GameObject menuCamera;
	public GameObject petCamera;
	public PetWriterReader writerReader;
	public CharChooserGUI chooserGui;
	public CharCreationGUI createGui;
	public LevelSelectManager levelManager;

	bool isWaiting = false;
	void Awake () {
		SetSinglePet();
		pet = GameObject.Find("Pet").GetComponent<Pet>();
		// Start needs nothing extra here; any other value, such as Email, falls back to Start.
		switch(MenuManager.firstMenu){
		case MenuManager.FirstMenu.Start:
			break;
		case MenuManager.FirstMenu.GameType:
			StartCoroutine(WaitAndCenter());
			menuCamera.transform.position = new Vector3(0, -40, menuCamera.transform.position.z);
			break;
		default:
			MenuManager.firstMenu = MenuManager.FirstMenu.Start;
			break;
		}
	}
	void Start () {
		pet.currentState = Pet.CurrentState.Still;
		pet.transform.position = new Vector3(-15, 0.2f, 0);
		pet.transform.localScale = Vector3.one;
	}
	
	// Update is called once per frame
	void Update () {
		if(pet){
			// Reapplied every frame, overriding any other change to the pet's pose, state,
			// animation or gauge in this scene.
			pet.transform.position = new Vector3(-15, .2f, 0);
			pet.transform.rotation = Quaternion.identity;
			pet.transform.localScale = Vector3.one;
			if(CameraFollow.Singleton){CameraFollow.Singleton.gameObject.SetActive(false);}
			pet.currentState = Pet.CurrentState.Still;
			pet.animationBase.SetActive(true);
			pet.staminaGauge.SetVisible(false);
			pet.staminaGauge.gameObject.SetActive(false);
			pet.petAnimator.Play("Still");
		}else{
			pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
		}
	}

	IEnumerator WaitAndCenter(){
		// isWaiting drops a second call made while one is still pending.
		if(isWaiting){
			yield break;
		}
		isWaiting = true;
		yield return new WaitForEndOfFrame();
		levelManager.GoToCurrentWorldItem(MenuManager.currentWorld);
		isWaiting = false;
	}

	public void TitleMenuClicked(){
		PlayAnimation("menu_camera_1", menuCamera);
		PlayAnimation("pet_cam_1", petCamera);
	}
	public void TitleMenuReturn(){
		PlayBackwards("menu_camera_1", menuCamera);
		PlayBackwards("pet_cam_1", petCamera);
	}
	
	public void CharacterMenuPlayClicked(){
		PlayAnimation("menu_camera_2", menuCamera);
		PlayAnimation("pet_cam_2", petCamera);
	}
	public void CharacterMenuReturn(){
		PlayBackwards("menu_camera_2", menuCamera);
		PlayBackwards("pet_cam_2", petCamera);
	}
	
	public void WorldMenuClicked(){
		PlayAnimation("menu_camera_3", menuCamera);
	}
	public void WorldMenuBackClicked(){
		PlayBackwards("menu_camera_3", menuCamera);
	}
	
	public void CharacterMenuNewPetClicked(){
		if(createGui){createGui.guiEnabled=true;}
		PlayAnimation("menu_camera_4", menuCamera);
	}
	public void CharacterMenuEditPetClicked(){
		if(pet != null){
			pet.HideClothes(true);
		}
		// Editing reuses the new-pet panel, with the pet's clothes hidden first.
		CharacterMenuNewPetClicked();
	}
	public void CreationMenuBackClicked(){
		if(createGui){createGui.guiEnabled=false;}
		PlayBackwards("menu_camera_4", menuCamera);
	}
	
	public void CreationMenuNextClicked(){
		PlayAnimation("menu_camera_5", menuCamera);
	}
	public void CreationNameBackClicked(){
		PlayBackwards("menu_camera_5", menuCamera);
	}
	
	public void CreationMenuCreateClicked(){
		PlayAnimation("menu_camera_6", menuCamera);
	}
	
	public void CharacterMenuClothesClicked(){
		PlayAnimation("menu_camera_7", menuCamera);
	}
	public void ClothingMenuSaveClicked(){
		PlayBackwards("menu_camera_7", menuCamera);
	}
	public void ClothingMenuBackClicked(){
		PlayBackwards("menu_camera_7", menuCamera);
	}
	
	void PlayAnimation(string _animationName, GameObject _camera){
		Debug.Log(_animationName);
		_camera.animation[_animationName].speed = 1;
		_camera.animation[_animationName].time = 0;
		_camera.animation.Play(_animationName);
	}

	void PlayBackwards(string _animationName, GameObject _camera){
		// A negative speed starting at the clip's length plays it back to its first frame, undoing
		// the matching PlayAnimation.
		_camera.animation[_animationName].speed = -1;
		_camera.animation[_animationName].time = _camera.animation[_animationName].length;
		_camera.animation.Play(_animationName);	
	}

	/// <summary>
	/// Hides every CameraFollow. When more than one Pet exists, it strips each of power-ups, gauge
	/// and animation, and destroys the first one named Rusty whose user is Premade or whose index
	/// is -1.
	/// </summary>
	public void SetSinglePet(){
		bool hasFoundPet = true;

		GameObject[] pets = GameObject.FindGameObjectsWithTag("Pet");
		CameraFollow[] cameraBackups = FindObjectsOfType<CameraFollow>();
		if(cameraBackups.Length > 0){
			for(int i = 0; i < cameraBackups.Length; i++){
				cameraBackups[i].gameObject.SetActive(false);
			}
		}
		// With one pet or none, nothing below runs, so a lone pet keeps its power-ups and
		// animator.
		if(pets.Length > 1){
			for(int i = 0; i < pets.Length; i++){
				Pet currentPet = pets[i].GetComponent<Pet>();
				if(currentPet.staminaGauge){
					currentPet.staminaGauge.HideGauge();
				}
				for(int j = 0; j < currentPet.powerUps.Count; j++){
					Destroy(currentPet.powerUps[j].gameObject);
				}
				currentPet.powerUps.Clear();
				if(currentPet.staminaGauge){ currentPet.staminaGauge.HideGauge(); }
				if(CameraFollow.Singleton){CameraFollow.Singleton.gameObject.SetActive(false);}
				currentPet.petAnimator.Play("Still");
				currentPet.petAnimator.enabled = false;
				// hasFoundPet limits this to one destroyed pet per call; e.g. two premade Rusty
				// pets leave the second one in place.
				if(hasFoundPet && currentPet != null && currentPet.petName == "Rusty"){
					if(currentPet.petUser == "Premade" || currentPet.petIndex == -1){
						Destroy(pets[i]);
						hasFoundPet = false;
						continue;
					}
				}
				// The label ends up showing the last pet in loop order that was not destroyed.
				if(chooserGui){
					chooserGui.label.text = currentPet.petName;
				}
			}
		}
	}
}
