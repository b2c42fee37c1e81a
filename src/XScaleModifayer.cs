/*
 * Rescales the object uniformly so the bounds width from PreviewScreenUtil.getObjectBounds equals
 * XMaxSize percent of the screen width.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {

	public bool scaleDownOnly;
	public bool calulateStartOnly;
	public float XMaxSize = 10;

	// Use this for initialization
	void Awake () {
		Calculate();
	}
	
	void FixedUpdate () {
		if(!calulateStartOnly){
			Calculate();
		}
	}

	public void Calculate(){
		Rect objectBounds = PreviewScreenUtil.getObjectBounds(gameObject);
		float pixels = ((float) Screen.width / 100) * XMaxSize;
		if(objectBounds.width < pixels && scaleDownOnly){
			return;
		}else{
			// E.g. a 1000 px screen with XMaxSize 10 gives a 100 px target, so a 200 px wide
			// object is halved.
			float percentDifference = pixels / objectBounds.width;
			transform.localScale = transform.localScale * percentDifference;
		}
	}
}
