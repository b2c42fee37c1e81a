/*
 * Keeps a static, name-keyed cache of background textures that survives scene loads: Awake fills
 * it with every Texture under Resources/Levels/Background, and callers add, remove or look up
 * textures by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundPool : MonoBehaviour {

	static Dictionary<string, Texture> backgroundPool = new Dictionary<string, Texture>();

	void Awake(){
		DontDestroyOnLoad(gameObject);
		Debug.Log("AWAKE BACKGROUND POOL");
		Object[] textures = Resources.LoadAll("Levels/Background", typeof(Texture));
		Debug.Log(textures.Length);

		foreach(Object _texture in textures) {
			Debug.Log("Loading Background Textures");
			AddBackgroundTexture((Texture) _texture);
		}
	}

	public static void AddBackgroundTexture(Texture _texture){
		// Duplicates are matched by texture object, not by name, so a repeated Awake adds nothing,
		// but a different texture sharing an existing name makes Add throw.
		if(!backgroundPool.ContainsValue(_texture)){
			Debug.Log("Loading Background: " + _texture.name);
			backgroundPool.Add(_texture.name, _texture);
		}
	}

	public static void RemoveBackground(Texture _texture){
		backgroundPool.Remove(_texture.name);
	}
	
	public static Texture FindBackground(string backgroundName){
		Debug.Log("Background Name: " + backgroundName);
		if(backgroundName == null) {
			return null;
		}
		// A name missing from the pool throws KeyNotFoundException; only a null name returns null.
		return backgroundPool[backgroundName];
	}
}
