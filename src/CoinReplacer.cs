/*
 * Setting the replace flag makes the next Update swap each object tagged CoinGroups for a prefab
 * picked by that object's name. The new instance keeps the old object's position, rotation and
 * parent, and the old object is then destroyed. This also works outside play mode.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Lets Update run in the editor, so ticking replace in the inspector triggers a pass without
/// entering play mode.
/// </summary>
[ExecuteInEditMode]
public class CoinReplacer : MonoBehaviour {
	public bool replace = false;
	
	public GameObject circleDouble;
	public GameObject fullLrg;
	public GameObject fullLrgX;
	public GameObject fullSm;
	public GameObject lrg;
	public GameObject med;
	public GameObject sm;
	
	public GameObject diamondLong;
	
	public GameObject diamondLrg;
	public GameObject diamondLrgX;
	public GameObject diamondLrgXX;
	public GameObject diamondMed;
	public GameObject diamondSm;
	
	public GameObject lineV5;
	
	public GameObject pentagon;
	
	public GameObject snake , snakeMed;
	
	public GameObject coin;
	
	void Update () {
		if(replace)
		{
			// Cleared before the pass so it acts as a one-shot trigger: each tick of the flag
			// gives exactly one replacement pass.
			replace = false;
			
			ReplaceCoins();
		}
	}
	
	void ReplaceCoins()
	{
		// Only active objects carrying the tag are found, so inactive groups are left as they are.
		GameObject[] coinGroups = GameObject.FindGameObjectsWithTag("CoinGroups");
		for(int i = 0 ; i < coinGroups.Length ; i ++)
		{
			// Fallback for names that match no case: a group named, say, "Coin Extra" is still
			// replaced, with circleDouble.
			GameObject replacement = circleDouble;
			// Matching is exact and case-sensitive on the full name, so a copy named "Coin
			// CircleSm (1)" falls through to the circleDouble fallback.
			switch(coinGroups[i].name)
			{
			case "Coin CircleDouble":
				replacement = circleDouble;
				break;
			case "Coin CircleFullLrg":
				replacement = fullLrg;
				break;
			case "Coin CircleFullLrgX":
				replacement = fullLrgX;
				break;
			case "Coin CircleFullSm":
				replacement = fullSm;
				break;
			case "Coin CircleLrg":
				replacement = lrg;
				break;
			case "Coin CircleMed":
				replacement = med;
				break;
			case "Coin CircleSm":
				replacement = sm;
				break;
			case "Coin DiamondLong":
				replacement = diamondLong;
				break;
			case "Coin DiamondLrg":
				replacement = diamondLrg;
				break;
			case "Coin DiamondLrgX":
				replacement = diamondLrgX;
				break;
			case "Coin DiamondLrgXX":
				replacement = diamondLrgXX;
				break;
			case "Coin DiamondMed":
				replacement = diamondMed;
				break;
			case "Coin DiamondSm":
				replacement = diamondSm;
				break;
			case "Coin LineV5":
				replacement = lineV5;
				break;
			case "Coin Pentagon":
				replacement = pentagon;
				break;
			case "Coin Snake":
				replacement = snake;
				break;
			case "Coin SnakeMed":
				replacement = snakeMed;
				break;
			case "Coin":
				replacement = coin;
				break;
			}
			// The replacement takes the group's place, then the group is destroyed; DestroyImmediate
			// works in edit mode, where Destroy does not.
			((GameObject)Instantiate(replacement, coinGroups[i].transform.position, coinGroups[i].transform.rotation)).transform.parent = coinGroups[i].transform.parent;
			DestroyImmediate(coinGroups[i]);
		}
	}
}
