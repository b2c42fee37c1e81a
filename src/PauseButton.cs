/*
 * Sends a click to the pause menu action selected by buttonType. Menu does nothing on click, and
 * Quit calls QuitMenu directly.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public enum ButtonType{
		Retry,
		Menu,
		Pause,
		Resume
	}

	public ButtonType buttonType;
	public PauseMenu pauseMenu;
	public int levelNum;

	public void Quit(){
		pauseMenu.QuitMenu();
	}
	void OnClick(){
		switch(buttonType) {
			case ButtonType.Pause:
				pauseMenu.Pause();
				break;
			case ButtonType.Resume:
				pauseMenu.Unpause();
				break;
			case ButtonType.Retry:
				pauseMenu.Retry();
				break;
			case ButtonType.Menu:
				break;
		}
	}
}
