using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartsCategoryPanel : MonoBehaviour {

	public List<PartsCategoryGroup> groups;
	public PartsCategoryGroup activeCategoryGroup;
	public PetPart activePart;

	void Awake() {
		if (groups.Count > 0) {
			groups[0].leftGroup = null;
			for (int i = 1; i < groups.Count; i++) {
				groups[i - 1].rightGroup = groups[i];
				groups[i].leftGroup = groups[i - 1];
			}
		}
	}

	void OnEnable() {
		foreach (PartsCategoryGroup group in groups) {
			group.gameObject.SetActiveRecursively(false);
		}
		activeCategoryGroup.gameObject.SetActiveRecursively(true);
		activeCategoryGroup.isActive = true;
	}

	public void SetActiveCategoryGroup() {
		foreach (PartsCategoryGroup group in groups) {
			if (group.isActive) {
				activeCategoryGroup = group;
			} else {
				NGUITools.SetActive(group.gameObject, false);
			}
		}
	}
}
