/*
 * Freezes and resumes play through Time.timeScale, swaps the pause panel for the in-level pause
 * button, and pauses or resumes the music and flap sound. Slider callbacks apply tilt and volume
 * changes while paused, and Unpause writes them to PlayerPrefs only if a slider was moved since
 * UpdateSlider cleared the flags. Start finds the level by object name, and the pet through the
 * level or the "Pet" tag.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public bool isPaused;
	public Pet pet;
	public Level level;
	public GameObject pauseGUI;
	public GameObject levelPauseButtonGUI;
	public Sprite voiceActiveSprite;
	public Sprite voiceInactiveSprite;
	public UI2DSprite voiceToggle;
	public UI2DSprite powerSavingToggle;
	public Sprite powerSavingOn;
	public Sprite powerSavingOff;
	public UILabel powerSavingLabel;
	public UILabel levelLabel;
	public UISlider tiltSlider;
	public UISlider volumeSlider;
	public LevelManager levelManager;
	
	private bool slidersUpdated = false;
	private bool volumeUpdated = false;
	private bool voiceRecording = true;
	
	void Start () {
		
		try{
			if (level == null)
			{
				GameObject levelGO = GameObject.Find("Level");
				if (levelGO) level = levelGO.GetComponent<Level>();
			}
		}
		catch {
			Debug.Log("Level is null");
		}
		
		UpdateSlider();
		// Is Pet set already?
		GetPet();
		
		Debug.Log("End of Pause Start");
		if (level != null && levelLabel != null)
		{
			// For example, theme "forest" with index 0 shows "FOREST 1".
			levelLabel.text = level.levelTheme.ToUpper() + " " + (level.levelIndex + 1);
		}
	}
	
	void Update () {
	}
	
	public void Unpause()
	{
		Time.timeScale = 1;
		isPaused = false;
		
		if (pet != null)
		{
			pet.Pause(isPaused);
			
			// Tilt is stored only if its slider was moved, and volume only if its slider was.
			if (slidersUpdated)
			{
				PlayerPrefs.SetFloat("tilt", pet.tiltSpeed);
			}
		}
		
		if (volumeUpdated)
		{
			PlayerPrefs.SetFloat("volume", AudioListener.volume);
		}
		
		if (slidersUpdated || volumeUpdated)
		{
			// A single Save covers both keys.
			PlayerPrefs.Save();
		}
		
		HidePause();
	}
	
	public void Pause(){
		Debug.Log("Pause");
		isPaused = true;
		Time.timeScale = 0;
		if (pet != null)
		{
			pet.Pause(isPaused);
		}
		
		ShowPause();
	}
	
	public void ShowPause(){
		levelPauseButtonGUI.SetActive(false);
		pauseGUI.SetActive(true);
		levelManager.audioSource.Pause();
		if(pet){
			pet.flapAudioSource.volume = 0;
		}
	}
	
	public void HidePause()
	{
		levelPauseButtonGUI.SetActive(true);
		pauseGUI.SetActive(false);
		levelManager.audioSource.Play();
		if(pet){
			pet.flapAudioSource.volume = 1;
		}
	}
	
	public void Retry(){
		if (level != null)
		{
			levelManager.ReloadLevel();
		}
		Unpause();
	}
	
	public void QuitMenu(){
		// Time scale is global and outlives the scene, so it is reset here or the next scene would
		// stay frozen at 0.
		Time.timeScale = 1;
		Everyplay.StopRecording();
		MenuManager.GoToLevelSelect(level.levelTheme);
	}
	
	public void VolumeSliderUpdate(float _val)
	{
		// The first call after UpdateSlider only marks volume as touched; later calls copy the
		// slider value to the listener.
		if (volumeUpdated)
		{
			AudioListener.volume = volumeSlider.value;
		}
		volumeUpdated = true;
	}
	
	public void TiltSliderUpdate(float _val)
	{
		if (slidersUpdated && pet != null)
		{
			// As with volume, the first call after UpdateSlider only marks tilt as touched.
			pet.SetTiltSensitivity(tiltSlider.value);
		}
		slidersUpdated = true;
	}
	
	void UpdateSlider()
	{
		slidersUpdated = false;
		volumeUpdated = false;
		
		// The flags are cleared first, so the callbacks that follow start again from the untouched
		// state.
		volumeSlider.value = AudioListener.volume;
		volumeSlider.ForceUpdate();
	}
	
	void GetPet()
	{
		if (pet == null)
		{
			// Is the pet in the level?
			if (level != null && level.pet != null)
			{
				pet = level.pet;
			}
			// Search the entire scene for him if noy
			else
			{
				GameObject go = GameObject.FindGameObjectWithTag("Pet");
				if (go)
				{
					pet = go.GetComponent<Pet>();
				}
			}			
		}
	}
	
	void ToggleVoiceRecording()
	{
		voiceRecording = !voiceRecording;
		voiceToggle.sprite2D = voiceRecording ? voiceActiveSprite : voiceInactiveSprite;
	}
	
	public void TogglePowerSaver()
	{
		if (powerSavingToggle)
		{
			// Whichever branch runs calls MenuPrefs.TogglePowerSaver once, and its result picks
			// the on or off sprite or label.
			powerSavingToggle.sprite2D = MenuPrefs.TogglePowerSaver() ? powerSavingOn : powerSavingOff;
		}
		else if (powerSavingLabel)
		{
			powerSavingLabel.text = MenuPrefs.TogglePowerSaver() ? "ON" : "OFF";
		}
	}
}
