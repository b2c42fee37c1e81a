// The "EndlessMode" scene and the section prefabs that its manifest (Resources/EndlessSections)
// names: each section is entered from the North at its top and left by a South exit 20 below.
using UnityEngine;
using static Build;

public static partial class Scenes
{
	/// <summary>
	/// One EndlessManager object carries both the manager and its ObstacleManager, with the plains
	/// and ice themes and the PlainsSky texture.
	/// </summary>
	public static void EndlessMode()
	{
		GameObject go = Go("EndlessManager");
		go.Add<EndlessManager>(m =>
		{
			m.themes = new System.Collections.Generic.List<string> { "plains", "ice" };
			m.skyMat = new Material();
			m.currentSkyBox = Texture("PlainsSky");
			m.obstacleManager = go.Add<ObstacleManager>();
		});
	}

	static void RegisterSections()
	{
		// Entries are separated by '|'. "EndlessSections/plains_1.prefab" is registered under
		// "EndlessSections/plains_1" and builds a section named "plains_1".
		TextAsset manifest = Resources.Load<TextAsset>("EndlessSections/EndlessManifest");
		foreach (string entry in manifest.text.Split('|'))
		{
			string path = entry.Trim().Replace(".prefab", "");
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Engine.RegisterPrefab(path, () => Section(name));
		}
	}

	static GameObject Section(string name)
	{
		GameObject root = Go(name);
		EndlessSection section = root.Add<EndlessSection>();
		section.entrance = Door(root, "Entrance", 0, EndlessDoor.Direction.North);
		section.exits.Add(Door(root, "Exit", -20, EndlessDoor.Direction.South));
		section.obstacles.Add(Coin(root, "Coin", -10));
		// Only sections whose names end in "_1" also get a bomb, at (4, -14).
		if (name.EndsWith("_1"))
		{
			GameObject bomb = Go("Bomb", root, 4, -14);
			bomb.Box(1, 1, false);
			section.obstacles.Add(bomb.Add<Bomb>(b => { b.animationRoot = Go("BombBody", bomb); b.fallSpeed = 5f; b.startDistance = 3f; }));
		}
		return root;
	}

	static EndlessDoor Door(GameObject section, string name, float y, EndlessDoor.Direction direction)
	{
		GameObject go = Go(name, section, 0, y);
		// Each door is a 16 wide, 0.5 tall, 4 deep trigger across the section.
		go.Add<BoxCollider>(c => { c.size = new Vector3(16, 0.5f, 4); c.isTrigger = true; });
		return go.Add<EndlessDoor>(d => d.doorDirection = direction);
	}
}
