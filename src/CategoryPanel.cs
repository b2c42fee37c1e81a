using UnityEngine;

public class CategoryPanel : MonoBehaviour {

	public CategoryPanel() {
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Activate(){
		NGUITools.SetActive(this.gameObject, true);
	}

	public void Disable(){
		// Deactivates the panel's whole GameObject, so its Update stops running.
		NGUITools.SetActive(this.gameObject, false);
	}
}
