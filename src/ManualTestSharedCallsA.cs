/*
 * Hand-instrumented version of the shared-call test: Update and ThisIsASharedMethod wrap their
 * work in Benchy.Begin/End and carry NeverProfileMethod.
 */
using UnityEngine;
using BenchyInject;

public class ManualTestSharedCallsA : UnityEngine.MonoBehaviour 
{
	private int counter = 0;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	[NeverProfileMethod]
	void Update () 
	{
		Benchy.Begin(string.Empty);

		// Counter starts at 0, so the first shared call comes on frame 102 when it reads 101.
		// After that, the reset to 0 and the increment to 1 give one call every 101 frames.
		if(counter > 100)
		{
			counter = 0;
			ThisIsASharedMethod();
		}

		counter++;

		Benchy.End(string.Empty);
	}

	[NeverProfileMethod]
	public void ThisIsASharedMethod()
	{
		Benchy.Begin(string.Empty);

		float number = 7.181515f;
		
		double numberPrime = Mathf.Sqrt(number);

		numberPrime += 0.99f;

		Benchy.End(string.Empty);
	}
}
