/*
 * On click, opens the Android store page when androidKey is set, and marks rating done either way.
 */
using UnityEngine;

public class RateButton : MonoBehaviour {
	[SerializeField]
	private string iOSKey;

	[SerializeField]
	private string androidKey;
	
	void OnClick() {
        if (!string.IsNullOrEmpty(androidKey)) {
			Application.OpenURL("market://details?id=" + androidKey);
		}
		//never show again
		MenuPrefs.SetRating();
    }
}
