using System;
using UnityEngine;

/// <summary>
/// The UniTileProperty contains a single key/value pair representing user-defined properties
/// associated with tiles.
/// </summary>
[Serializable]
public class UniTileProperty
{
	/// <summary>
	/// One user-defined pair per entry; nothing here checks keys for empties or duplicates.
	/// </summary>
	public string key;
	public string value;
}
