/*
 * Drives one level-select button. In Start it builds a lowercase level name from worldName and
 * levelIndex, shows the lock state when isUnlocked is false, and lights diamond sprites from saved
 * flags. A click keeps the Pet object and its camera alive across scene loads, stores the level
 * name for the loading screen, and switches to the LoadingScreen scene.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour 
{
	public bool isUnlocked;
	
	public string worldName;
	public int levelIndex;
	
	string levelName;
	
	public Pet pet;
	
	public Sprite unlockedSprite;
	public Sprite lockedSprite;
	
	public UI2DSprite mainSprite;
	public UISprite diamond1;
	public UISprite diamond2;
	public UISprite diamond3;
	
	public UILabel label;

	public LevelButton ()
	{
	
	}

	void Start ()
	{
		if (pet == null)
			pet = GameObject.Find("Pet").GetComponent<Pet>();
		
		// For example, worldName "Desert" with levelIndex 2 gives "desert2".
		levelName = worldName + levelIndex;
		levelName = levelName.ToLower();
		
		if (label == null)
			label = gameObject.GetComponentInChildren<UILabel>();
		
		if (!isUnlocked)
		{
			SetLocked();
		}

		SetDiamonds();
	}
	
	public void OnClick()
	{
		Transition ();
	}

	public void Transition ()
	{	
		if (!levelName.Equals(string.Empty))
		{		
			Transition (levelName);
		}
	}

	public void Transition (string _level)
	{	
		if(pet == null)
			pet = GameObject.Find("Pet").GetComponent<Pet>();
		
		DontDestroyOnLoad(pet.gameObject);
		
		DontDestroyOnLoad(pet.camera);
		
		LoadingScreen.loadLevel = _level;
		
		Application.LoadLevel("LoadingScreen");
	}
	
	void SetDiamonds()
	{
		bool[] _diamondUnlocks = MenuPrefs.GetLevelDiamonds(worldName, levelIndex);
		
		// All diamonds start hidden, and only those whose saved flag is set are shown. The array
		// needs at least three entries.
		if(diamond1 != null) diamond1.enabled = false;
		if(diamond2 != null) diamond2.enabled = false;
		if(diamond3 != null) diamond3.enabled = false;
		
		if(diamond1 != null)
		{
			if (_diamondUnlocks[0])
				diamond1.enabled = true;
		}
	
		if(diamond2 != null)
		{
			if (_diamondUnlocks[1])
				diamond2.enabled = true;
		}
		
		if(diamond3 != null)
		{
			if (_diamondUnlocks[2])
				diamond3.enabled = true;
		}
	}

	public void SetLocked ()
	{
		bool[] unlock = MenuPrefs.GetLevelsUnlock (worldName);
		// Level 0 of every world is forced unlocked whatever was saved. levelIndex must fall
		// within the array.
		unlock[0] = true;
		SetLocked (unlock [levelIndex]);
	}

	public void SetLocked (bool _isUnlocked)
	{
		mainSprite.sprite2D = _isUnlocked ? unlockedSprite : lockedSprite;
		
		if (label)
		{
			// A locked button's label is emptied while an unlocked one keeps its text. Disabling
			// the collider stops clicks.
			label.text = _isUnlocked ? label.text : string.Empty;
		}

		collider.enabled = _isUnlocked;
	}
}
