/*
 * Animates a popup open and closed with four tweens. Opening resets them and turns off the UI
 * camera. Closing plays them and turns the camera back on, and when the position tween finishes
 * its callback deactivates the object.
 */
using UnityEngine;

public class SharePopup : MonoBehaviour 
{
    public GameObject invisibleButton;
	public TweenPosition tweenPos;
	public TweenRotation tweenRot;
	public TweenAlpha tweenAlpha;
	public TweenScale tweenScale;
	public UICamera cam;

	void Start ()
	{
		// The callback is found by method name, so renaming Disable breaks it.
		tweenPos.AddOnFinished(new EventDelegate(this, "Disable"));
	}
	
	void OnEnable ()
	{
        invisibleButton.SetActive(true);
		tweenPos.ResetToBeginning();
		tweenRot.ResetToBeginning();
		tweenAlpha.ResetToBeginning();
		tweenScale.ResetToBeginning();
		cam.enabled = false;
	}
	
	public void ClosePopup ()
	{
        invisibleButton.SetActive(false);
		tweenPos.enabled = true;
		tweenPos.Play();

		tweenRot.enabled = true;
		tweenRot.Play();

		tweenAlpha.enabled = true;
		tweenAlpha.Play();

		tweenScale.enabled = true;
		tweenScale.Play();

		cam.enabled = true;
	}

	public void Disable ()
	{
		tweenRot.enabled = false;
		tweenPos.enabled = false;
		tweenAlpha.enabled = false;
		tweenScale.enabled = false;
		gameObject.SetActive(false);
	}
}
