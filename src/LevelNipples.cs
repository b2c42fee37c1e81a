/*
 * Moves the activeNipple marker to one of four x positions, chosen by which range this object's
 * local x falls in.
 */
using UnityEngine;

public class LevelNipples : MonoBehaviour
{		
	public Transform activeNipple;
	
	void Update ()
	{
		float xOffset = -237f;
		
		// Ranges include their lower bound. For example, x = -3000 gives 81. An x outside -8000 to
		// 2000 keeps the default -237.
		if (Between(transform.localPosition.x, -1500f, 2000f))
		{
			xOffset = -237f;
		}
		else if (Between(transform.localPosition.x, -3000f, -1500f))
		{
			xOffset = -81f;
		}
		else if (Between(transform.localPosition.x, -4500f, -3000f))
		{
			xOffset = 81f;
		}
		else if (Between(transform.localPosition.x, -8000f, -4500f))
		{
			xOffset = 237f;
		}

		if (activeNipple){
			activeNipple.localPosition = Vector3.right * xOffset;
		}
	}
	
	bool Between(float _value, float _min, float _max)
	{
		return _value >= _min && _value < _max;
	}
}
