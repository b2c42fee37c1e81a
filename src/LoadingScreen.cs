using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the level named in the static fields additively while isLoading is true, then restores the
/// pet and destroys itself.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	
	public static string		loadLevel;
	
	public static string 		levelTheme;
	
	public static bool 			isLoading;
	
	public Texture loadingTexture;

	public UISprite sprite;	
	
	private bool 				loadingLevel = false;
	
	private Pet					pet;
	
	// Use this for initialization
	void Awake () {
	
		// Set in Awake so other scripts see loading as started before any Start runs.
		isLoading = true;
	}
	
	void Start () {

		LoadPet();		
		
		LoadNewLevel();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Runs every frame once loading finishes, so several WaitAndDestroy coroutines can start
		// before the object is gone.
		if(loadingLevel && !Application.isLoadingLevel)
		{
			StartCoroutine(WaitAndDestroy());
		}
	}
	
	private IEnumerator WaitAndDestroy()
	{
		yield return new WaitForEndOfFrame();		
		
		if(pet != null)
		{
			pet.transform.position = Vector3.zero;
			pet.currentState = Pet.CurrentState.Waiting;
			pet.staminaGauge.SetVisible(false);
			pet.canControl = true;			
		}
		
		isLoading = false;
		
		Debug.Log("DESTROY THE LOADING SCREEN");
		
		Destroy(gameObject);
	}
	
	public void LoadNewLevel()
	{
		Debug.Log("LOADING LEVEL: " + loadLevel);
		
		//Load the new level additively
		Application.LoadLevelAdditive(loadLevel);
		
		//If the level has loaded, show the selection menu that was active in the
		//last level.
		if(!Application.isLoadingLevel)
		{
			if(levelTheme != null)
			{
				Debug.Log("LEVEL THEME: " + levelTheme);
				
				MenuManager.GoToLevelSelect(levelTheme);
			}

			else
				MenuManager.GoToMenu(MenuManager.FirstMenu.Start);
		}
		
		loadingLevel = true;
	}
	
	public void LoadNewLevel(string levelName)
	{
		//Set the level that we want to load
		loadLevel = levelName;
		
		//Load the level
		LoadNewLevel();
	}
	
	public void LoadNewLevel(string _levelName, Texture _loadingTexture)
	{
		loadingTexture = _loadingTexture;
		// Skips the menu step and the pet setup of the other overloads.
		loadingLevel = true;
		
		Application.LoadLevelAdditive(_levelName);
	}
	
	private void LoadPet()
	{
		//Set the Pet State so that it doesnt respond to input 
		//while the level loads
		try
		{
			// If no object is named "Pet", Find returns null and the catch leaves pet null.
			pet = GameObject.Find("Pet").GetComponent<Pet>();
		}

		catch
		{
			Debug.Log("Null Pet in load");
		}
		
		if(pet != null)
		{			
			pet.currentState = Pet.CurrentState.Still;
			pet.staminaGauge.HideGauge();
			// The pet is held still off-centre while loading, then returned to the origin in
			// WaitAndDestroy.
			pet.transform.position = new Vector3(0f, -0.7f, 0f);
		
			//These two lines Make the pet and its camera not die on level restart
			DontDestroyOnLoad(pet.gameObject);
			DontDestroyOnLoad(pet.camera);
		}
	}
}
