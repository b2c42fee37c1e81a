using UnityEngine;

public class ConstrainMenu : MonoBehaviour {
	
	public UIPanel scrollView;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the panel's x between -6000 and 0 and the clip offset between 0 and 6000, opposite
		// signs as the panel moves.
		transform.localPosition = new Vector3 (
			Mathf.Clamp(transform.localPosition.x, -6000, 0),
			transform.localPosition.y,
			transform.localPosition.z);
		scrollView.clipOffset = new Vector2(
			Mathf.Clamp(scrollView.clipOffset.x, 0, 6000),
			scrollView.clipOffset.y);
	}
}
