/*
 * Calls the Tutorial singleton when something enters this box collider, picking the show or hide
 * call by triggerType.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TutorialTrigger : MonoBehaviour {

	public enum TutorialType 
	{
		Tap = 0,
		Tilt,
		Hold,
		Wipe,
		Hide,
	};
	
	public TutorialType triggerType = TutorialType.Tap;

	void OnTriggerEnter(Collider col)
	{
		//If tutorial is not turned on, then return immediately
		if (Tutorial.Singleton == null)
		{
			Debug.Log ("NO TUTORIAL");
			return;
		}

		// Only objects tagged Pet react, and with no Tutorial instance nothing happens.
		if (col.gameObject.CompareTag("Pet"))
		{
			Debug.Log ("TUTORIAL");
			switch (triggerType)
			{
			case TutorialTrigger.TutorialType.Tap:
				Tutorial.Singleton.ShowTapTutorial();
				break;
			case TutorialTrigger.TutorialType.Tilt:
				Tutorial.Singleton.ShowTiltTutorial();
				break;
			case TutorialTrigger.TutorialType.Hold:
				Tutorial.Singleton.ShowHoldTutorial();
				break;
			case TutorialTrigger.TutorialType.Wipe:
				Tutorial.Singleton.ShowWipeTutorial();
				break;
			case TutorialTrigger.TutorialType.Hide:
				Tutorial.Singleton.HideTutorial();
				break;
			// Any value outside the named cases hides the tutorial, the same as Hide.
			default:
				Tutorial.Singleton.HideTutorial ();
				break;
			}
		}
	}
}
