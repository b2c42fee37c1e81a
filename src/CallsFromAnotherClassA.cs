using UnityEngine;

public class CallsFromAnotherClassA : UnityEngine.MonoBehaviour 
{
	private int counter = 0;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Calls on frame 102, then every 101 frames, since the increment follows the reset.
		if(counter > 100)
		{
			counter = 0;
			ThisIsASharedMethod();
		}

		counter++;
	}

	public void ThisIsASharedMethod()
	{
		float number = 7.181515f;
		
		double numberPrime = Mathf.Sqrt(number);

		numberPrime += 0.99f;
	}
}
