using UnityEngine;

/// <summary>
/// The UniTileTileset contains additional tile information. 
/// It is responsible for defining all the tile definitions within 
/// a texture.
/// </summary>
public class UniTileTileset : MonoBehaviour
{
#region Public Interface

	/// <summary>
	/// Containing collection of tile definitions. This is
	/// the collection of individual tile designs within the texture.
	/// </summary>
	public UniTileTile[] tiles = null;

	/// <summary>
	/// Optional collection of templates. Templates abstract out
	/// individual tiles into repeatable components.
	/// </summary>
	public UniTileTemplate[] templates = new UniTileTemplate[0];
	
#endregion
}
