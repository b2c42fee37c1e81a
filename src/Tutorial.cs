/*
 * Keeps one static Tutorial instance, and any later enabled copy destroys its own GameObject. The
 * Show methods turn on tutorialAnimation and play one named clip, stopping every other clip;
 * HideTutorial turns the object off and also runs at Start.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public bool isTutorialLevel = false;
	public Animation anim = null;
	public GameObject tutorialAnimation = null;
	public static Tutorial Singleton = null;

	void OnEnable()
	{
		if (Singleton == null) 
		{
			Singleton = this;
		} 
		else 
		{
			Destroy(gameObject);
		}
	}
	
	void OnDisable()
	{
		if (Singleton == this)
		{
			Singleton = null;
		}
	}

	void Start()
	{
		HideTutorial();
	}

	public void ShowTapTutorial()
	{
		PlayAnimation("Tutorial_Tap");
	}

	public void ShowTiltTutorial()
	{
		PlayAnimation("Tutorial_Tilt");
	}

	public void ShowWipeTutorial()
	{
		PlayAnimation("Tutorial_Wipe");
	}

	public void ShowHoldTutorial()
	{
		PlayAnimation("Tutorial_Hold");
	}

	public void HideTutorial()
	{
		tutorialAnimation.SetActive(false);
	}
	
	private void PlayAnimation(string _animationName)
	{
		if (string.IsNullOrEmpty(_animationName))
		{
			return;
		}
		tutorialAnimation.SetActive(true);
		if (!anim.IsPlaying(_animationName)) {
			anim.Stop ();
		}
		anim.Play(_animationName, PlayMode.StopAll);
	}

	/// <summary>
	/// True only while the object is active and the tilt, wipe or hold clip plays; the tap clip is
	/// not counted.
	/// </summary>
	public bool IsPlayingOtherTutorials()
	{
		return (tutorialAnimation.activeSelf && (anim.IsPlaying("Tutorial_Tilt") || anim.IsPlaying("Tutorial_Wipe") || anim.IsPlaying("Tutorial_Hold")));
	}
}
