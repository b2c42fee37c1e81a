/*
 * Caches sprites by sprite name in one static table shared by all callers, filled from Resources
 * folders under "Atlas/". FindSprite loads the atlas named by a sprite's prefix on a cache miss
 * and hands out one shared empty sprite for blank requests.
 */
using UnityEngine;
using System.Collections.Generic;

public class AtlasPool : MonoBehaviour {
		
	static Dictionary<string, Sprite> spritePool = new Dictionary<string, Sprite>();
	
	public static void AddSpriteAtlas( string _spriteAtlasName )
	{	
		AddSpriteAtlas(_spriteAtlasName ,false);
	}
	
	public static void AddSpriteAtlas( string _spriteAtlasName, bool _formatName )
	{
		// The pool is keyed by sprite names, so this skips loading only when a sprite already has
		// the atlas's name.
		if ( spritePool.ContainsKey( _spriteAtlasName ) == true )
		{			
			return;
		}
		
		string assetName = _spriteAtlasName;
		
		// IF NAME SHOULD BE FORMATTED ( Remove anything after _00)
		if ( _formatName )
		{		
			// Cuts at the first underscore, e.g. "Ear_03" becomes "Ear"; with no underscore
			// IndexOf gives -1, Max turns it into 0 and the whole name is removed.
			int removeIndex = Mathf.Max( 0, _spriteAtlasName.IndexOf( '_' ) );
			assetName = _spriteAtlasName.Remove( removeIndex , _spriteAtlasName.Length - removeIndex);
		}
		Debug.Log(assetName);
		
		Sprite[] sprites = Resources.LoadAll<Sprite>( "Atlas/" + assetName );
		
		for( int i = 0; i < sprites.Length; ++i )
		{
			// When atlases share a sprite name, the first one loaded stays.
			if ( spritePool.ContainsKey( sprites[i].name ) == false )
			{
				spritePool.Add( sprites[i].name, sprites[i] );
			}
		}
	}
	
	public static void RemoveSpriteAtlas( Sprite _spriteAtlas )
	{
		spritePool.Remove( _spriteAtlas.name );
	}
	
	static Sprite blankSprite;
	public static Sprite FindSprite( string _spriteName )
	{
		if(string.IsNullOrEmpty(_spriteName) || _spriteName.Contains("Blank"))
		{
			// Built once and reused for every blank or empty request.
			if(blankSprite == null)
			{
				blankSprite = Sprite.Create(new Texture2D(0,0), new Rect(0,0,0,0), Vector2.zero);
				blankSprite.name = "Blank";
				for(int i = 0; i < 2; i++)
				{
					for(int j = 0; j < 2; j++)
					{
						blankSprite.texture.SetPixel(i,j, new Color(0,0,0,0));
					}
				}
			}
			return blankSprite;
		}

		if ( spritePool.ContainsKey( _spriteName ) == false )
		{
			AddSpriteAtlas( _spriteName, true );
		}

		// Throws KeyNotFoundException if the loaded atlas had no sprite of this exact name.
		return spritePool[ _spriteName ];
	}
}
