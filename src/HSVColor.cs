using UnityEngine;

public class HSVColor
{
	/// <summary>
	/// h is in degrees and s, v are 0–1. Example: h=90, s=1, v=1 gives sector 1.5, index 1, f2=0.5,
	/// f1=0, so the colour is (0.5, 1, 0). h=360 gives index 6, which falls into the default case.
	/// </summary>
	public static Color ColorFromHSV(float h, float s, float v, float a=1)
	{
		if(s == 0)
		{
			// non-saturated color: a gray value (r=g=b=v, here) from black (v=0) to white (v=1)
			return new Color(v,v,v,a);
		}
		
		// hue sector between 0 and 5
		float hueSector= h / 60f;
		
		// integer part of hs
		int index = (int)hueSector;
		
		// fractional part of hs
		float decimalPart = hueSector -  index;
		
		// f1 to f3 are three helper variables for calculating the mixture of the r, g, and b components
		float f1 = v * (1 - s);
		float f2 = v * (1 - s * (decimalPart)); 
		float f3 = v * (1 - s * (1 - decimalPart));
		
		// final r, g, b components.
		Color c = new Color(0f,0f,0f,a);
		
		switch(index)
		{
		case 0 :
			c.r = v;
			c.g = f3;
			c.b = f1;
			break;
		case 1 :
			c.r = f2;
			c.g = v;
			c.b = f1;
			break;
		case 2 :
			c.r = f1;
			c.g = v;
			c.b = f3;
			break;
		case 3 :
			c.r = f1;
			c.g = f2;
			c.b = v;
			break;
		case 4 :
			c.r = f3;
			c.g = f1;
			c.b = v;
			break;
		default :
			c.r = v;
			c.g = f1;
			c.b = f2;
			break;
		}
		return c;
	}
	
	/// <summary>
	/// Returns h in [0, 360), or -1 for black and greys, where hue is undefined.
	/// </summary>
	public static void ColorToHSV(Color color, out float h, out float s, out float v)
	{
		float min = Mathf.Min(Mathf.Min(color.r, color.g), color.b);
		float max = Mathf.Max(Mathf.Max(color.r, color.g), color.b);
		float c = max - min;
		v = max;
		if (!Mathf.Approximately(max, 0f))
		{
			s = c / max;
		}
		else
		{
			s = 0f;
			h = -1f;
			return;
		}
		if (Mathf.Approximately(min, max))
		{
			v = max;
			s = 0f;
			h = -1f;
			return;
		}
		else if (color.r == max)
		{
			// This lies in [-1, 1]. A negative value, for example r=1, g=0, b=0.5 giving -0.5 and
			// then -30°, is wrapped to 330° below.
			h = (color.g - color.b)/c;
		}
		else if (color.g == max)
		{
			h = 2f + (color.b - color.r)/c;
		}	
		else
		{
			h = 4f + (color.r - color.g)/c;
		}
		h = h*60f;
		if (h < 0f)
		{
			h = h + 360f;
		}
	}
	
}
