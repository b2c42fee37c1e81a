using UnityEngine;

public class PetPartData
{
	/// <summary>
	/// This is the stored state of one bone, matched to pet parts by boneName.
	/// </summary>
	public string boneName;
	public string atlasName;
	public int imageID;
	public Vector2 pivot;
	public Vector2 partTranslation;
	public float red;
	public float green;
	public float blue;
	public float rotation;
	public float scale;
	public float xTrans;
	public float yTrans;
		
	public PetPartData()
	{
		
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="PetPartData"/> class.
	/// </summary>
	/// <param name='_boneName'>The bone name for the part.</param>
	/// <param name='_atlasName'>The atlas name for the part.</param>
	/// <param name='_imageID'>The image ID for the part.</param>
	/// <param name='_pivot'>The part's translation pivot.</param>
	/// <param name='_partTranslation'>The part's translation.</param>
	/// <param name='_rotation'>The part's <c>Z</c> rotation value.</param>
	/// <param name='_scale'>The part's <c>X</c> and <c>Y</c> scale values. </param>
	/// <param name='_red'>The part's red color value.</param>
	/// <param name='_green'>The part's green color value.</param>
	/// <param name='_blue'>The part's blue color value.</param>
	/// <param name='_xTrans'>The part's <c>X</c> position.</param>
	/// <param name='_yTrans'>The part's <c>Y</c> position.</param>
	public PetPartData(string _boneName, string _atlasName, int _imageID, Vector2 _pivot, Vector2 _partTranslation,
							float _rotation, float _scale, float _red, float _green, float _blue,
							float _xTrans, float _yTrans)
	{
		boneName = _boneName;
		atlasName = _atlasName;
		imageID = _imageID;
		pivot = _pivot;
		partTranslation = _partTranslation;
		rotation = _rotation;
		scale = _scale;
		red = _red;
		green = _green;
		blue = _blue;
		xTrans = _xTrans;
		yTrans = _yTrans;
	}
									

	/// <summary>
	/// Converts the <c>PetPartData</c> values of this class to a string.
	/// </summary>
	public override string ToString()
	{
		string strippedName = boneName;
		
		// Builds the same sprite key as FormatName, with a negative imageID meaning there is no
		// index suffix.
		if (boneName.EndsWith("L") || boneName.EndsWith("R"))
		{
			strippedName = strippedName.TrimEnd(new char[] {'L', 'R'});
		}
		
		if (imageID < 0)
		{
			return atlasName + "_" + strippedName;
		}
		
		return atlasName + "_" + strippedName + "_" + imageID;
	}
	
	/// <summary>
	/// Sets the part color.
	/// </summary>
	public void SetPartColor(int _red, int _green, int _blue)
	{
		// Converts 0..255 channel values into Unity's 0..1 color range, for example 128 gives
		// about 0.502.
		red = _red / 255f;
		green = _green / 255f;
		blue = _blue / 255f;
	}
}
