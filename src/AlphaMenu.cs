using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlphaMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(GoToMain());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Shows the splash for half a second, then loads the MainMenu scene.
    /// </summary>
    IEnumerator GoToMain()
    {
        float waitTime = 0.5f;
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel("MainMenu");
    }

}
