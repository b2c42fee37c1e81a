using UnityEngine;

public class RateMenu : MonoBehaviour {
	public UILabel label;
	public GameObject menuContainer;
	public string[] ratingMessages;
	
	private int max = 15;
	private int checkNum = 7;
	
	void Start()
	{
		SetMessage();
		
		OpenMenu();
	}
	
	void SetMessage()
	{
		if (ratingMessages.Length > 0 && label){
			label.text = ratingMessages[Random.Range(0, ratingMessages.Length)];
		}
	}
	
	public void OpenMenu()
	{
		// The integer Random.Range excludes max, so it draws 0 to 14 and hits 7 about once in 15.
		// The menu also needs a player who has not rated (or asked never to be asked) and more
		// than three app opens.
		if (Random.Range(0, max) == checkNum && menuContainer && !MenuPrefs.GetRating() && MenuPrefs.GetAppOpenCount() > 3)
		{
			SetMessage();
			menuContainer.SetActive(true);
		}
	}
	
	public void NeverAgain()
	{
		MenuPrefs.SetRating();
	}
}
