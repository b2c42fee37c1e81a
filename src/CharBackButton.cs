using UnityEngine;

public class CharBackButton : MonoBehaviour {

    public CharBackButton()
    {
    }
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Hides the parent object, not this one, through NGUITools.
    /// </summary>
    public void Disable()
    {
        NGUITools.SetActive(transform.parent.gameObject, false);
    }

}
