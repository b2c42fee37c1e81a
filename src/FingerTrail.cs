using UnityEngine;

public class FingerTrail : MonoBehaviour {

    public TrailRenderer trail;
	public Camera mainCamera;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(Input.touchCount > 0 && mainCamera != null)
        {
			trail.renderer.enabled = true;
			// Projects the first touch 10 units in front of the camera, then flattens it to z = 0.
			Vector3 pos = mainCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10f));
			transform.position = new Vector3(pos.x, pos.y, 0);

		}
	}
}
