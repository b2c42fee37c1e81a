/*
 * Opens buttonURL with the platform URL handler when the object gets OnClick.
 */
using UnityEngine;

public class SocialMediaButton : MonoBehaviour
{
    public string buttonURL;
    
	void Start ()
    {
	
	}


	void Update ()
    {
	
	}

    void OnClick ()
    {
        Application.OpenURL(buttonURL);
    }
}
