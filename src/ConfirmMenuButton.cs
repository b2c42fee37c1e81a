/*
 * Sets the shared press flags on a ConfirmMenu when clicked, clearing the opposite flag so that
 * only one answer reads as pressed at a time.
 */
using UnityEngine;

public class ConfirmMenuButton : MonoBehaviour
{
	public enum ButtonType
	{
		Yes,
		No
	}
	
	public ConfirmMenuButton.ButtonType buttonType;
	public ConfirmMenu confirmMenu;
	
	private void OnClick()
	{
		switch (buttonType)
		{
		case ButtonType.Yes:
			confirmMenu.isNoPressed = false;
			confirmMenu.isYesPressed = true;
			break;
		case ButtonType.No:
			confirmMenu.isYesPressed = false;
			confirmMenu.isNoPressed = true;
			break;
		}
	}
}
