/*
 * Runs endless mode, where EndlessManager keeps a current section and each section links to the
 * next by placing that section's entrance on one of its exits. The sections come from
 * PathologicalGames pools, one pool per theme. The tests check that the chain starts at the
 * origin, moves down with the falling pet, drops sections the pet has left above, and starts over
 * after a splat. The last test also checks the pool limit, the private door pairing method and
 * ResetSection.
 */
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class EndlessTests : HostTest
{
	/// <summary>
	/// Opens endless mode through settings and asserts that its scene has loaded.
	/// </summary>
	Pet StartEndless()
	{
		Pet pet = StartAtMainMenu();
		Run("click SettingsButton", "frames 40", "click EndlessButton", "frames 60");
		Assert.Equal("EndlessMode", Engine.LoadedScene);
		return pet;
	}

	/// <summary>
	/// Every live EndlessSection in the scene. FindObjectsOfType skips inactive objects, so
	/// despawned sections are not returned.
	/// </summary>
	static EndlessSection[] Spawned() { return Object.FindObjectsOfType<EndlessSection>(); }

	[Fact]
	public void SectionsAreSpawnedBelowTheFallingPetDespawnedBehindItAndASplatReloads()
	{
		Pet pet = StartEndless();
		EndlessManager manager = Find<EndlessManager>("EndlessManager");
		EndlessSection start = manager.currentSection;
		Assert.Equal(Vector3.zero, start.entrance.transform.position);
		// Three sections are live at the start, and the first exit already holds the next
		// section's entrance.
		Assert.Equal(3, Spawned().Length);
		Assert.Equal(start.exits[0].transform.position, start.sections[0].entrance.transform.position);

		Run("tap");
		// Steps single frames until the pet passes y -65 or 600 frames have run.
		for (int i = 0; i < 600 && pet.transform.position.y > -65f; i++) Run("frames 1");
		EndlessSection current = manager.currentSection;
		Assert.NotSame(start, current);
		// By then the current entrance sits at -60 and a section two further on is already placed
		// below -95. Nothing remains above -15, so sections the pet has left are despawned.
		Assert.Equal(-60f, current.entrance.transform.position.y, 3);
		Assert.Equal(current.exits[0].transform.position, current.sections[0].entrance.transform.position);
		Assert.True(current.sections[0].sections[0].entrance.transform.position.y < -95f);
		Assert.All(Spawned(), s => Assert.True(s.transform.position.y < -15f));

		// A splat reloads the scene, and the new manager starts again at the origin.
		pet.currentState = Pet.CurrentState.Splat;
		Run("frames 130");
		Assert.Equal("EndlessMode", Engine.LoadedScene);
		Assert.NotSame(manager, Object.FindObjectOfType<EndlessManager>());
		Assert.Equal(Vector3.zero, Object.FindObjectOfType<EndlessManager>().currentSection.entrance.transform.position);
	}

	[Fact]
	public void SectionsOffTheOriginStillStartAtTheOriginAndJoinAtTheDoors()
	{
		StartAtMainMenu();
		// Moves every section prefab listed in the manifest, whose entries are split on '|', off
		// the origin and shifts its entrance. The manager must still put the first entrance at the
		// origin and join exits to entrances.
		foreach (string entry in Resources.Load<TextAsset>("EndlessSections/EndlessManifest").text.Split('|'))
		{
			GameObject prefab = (GameObject)Resources.Load(entry.Replace(".prefab", ""));
			prefab.transform.position = new Vector3(2, 5, 0);
			prefab.transform.Find("Entrance").localPosition = new Vector3(0, 3, 0);
		}
		Run("click SettingsButton", "frames 40", "click EndlessButton", "frames 60");
		EndlessSection start = Find<EndlessManager>("EndlessManager").currentSection;
		Assert.Equal(Vector3.zero, start.entrance.transform.position);
		Assert.Equal(start.exits[0].transform.position, start.sections[0].entrance.transform.position);
	}

	[Fact]
	public void PoolReuseAndLimitDoorPairsAndSectionReset()
	{
		Pet pet = StartEndless();
		EndlessManager manager = Find<EndlessManager>("EndlessManager");
		EndlessSection start = manager.currentSection;
		Run("tap");
		// Waits until the start section is despawned, then until the pool spawns that same
		// instance again below -30, each wait capped at 900 frames.
		for (int i = 0; i < 900 && start.gameObject.activeSelf; i++) Run("frames 1");
		Assert.False(PoolManager.Pools[start.sectionTheme].IsSpawned(start.transform));
		for (int i = 0; i < 900 && !(start.gameObject.activeSelf && PoolManager.Pools[start.sectionTheme].IsSpawned(start.transform) && start.transform.position.y < -30f); i++)
			Run("frames 1");
		Assert.True(start.transform.position.y < -30f, "a despawned section is spawned again further down");

		// Spawns each theme's North_0 and North_1 up to 20 times. Exactly two of these prefabs
		// stop early, and each of those then has 10 live copies.
		int limited = 0;
		foreach (string theme in manager.themes)
			for (int n = 0; n < 2; n++)
			{
				Transform prefab = ((GameObject)Resources.Load("EndlessSections/" + theme + "_North_" + n)).transform;
				int made = 0;
				while (made < 20 && PoolManager.Pools[theme].Spawn(prefab) != null) made++;
				if (made == 20) continue;
				limited++;
				Assert.Equal(10, Object.FindObjectsOfType<EndlessSection>().Count(s => s.name.StartsWith(prefab.name)));
			}
		Assert.Equal(2, limited);

		// GetEntrance is private and is reached by reflection. It returns the opposite direction
		// for each pair, and "North" when no door is given.
		MethodInfo entrance = typeof(EndlessManager).GetMethod("GetEntrance", BindingFlags.Instance | BindingFlags.NonPublic);
		EndlessDoor door = manager.currentSection.exits[0];
		foreach (var pair in new[] { new[] { "North", "South" }, new[] { "East", "West" }, new[] { "NWest", "SEast" }, new[] { "SWest", "NEast" } })
		{
			door.doorDirection = (EndlessDoor.Direction)System.Enum.Parse(typeof(EndlessDoor.Direction), pair[0]);
			Assert.Equal(pair[1], entrance.Invoke(manager, new object[] { door }));
			door.doorDirection = (EndlessDoor.Direction)System.Enum.Parse(typeof(EndlessDoor.Direction), pair[1]);
			Assert.Equal(pair[0], entrance.Invoke(manager, new object[] { door }));
		}
		Assert.Equal("North", entrance.Invoke(manager, new object[] { null }));

		EndlessSection section = manager.currentSection;
		// Marks the doors as used and calls the coin's OnDestroy. ResetSection(false) must then
		// clear every door flag and updatedSections, and bring the coin back active.
		section.exits[0].attached = section.exits[0].entered = section.entrance.entered = true;
		Coin coin = section.obstacles.OfType<Coin>().First();
		coin.OnDestroy();
		section.ResetSection(false);
		Assert.False(section.exits[0].attached || section.exits[0].entered || section.entrance.entered || section.updatedSections);
		Assert.True(coin.gameObject.activeSelf && coin.isActive);
	}
}
