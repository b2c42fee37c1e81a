/*
 * Maps an animation name to a table from bone name to alternate part index, built once by
 * GetDictionary when the class is first used. Callers list names, test a bone with
 * HasAnimationValue, then read its index.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AltPartAnimations
{
	private static Dictionary<string, Dictionary<string, int>> animationPartsIndex = GetDictionary();


	public static string[] GetAltPartAnimations()
	{
		string[] animationNames = new string[animationPartsIndex.Keys.Count];

		for(int i = 0; i < animationPartsIndex.Keys.Count; i++)
		{
			animationPartsIndex.Keys.CopyTo(animationNames, i);
		}
		return animationNames;
	}

	public static bool HasAnimationValue(string animationName, string boneName)
	{
		// Throws KeyNotFoundException when animationName is not a key; only the bone lookup is
		// tested.
		if(animationPartsIndex[animationName].ContainsKey(boneName))
			return true;
		else return false;
	}

	public static int GetAnimationPartIndex(string animationName, string boneName)
	{
		// For example "Splat" with "Eye" returns 2; check with HasAnimationValue first, since a
		// missing key throws.
		return animationPartsIndex[animationName][boneName];
	}

	private static Dictionary<string, Dictionary<string, int>> GetDictionary()
	{
		Dictionary<string, Dictionary<string, int>> animationParts = new  Dictionary<string, Dictionary<string, int>>(){ 
		{
				"Splat", new Dictionary<string, int>(){{"Eye",2}, {"Mouth",2}}
			}
		};

		return animationParts;
	}


}
