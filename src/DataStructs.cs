using UnityEngine;

/// <summary>
/// Has no fields or logic; adding it to an object changes nothing.
/// </summary>
public class DataStructs : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
