using UnityEngine;

public class CallsFromAnotherClassC : UnityEngine.MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Second caller of the shared method, looked up anew each frame.
		CallsFromAnotherClassA AScript = gameObject.GetComponent<CallsFromAnotherClassA>();
		AScript.ThisIsASharedMethod();
	}
}
