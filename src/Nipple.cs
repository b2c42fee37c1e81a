/*
 * Clicking centres the linked UICenterOnChild on the target when both are set.
 */
using UnityEngine;

public class Nipple : MonoBehaviour {
	
	public Transform target;
	
	public UICenterOnChild center;
	
	void OnClick()
	{		
		if(target && center)
			center.CenterOn(target);
	}
}
