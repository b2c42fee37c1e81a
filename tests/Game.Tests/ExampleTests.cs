/*
 * Runs plugin example scripts in an empty world made by Scenes.NewWorld and Engine.Build. The
 * tests drive frames, touches, keys and GUI buttons, then check the logs, GUI texts and objects
 * the scripts change. NewWorld routes log messages into the log and errors lists that the
 * profiling assertions read. Make creates a GameObject with the given components inside an
 * Engine.Build call. The particle test ends by using reflection to fill and compare every public
 * field of PlaygroundCache.
 */
using System;
using System.Linq;
using System.Reflection;
using BenchyInject;
using ParticlePlayground;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>The plugin examples: each builds the objects its script runs on and runs frames.</summary>
public class ExampleTests : HostTest
{
	GameObject Make(string name, params Type[] components)
	{
		GameObject go = null;
		// The build callback assigns the captured local, which is then returned.
		Engine.Build(() => go = new GameObject(name, components));
		return go;
	}

	void NewWorld()
	{
		Scenes.NewWorld();
		// Messages logged as LogType.Log go to log, and every other type goes to errors.
		Engine.Logged += (m, t) => (t == LogType.Log ? log : errors).Add(m);
	}

	static Camera MainCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		return cam.AddComponent<Camera>();
	}

	[Fact]
	public void BenchyTimesEachSectionNestedOnesTooAndTheProfilingExamplesRun()
	{
		NewWorld();
		// Three shared-call classes go on one object and the example classes on another. link
		// connects MonoBasedClass to TestMethod.
		Make("Shared", typeof(ManualTestSharedCallsA), typeof(ManualTestSharedCallsB), typeof(ManualTestSharedCallsC));
		GameObject examples = Make("Examples", typeof(BaseClassExampleMethodOverridingB), typeof(CallsFromAnotherClassA), typeof(CallsFromAnotherClassB),
			typeof(CallsFromAnotherClassC), typeof(MonoBasedClass), typeof(TestMethod), typeof(EnumTest));
		examples.GetComponent<MonoBasedClass>().link = examples.GetComponent<TestMethod>();
		Engine.RunFrames(3);

		// The extra two-space indent on the shared method's line marks it as logged one level
		// deeper than the top-level Update entry.
		Assert.Contains(log, l => l.StartsWith("Benchy: ManualTestSharedCallsB.Update "));
		Assert.Contains(log, l => l.StartsWith("Benchy:   ManualTestSharedCallsA.ThisIsASharedMethod "));
		Assert.Empty(errors);

		// Enter and Exit are paired in reverse order. Both sections are logged under ExampleTests,
		// the inner one indented and the outer one not.
		Profiler.Enter("Work", null);
		Profiler.Enter("Inner", this);
		Profiler.Exit("Inner", this);
		Profiler.Exit("Work", null);
		Assert.Contains(log, l => l.StartsWith("Benchy:   ExampleTests.Inner "));
		Assert.Contains(log, l => l.StartsWith("Benchy: ExampleTests.Work "));
	}

	[Fact]
	public void ParticlePlaygroundInkSnapshotsManipulatorsAndMovers()
	{
		NewWorld();
		PlaygroundParticlesC particles = null;
		GameObject control = null, rotator = null, mover = null;
		Engine.Build(() =>
		{
			MainCamera();
			new GameObject("Canvas").AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
			particles = new GameObject("Particles").AddComponent<PlaygroundParticlesC>();
			particles.snapshots.Add(new GameObject("Calm").AddComponent<PlaygroundSave>());
			particles.snapshots.Add(new GameObject("Storm").AddComponent<PlaygroundSave>());
			// The manipulator starts at strength 0, so any later rise comes from the touch.
			particles.manipulators.Add(new ManipulatorObjectC { strength = 0f });
			control = new GameObject("Control");
			particles.gameObject.AddComponent<PlaygroundInk>().controlTransform = control.transform;
			particles.gameObject.AddComponent<PlaygroundCycleSnapshots>();
			particles.gameObject.AddComponent<PlaygroundManipulatorStrength>();
			new GameObject("Scenes").AddComponent<PlaygroundScenes>();
			rotator = new GameObject("Rotator", typeof(PlaygroundAutoRotate));
			rotator.transform.position = new Vector3(5, 0, 0);
			mover = new GameObject("Mover");
			mover.AddComponent<PlaygroundPingPongMove>().moveLength = new Vector3(0, 2, 0);
			new GameObject("Next", typeof(PlaygroundNextSceneWithEnter));
		});
		Engine.RunFrames(2);
		// The snapshot cycler shows the first snapshot's name as a GUI text.
		Assert.Contains("Calm", Engine.GuiTexts);

		// Touches 64 pixels right of centre. The ink moves the control to positive x at z -0.5,
		// between 600 and 700 particles gather within 0.4 of it, and the manipulator strength
		// rises, then drops after release.
		Engine.Touch(new Vector2(Screen.width / 2f + 64, Screen.height / 2f));
		Engine.RunFrames(10);
		Assert.InRange(particles.particleCount, 600, 700);
		Assert.All(particles.particlePositions, p => Assert.True(Vector3.Distance(p, control.transform.position) < 0.4f));
		Assert.True(control.transform.position.x > 0.1f && Math.Abs(control.transform.position.z + 0.5f) < 0.01f);
		float strong = particles.manipulators[0].strength;
		Assert.InRange(strong, 0.5f, 3f);
		Engine.Untouch();
		Engine.RunFrames(20);
		Assert.True(particles.manipulators[0].strength < strong);

		// Pressing the button labelled with the current snapshot loads the next one, Storm, and
		// the scenes label follows.
		Engine.PressGuiButton("Calm");
		Engine.RunFrames(2);
		Assert.Equal("Storm", particles.loadedSnapshot.name);
		Assert.Equal("Particles: Storm", GameObject.Find("Scenes").GetComponent<PlaygroundScenes>().particlesLabel);
		Assert.Contains("Storm", Engine.GuiTexts);

		// The auto rotator keeps its distance of 5 from the origin while leaving the z = 0 plane.
		// The ping-pong mover stays between y 0.1 and its 2-unit length.
		Assert.Equal(5f, rotator.transform.position.magnitude, 3);
		Assert.True(rotator.transform.position.z != 0f);
		Assert.InRange(mover.transform.position.y, 0.1f, 2f);

		// Holding Return loads the splash screen.
		Engine.SetKey(KeyCode.Return, true);
		Engine.RunFrames(1);
		Assert.Equal("SplashScreen", Engine.LoadedScene);

		// Every public field is filled with a length-3 array and two entries are changed. Clone
		// must then return new arrays with equal contents for every field.
		PlaygroundCache cache = new PlaygroundCache();
		foreach (FieldInfo f in typeof(PlaygroundCache).GetFields())
			f.SetValue(cache, Array.CreateInstance(f.FieldType.GetElementType(), 3));
		cache.size[1] = 2f; cache.position[2] = Vector3.up;
		PlaygroundCache copy = cache.Clone();
		foreach (FieldInfo f in typeof(PlaygroundCache).GetFields())
		{
			Assert.NotSame(f.GetValue(cache), f.GetValue(copy));
			Assert.Equal((Array)f.GetValue(cache), (Array)f.GetValue(copy));
		}
	}

	[Fact]
	public void SequencesAndTheCutsceneExample()
	{
		NewWorld();
		USSequencer cutscene = null;
		GameObject body = null, pet = null;
		Engine.Build(() =>
		{
			cutscene = new GameObject("Cutscene").AddComponent<USSequencer>();
			cutscene.Duration = 2f;
			// The sequence autoplays after a 1 s delay, and the trigger box sits at z 3, on the
			// path the body takes when D is held.
			AutoPlaySequence auto = cutscene.gameObject.AddComponent<AutoPlaySequence>();
			auto.sequence = cutscene; auto.delay = 1f;
			cutscene.gameObject.AddComponent<AlterPlaybackForASequence>().sequence = cutscene;
			GameObject trigger = new GameObject("Trigger");
			trigger.AddComponent<BoxCollider>().isTrigger = true;
			trigger.transform.position = new Vector3(0, 0, 3);
			trigger.AddComponent<SequencePlainsTrigger>().sequence = cutscene;
			body = new GameObject("Body");
			body.AddComponent<BoxCollider>();
			body.AddComponent<Rigidbody>().useGravity = false;
			body.AddComponent<BasicCharacterControls>().cutscene = cutscene;
			new GameObject("Help", typeof(BasicCharacterControllerGUI));
			new GameObject("Lights", typeof(AmbientLightAdjuster));
			pet = new GameObject("CinematicPet");
			CinematicPet cinematic = pet.AddComponent<CinematicPet>();
			cinematic.petAnimation = pet.AddComponent<SmoothMoves.BoneAnimation>();
			cinematic.trail = pet.AddComponent<TrailRenderer>();
		});
		Engine.RunFrames(30);
		// After 30 frames the autoplay delay has not run out, yet AlterPlaybackForASequence has
		// already lowered the playback rate below 1.
		Assert.False(cutscene.IsPlaying);
		Assert.True(cutscene.PlaybackRate < 1f);
		Assert.Contains("W, A, S and D : Move Character.", Engine.GuiTexts);
		Assert.Equal(Color.red, RenderSettings.ambientLight);
		CinematicPet cine = pet.GetComponent<CinematicPet>();
		// CinematicPet starts on the Wait clip with its trail off. Jump and ActivateTrail switch
		// to Jump_New and a 2 s trail on the next frame.
		Assert.Equal("Wait", cine.petAnimation.currentClip);
		Assert.False(cine.trail.enabled);
		cine.Jump();
		cine.ActivateTrail();
		Engine.RunFrames(1);
		Assert.Equal("Jump_New", cine.petAnimation.currentClip);
		Assert.True(cine.trail.enabled && cine.trail.time == 2f);

		// Holding D moves the body along +z until the cutscene is playing. Then, with its velocity
		// cleared and D still held, the body stays in place.
		Engine.SetKey(KeyCode.D, true);
		Engine.RunFrames(20);
		Assert.True(body.transform.position.z > 0.01f);
		Engine.RunFrames(15);
		Assert.True(cutscene.IsPlaying);
		Vector3 held = body.transform.position;
		body.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Engine.RunFrames(5);
		Assert.Equal(held, body.transform.position);

		Engine.SetKey(KeyCode.D, false);
		// Stopping the sequence, moving the body to the origin and then into the trigger at z 3
		// starts it again.
		cutscene.Stop();
		body.transform.position = Vector3.zero;
		body.transform.position = new Vector3(0, 0, 3);
		Engine.RunFrames(2);
		Assert.True(cutscene.IsPlaying);
	}

	[Fact]
	public void LanguagesSpriteAnimationTilesScalingAndPooledParticles()
	{
		NewWorld();
		UIPopupList popup = null;
		tk2dUISpriteAnimator animator = null;
		GameObject scaled = null;
		// Registers the Sparks prefab so the spawner can create copies through the Effects pool.
		Engine.RegisterPrefab("Sparks", () => new GameObject("Sparks", typeof(ParticleSystem)));
		Engine.Build(() =>
		{
			MainCamera();
			// LanguageSelection fills its popup with the languages, and setting the popup value
			// switches Localization.language.
			popup = new GameObject("Languages", typeof(LanguageSelection)).GetComponent<UIPopupList>();
			animator = new GameObject("Animator").AddComponent<tk2dUISpriteAnimator>();
			scaled = new GameObject("Scaled");
			scaled.AddComponent<BoxCollider>();
			XScaleModifayer x = scaled.AddComponent<XScaleModifayer>();
			x.XMaxSize = 10; x.calulateStartOnly = true;
			PoolManager.Pools.Create("Effects");
			ReallySimpleParticleSpawner spawner = new GameObject("Spawner").AddComponent<ReallySimpleParticleSpawner>();
			spawner.poolName = "Effects"; spawner.prefab = Engine.Prefab("Sparks").GetComponent<ParticleSystem>(); spawner.spawnInterval = 0.5f;
		});
		Engine.RunFrames(1);
		Assert.Equal(new[] { "English", "Deutsch" }, popup.items);
		Assert.Equal("English", popup.value);
		popup.value = "Deutsch";
		Assert.Equal("Deutsch", Localization.language);

		// With time scale 0, these 60 frames still advance the sprite clip to 61/60 s: the one
		// earlier frame plus these 60, at 1/60 s each, so the animator runs on unscaled time.
		Time.timeScale = 0f;
		Engine.RunFrames(60);
		Assert.Equal(61f / 60f, animator.ClipTimeSeconds, 3);
		Time.timeScale = 1f;

		Assert.Equal(64f, PreviewScreenUtil.getObjectBounds(scaled).width, 0);

		// After 60 more frames at a 0.5 s spawn interval, three ParticleSystem objects are live.
		Engine.RunFrames(60);
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Length);
	}
}
