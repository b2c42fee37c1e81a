using UnityEngine;
using System.Collections;

public class PaintButton : MonoBehaviour {

	public Animation paintButtonAnimation;
	public Animation paintPanelAnimation;
	public bool isPaintOpen;
	public ToolPanel toolPanel;

	void Start() {
		
	}

	void OnClick() {
		isPaintOpen = !isPaintOpen;
		StartCoroutine(AnimationWait());
		SetButtons();
	}

	public void ResetButton() {
		paintButtonAnimation.Rewind();
		paintPanelAnimation.Rewind();
		toolPanel.animation.Rewind();
		paintPanelAnimation.transform.localPosition = new Vector3(980, paintPanelAnimation.transform.localPosition.y, paintPanelAnimation.transform.localPosition.z);
		paintButtonAnimation.transform.localPosition = new Vector3(450, paintButtonAnimation.transform.localPosition.y, paintButtonAnimation.transform.localPosition.z);
		isPaintOpen = false;
		SetButtons();
	}

	public void SetButtons() {
		if (!isPaintOpen) {
			toolPanel.SlidersOn();
		} else {
			
		}
	}

	IEnumerator AnimationWait() {
		Debug.Log(isPaintOpen);
		if (!isPaintOpen) {
			Debug.Log("CLOSE");
			paintButtonAnimation["ColorButtonAnimation"].time = paintButtonAnimation["ColorButtonAnimation"].length;
			paintButtonAnimation["ColorButtonAnimation"].speed = -1;
			paintPanelAnimation["ColorPanelAnimation"].time = paintPanelAnimation["ColorPanelAnimation"].length;
			paintPanelAnimation["ColorPanelAnimation"].speed = -1;
		} else {
			Debug.Log("OPEN");
			paintButtonAnimation["ColorButtonAnimation"].speed = 1;
			paintPanelAnimation["ColorPanelAnimation"].speed = 1;
		}
		paintButtonAnimation.Play();
		paintPanelAnimation.Play();
		yield return new WaitForSeconds(paintButtonAnimation.clip.length);
		if (isPaintOpen) {
			toolPanel.SlidersOff();
		}
	}
}
