/*
 * Draws an immediate-mode menu with Retry, which reloads the game scene, and Quit, which loads the
 * main menu.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
    public Rect menuArea;
    public Rect retry;
    public Rect quit;
	Rect menuAreaNormalized;

    public Vector2 texturePos;
	
	public AudioSource audioSource;
	
	void Start()
	{
        // Centers menuArea on screen, then offsets it by its own x and y. For example, an 800-wide
        // screen with width 200 and x 10 gives a left edge of 400 - 100 + 10 = 310. This runs
        // once, in Start.
        menuAreaNormalized = new Rect((Screen.width * 0.5f) - (menuArea.width * 0.5f) + menuArea.x, (Screen.height * 0.5f) - (menuArea.height * 0.5f) + menuArea.y, menuArea.width, menuArea.height);
    }
	
	
	void Update()
	{

	}
	
    void OnGUI()
	{
        GUI.BeginGroup(menuAreaNormalized);

        // The retry and quit rects are relative to the group's origin set by BeginGroup.
        if (GUI.Button(new Rect(retry), "Retry"))
		{
          Application.LoadLevel("Game Test");
        }
		
        if (GUI.Button(new Rect(quit), "Quit"))
		{
          Application.LoadLevel("MainMenu");
          
		  }

        GUI.EndGroup();
    }
	
}
