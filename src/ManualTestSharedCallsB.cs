using UnityEngine;
using BenchyInject;

public class ManualTestSharedCallsB : UnityEngine.MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	[NeverProfileMethod]
	void Update () 
	{
		Benchy.Begin(string.Empty);
		// Lookup sits inside the markers, so its cost counts; needs ManualTestSharedCallsA on this
		// object.
		ManualTestSharedCallsA AScript = gameObject.GetComponent<ManualTestSharedCallsA>();
		AScript.ThisIsASharedMethod();
		Benchy.End(string.Empty);
	}
}
