using UnityEngine;

public class CallsFromAnotherClassB : UnityEngine.MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Needs CallsFromAnotherClassA on the same GameObject; without it this call throws every
		// frame.
		CallsFromAnotherClassA AScript = gameObject.GetComponent<CallsFromAnotherClassA>();
		AScript.ThisIsASharedMethod();
	}
}
