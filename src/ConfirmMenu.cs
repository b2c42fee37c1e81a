using UnityEngine;
using System.Collections;

public class ConfirmMenu : MonoBehaviour
{
	/// <summary>
	/// YN is the only type, and it needs no extra setup.
	/// </summary>
	public enum MenuType
	{
		YN
	}
	
	public GameObject panel;
	public GameObject yesButton;
	public GameObject noButton;
	public UILabel messageLabel;
	
	public bool isYesPressed;
	public bool isNoPressed;
	
	public void ShowConfirmMenu(MenuType _menuType, string message)
	{
		panel.SetActive(true);
		isYesPressed = isNoPressed = false;
		messageLabel.text = message;
		Debug.Log(message);
		
		switch(_menuType)
		{
		case MenuType.YN:
			break;
		}
	}
	
	public void HideConfirmMenu()
	{
		yesButton.SetActive(false);
		noButton.SetActive(false);
		
		panel.SetActive(false);
	}
	
	/// <summary>
	/// Checks the press flags only once, when the iterator runs; it does not wait for a press. It
	/// gives 1 for yes, 0 for no, then null, which is all it gives while neither was pressed.
	/// </summary>
	public IEnumerable ShowYN()
	{
        Debug.Log("IN SHOWYN");
		yesButton.SetActive(true);
		noButton.SetActive(true);
		
		if (isYesPressed)
		{
			HideConfirmMenu();
			yield return 1;
		}
		else if (isNoPressed)
		{
			HideConfirmMenu();
			yield return 0;
		}
		
		yield return null;
	}
}
