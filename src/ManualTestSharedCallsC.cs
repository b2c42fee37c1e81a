using UnityEngine;
using BenchyInject;

public class ManualTestSharedCallsC : UnityEngine.MonoBehaviour 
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
		// Same as B: the lookup is timed, and the A component must be present.
		ManualTestSharedCallsA AScript = gameObject.GetComponent<ManualTestSharedCallsA>();
		AScript.ThisIsASharedMethod();
		Benchy.End(string.Empty);
	}
}
