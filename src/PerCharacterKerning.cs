/*
 * Serializable pair that ties one character, kept as a string, to a kerning value.
 */
using UnityEngine;

[System.Serializable]
public class PerCharacterKerning
{
	public float Second; // value
	public string First = ""; // character

	public PerCharacterKerning(string character, float kerning)
	{
		First = character;
		Second = kerning;
	}

	public PerCharacterKerning(char character, float kerning)
	{
		First = "" + character;
		Second = kerning;
	}



	public char GetChar() // getter
	{
		// First must not be empty, or indexing throws.
		return First[0];
	}

	public float GetKerningValue() // getter
	{
		return Second;
	}
}
