// Stand-in for the UniTile runtime's tile and template definitions, which UniTileTileset holds.
using System;
using UnityEngine;

[Serializable]
public class UniTileTile
{
	public string name;
}

[Serializable]
public class UniTileTemplate
{
	public string name;
	public int[] tiles = new int[0];
}
