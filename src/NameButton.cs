using UnityEngine;
using System.Collections.Generic;

public class NameButton : MonoBehaviour {

	public List<UIPanel> panels;
	public UIPanel namePanel;
	public PartPanel partPanel;

	void OnClick() {
		foreach (UIPanel panel in panels) {
			NGUITools.SetActive(panel.gameObject, false);
		}
		NGUITools.SetActive(namePanel.gameObject, true);
		namePanel.Refresh();
		NGUITools.SetActive(this.gameObject, false);
	}
}
