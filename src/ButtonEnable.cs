/*
 * On OnClick, sets the assigned collider's enabled flag to state.
 */
using UnityEngine;

public class ButtonEnable : MonoBehaviour {

	public Collider collider;
	public bool state;

	void OnClick (){
		collider.enabled = state;
	}
}
