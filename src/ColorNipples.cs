/*
 * Each frame places activeNipple at x = 81 when this object's local x is in [-3000, -1000),
 * otherwise at -81.
 */
using UnityEngine;

public class ColorNipples : MonoBehaviour {

	public Transform activeNipple;
	
	void Update () 
	{
		float x = -81;
		if(Between(transform.localPosition.x,-3000,-1000))
		{
			x = 81;
		}
		if(activeNipple)
			activeNipple.localPosition = Vector3.right*x;
	}
	
	bool Between(float _value , float _min , float _max){return(_value >= _min && _value < _max);}
}
