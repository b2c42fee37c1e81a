using UnityEngine;

public class MonoBasedClass : UnityEngine.MonoBehaviour 
{
    public TestMethod link;

	private NotMonoBased noMono;

    // Use this for initialization
    void Start () 
	{
		TestAMethodFromUpdate();

		// Update relies on this; Unity runs Start before the first Update.
		noMono = new NotMonoBased();
	}
	
	// Update is called once per frame
	void Update () 
	{
		TestAMethodFromUpdate();

        // Optional inspector link; unassigned means no call.
        if (link != null)
        {
            link.PublicMethod();
        }

		noMono.AMethod();
	}

	void TestAMethodFromUpdate()
	{
		int TestVariable = 1;

		TestVariable *= 222;
	}
}
