/*
 * Exercises the MasterAudio sound system and the game's other sound helpers on the host engine.
 * BuildMasterAudio creates a fresh world with the named groups, each holding three variation
 * sources, plus looping music with a MusicDucker. It stores the MasterAudio component and the
 * music source in fields that the tests then read. Other tests build their own scenes for the demo
 * spawners and ambient noise, or start from the main menu. All of them advance time with
 * Engine.RunFrames before checking which sources play and at what volume.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : HostTest
{
	/// <summary>
	/// Set by each BuildMasterAudio call and replaced by the next one.
	/// </summary>
	MasterAudio masterAudio;
	AudioSource music;

	/// <summary>The MasterAudio demo's objects: the three groups (or some of them), each with three
	/// variations, and the music with its ducker.</summary>
	void BuildMasterAudio(params string[] groups)
	{
		Scenes.NewWorld();
		// Errors go to their own list so tests can assert on MasterAudio's error messages apart
		// from ordinary log lines.
		Engine.Logged += (m, t) => (t == LogType.Error ? errors : log).Add(m);
		Engine.Build(() =>
		{
			GameObject root = new GameObject("MasterAudio");
			masterAudio = root.AddComponent<MasterAudio>();
			// Blast is the only sound listed as ducking the music.
			masterAudio.musicDuckingSounds = new System.Collections.Generic.List<MasterAudio.SoundType> { MasterAudio.SoundType.Blast };
			foreach (string group in groups)
			{
				GameObject g = new GameObject(group);
				g.transform.parent = root.transform;
				// A group volume of 0.5 times each variation's 0.8 gives the 0.4 that the first
				// test expects.
				g.AddComponent<MasterAudioGroup>().groupMasterVolume = 0.5f;
				for (int i = 0; i < 3; i++)
				{
					GameObject v = new GameObject(group + i);
					v.transform.parent = g.transform;
					AudioSource s = v.AddComponent<AudioSource>();
					s.clip = Resources.Load<AudioClip>("Sounds/Applause");
					s.volume = 0.8f;
					// playOnAwake is off so that variations start only when MasterAudio plays
					// them.
					s.playOnAwake = false;
				}
			}
			GameObject m = new GameObject("Music");
			music = m.AddComponent<AudioSource>();
			music.clip = Resources.Load<AudioClip>("Sounds/WinMusic");
			music.loop = true;
			m.AddComponent<MusicDucker>();
		});
	}

	/// <summary>
	/// Returns the sources under the named group object, so call it only for a group that was
	/// built; otherwise GameObject.Find finds nothing.
	/// </summary>
	static AudioSource[] Variations(string group) { return GameObject.Find(group).GetComponentsInChildren<AudioSource>(); }

	[Fact]
	public void MasterAudioPlaysItsGroupsVariationsAtTheirVolumesAndDucksTheMusic()
	{
		BuildMasterAudio("ArrowAudio", "ScreamAudio", "BlastAudio");
		// Before the first frame has run, PlaySound returns false and logs an initialization
		// error.
		Assert.False(MasterAudio.PlaySound(MasterAudio.SoundType.Arrow));
		Assert.Contains(errors, e => e.Contains("not finished initializing"));
		music.volume = 0.6f;
		Engine.RunFrames(1);

		Assert.True(MasterAudio.PlaySound(MasterAudio.SoundType.Arrow));
		Assert.Equal(0.4f, Variations("ArrowAudio").Single(s => s.isPlaying).volume, 3);
		// The variable volume of 0.5 scales the 0.4 base down to 0.2.
		Assert.True(MasterAudio.PlaySoundVariable(MasterAudio.SoundType.Scream, 0.5f));
		Assert.Equal(0.2f, Variations("ScreamAudio").Single(s => s.isPlaying).volume, 3);
		MasterAudio.StopAllOfSound(MasterAudio.SoundType.Arrow);
		Assert.DoesNotContain(Variations("ArrowAudio"), s => s.isPlaying);

		// With playOnAwake off, the particle system is alive afterwards only because
		// TriggerParticleEmission emitted into it.
		Engine.Build(() => new GameObject("Sparks").AddComponent<ParticleSystem>().playOnAwake = false);
		MasterAudio.TriggerParticleEmission(GameObject.Find("Sparks").transform, 5);
		Assert.True(GameObject.Find("Sparks").GetComponent<ParticleSystem>().IsAlive());

		// The music plays for a few frames before Blast so that ducking starts from its 0.6
		// volume.
		music.Play();
		Engine.RunFrames(5);
		Assert.True(MasterAudio.PlaySound(MasterAudio.SoundType.Blast));
		List<float> volumes = new List<float>();
		for (int i = 0; i < 100; i++)
		{
			Engine.RunFrames(1);
			volumes.Add(music.volume);
		}
		// Blast halves the 0.6 music to a low of 0.3, and the volume ends back at 0.6. No rise
		// between frames reaches 0.1, so the recovery is gradual rather than a jump.
		Assert.Equal(0.3f, volumes.Min(), 3);
		Assert.Equal(0.6f, volumes.Last(), 3);
		Assert.All(volumes.Zip(volumes.Skip(1), (a, b) => b - a), rise => Assert.True(rise < 0.1f));
	}

	[Fact]
	public void AMissingGroupIsAnErrorAndEachVariationPlaysOnceBeforeARepeatUnlessStillEarlyInItsClip()
	{
		BuildMasterAudio("ArrowAudio");
		Engine.RunFrames(1);
		// This world has no Blast group, so PlaySound fails and logs the sound's name.
		Assert.False(MasterAudio.PlaySound(MasterAudio.SoundType.Blast));
		Assert.Contains("MasterAudio could not play sound: Blast", errors);

		// Three plays use all three variations, and a fourth play fails while all of them are
		// busy.
		for (int i = 0; i < 3; i++) Assert.True(MasterAudio.PlaySound(MasterAudio.SoundType.Arrow));
		Assert.All(Variations("ArrowAudio"), s => Assert.True(s.isPlaying));
		Assert.False(MasterAudio.PlaySound(MasterAudio.SoundType.Arrow));
		Engine.RunFrames(61);
		// After 61 frames a repeat is allowed, and it restarts exactly one variation from time 0.
		Assert.True(MasterAudio.PlaySound(MasterAudio.SoundType.Arrow));
		Assert.Single(Variations("ArrowAudio"), s => s.time == 0f && s.isPlaying);
	}

	[Fact]
	public void TheDemoSpawnersAndParticlesAndItsHelpLabel()
	{
		Scenes.NewWorld();
		// Prefabs are registered before Build so the spawner and each enemy can reference them.
		Engine.RegisterPrefab("Explosion", () => new GameObject("Explosion"));
		Engine.RegisterPrefab("Enemy", () =>
		{
			GameObject enemy = new GameObject("Enemy");
			enemy.AddComponent<SphereCollider>();
			enemy.AddComponent<Rigidbody>().useGravity = false;
			enemy.AddComponent<Enemy>().ExplosionParticlePrefab = Engine.Prefab("Explosion");
			return enemy;
		});
		GameObject player = null, sparks = null;
		Engine.Build(() =>
		{
			GameObject spawner = new GameObject("EnemySpawner");
			// Enemies spawn at height 3, so finding them all below that later shows they moved
			// down, even though gravity is off.
			spawner.transform.position = new Vector3(0, 3, 0);
			spawner.AddComponent<EnemySpawner>().Enemy = Engine.Prefab("Enemy");
			new GameObject("Ground").AddComponent<BoxCollider>().size = new Vector3(100, 1, 10);
			player = new GameObject("Player");
			// The player starts inactive so that PlayerSpawner activating it can be observed.
			player.SetActive(false);
			new GameObject("PlayerSpawner").AddComponent<PlayerSpawner>().Player = player;
			sparks = new GameObject("Sparks");
			ParticleSystem p = sparks.AddComponent<ParticleSystem>();
			p.loop = false; p.duration = 0.5f; p.startLifetime = 0.5f;
			sparks.AddComponent<DestroyDeadParticle>();
			new GameObject("TestUI").AddComponent<TestUI>();
		});
		Engine.RunFrames(45);
		Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
		Assert.InRange(enemies.Length, 1, 4);
		Assert.All(enemies, e => Assert.True(e.transform.position.y < 3f));
		Assert.Contains(Engine.GuiTexts, t => t.StartsWith("Use left/right arrow keys"));
		Engine.RunFrames(25);
		Assert.True(player.activeSelf);
		Assert.True(Object.FindObjectsOfType<GameObject>().Count(g => g.name == "Explosion(Clone)") > 0);
		// A destroyed Unity object compares as false, so this checks that DestroyDeadParticle
		// removed the finished half-second burst.
		Assert.False(sparks);
		Engine.RunFrames(600);
		// After 600 frames, no enemy may sit more than 0.2 below -5.
		Assert.All(Object.FindObjectsOfType<Enemy>(), e => Assert.True(e.transform.position.y >= -5f - 0.2f));
	}

	[Fact]
	public void TheGamesSoundHelpersInTheMenuAndLevels()
	{
		StartAtMainMenu();
		MusicPlayer menuMusic = Find<MusicPlayer>("MenuMusic");
		Assert.True(menuMusic.audioSource.isPlaying);
		MenuManager.GoToMenu(MenuManager.FirstMenu.GameType);
		Run("frames 2");
		// Opening the GameType menu moves the menu music object to y = -40.
		Assert.Equal(-40f, Find<Transform>("MenuMusic").position.y);

		Transform worlds = GameObject.Find("Worlds").transform;
		Run("frames 1");
		Assert.False(worlds.GetComponent<AudioSource>().isPlaying);
		// The worlds' audio stays silent until the object is shifted 50 units left.
		worlds.localPosition += Vector3.left * 50;
		Run("frames 1");
		Assert.True(worlds.GetComponent<AudioSource>().isPlaying);

		Run("click NewPetButton", "click Pug Atlas_Arm");
		AudioSource click = GameObject.Find("Pug Atlas_Arm").GetComponent<AudioSource>();
		Assert.True(click.isPlaying);
		Run("frames 30");
		// With UIPlaySound disabled, clicking the arm adds no AudioSource.
		GameObject.Find("Rusty Atlas_Arm").GetComponent<UIPlaySound>().enabled = false;
		Run("click Rusty Atlas_Arm");
		Assert.Null(GameObject.Find("Rusty Atlas_Arm").GetComponent<AudioSource>());
	}

	[Fact]
	public void AmbientNoisePlaysOnceForEachSilence()
	{
		Scenes.NewWorld();
		AudioSource source = null;
		Engine.Build(() =>
		{
			GameObject go = new GameObject("Ambient");
			source = go.AddComponent<AudioSource>();
			source.clip = Resources.Load<AudioClip>("Sounds/Wind");
			source.playOnAwake = false;
			AmbientNoise noise = go.AddComponent<AmbientNoise>();
			// Equal minimum and maximum values fix the wait at 1 second and the pitch at 1.3, so
			// timing and pitch are deterministic.
			noise.minInterval = noise.maxInterval = 1f;
			noise.varyPitch = true; noise.pitchMin = noise.pitchMax = 1.3f;
		});
		// Frames add up, so the samples are taken after 45, 90, 150 and 210 frames. They should
		// read silent, playing, silent, playing: one play for each silent gap.
		bool[] playing = new int[] { 45, 45, 60, 60 }.Select(frames => { Engine.RunFrames(frames); return source.isPlaying; }).ToArray();
		Assert.Equal(new[] { false, true, false, true }, playing);
		Assert.Equal(1.3f, source.pitch);
	}
}
