using UnityEngine;
using System.Collections.Generic;

public class PartsCategoryGroup : MonoBehaviour {

	public PartsCategoryGroup leftGroup;
	public PartsCategoryGroup rightGroup;
	public List<PetPart> petParts;
	public bool isActive;

	public void OnLeftEvent(ref bool leftNotNull) {
		leftNotNull = true;
		if (isActive && leftGroup != null) {
			isActive = false;
			NGUITools.SetActive(leftGroup.gameObject, true);
			leftGroup.isActive = true;
			if (leftGroup.leftGroup == null) {
				leftNotNull = false;
			}
		}
		AnimateLeft();
	}

	public void OnRightEvent(ref bool rightNotNull) {
		rightNotNull = true;
		if (isActive && rightGroup != null) {
			isActive = false;
			NGUITools.SetActive(rightGroup.gameObject, true);
			rightGroup.isActive = true;
			if (rightGroup.rightGroup == null) {
				rightNotNull = false;
			}
		}
		AnimateRight();
	}

	public void UpdateButtonEnabled(ref bool rightNotNull, ref bool leftNotNull) {
		if (rightGroup == null) {
			rightNotNull = false;
		} else {
			rightNotNull = true;
		}
		if (leftGroup == null) {
			leftNotNull = false;
		} else {
			leftNotNull = true;
		}
	}

	public void AnimateRight() {
		NGUITools.SetActive(this.gameObject, false);
	}

	public void AnimateLeft() {
		NGUITools.SetActive(this.gameObject, false);
	}
}
