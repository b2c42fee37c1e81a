using UnityEngine;

using System.Collections.Generic;

[ExecuteInEditMode]
public class CoinReplacer : MonoBehaviour {
	/// <summary>
	/// Inspector toggle: set it to run one pass in edit mode.
	/// </summary>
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
	
	static Dictionary<string,int> fv;
	
	void Update () {
		if(replace)
		{
			// Cleared before the work so one click runs exactly one pass, even if ReplaceCoins
			// throws.
			replace = false;
			
			ReplaceCoins();
		}
	}
	
	void ReplaceCoins()
	{
		// Returns only active objects tagged CoinGroups; the tag must exist or Unity throws.
		GameObject[] g = GameObject.FindGameObjectsWithTag("CoinGroups");
		for(int i = 0 ; i < g.Length ; i ++)
		{
			GameObject t = circleDouble;
			switch(g[i].name)
			{
			case "Coin CircleDouble":
				t = circleDouble;
				break;
			case "Coin CircleFullLrg":
				t = fullLrg;
				break;
			case "Coin CircleFullLrgX":
				t = fullLrgX;
				break;
			case "Coin CircleFullSm":
				t = fullSm;
				break;
			case "Coin CircleLrg":
				t = lrg;
				break;
			case "Coin CircleMed":
				t = med;
				break;
			case "Coin CircleSm":
				t = sm;
				break;
			case "Coin DiamondLong":
				t = diamondLong;
				break;
			case "Coin DiamondLrg":
				t = diamondLrg;
				break;
			case "Coin DiamondLrgX":
				t = diamondLrgX;
				break;
			case "Coin DiamondLrgXX":
				t = diamondLrgXX;
				break;
			case "Coin DiamondMed":
				t = diamondMed;
				break;
			case "Coin DiamondSm":
				t = diamondSm;
				break;
			case "Coin LineV5":
				t = lineV5;
				break;
			case "Coin Pentagon":
				t = pentagon;
				break;
			case "Coin Snake":
				t = snake;
				break;
			case "Coin SnakeMed":
				t = snakeMed;
				break;
			case "Coin":
				t = coin;
				break;
			}
			// The replacement takes the group's place, then the group is destroyed; DestroyImmediate
			// works in edit mode, where Destroy does not.
			((GameObject)Instantiate(t, g[i].transform.position, g[i].transform.rotation)).transform.parent = g[i].transform.parent;
			DestroyImmediate(g[i]);
		}
	}
}
