/*
 * Plays levels and moves the pet onto hazards, clouds, a trampoline, a whirlwind and the goal
 * star, then checks what each does to the pet, the camera and a level reset. Falling starts a
 * level and taps so play begins. SplatOn drops the pet onto a point, waits out the splat and the
 * reload, and taps again, so one test can try several hazards in a row. Later tests cover
 * tutorials, the follow camera, sky and backgrounds, menu layout, cannon bullets and dirt erasing
 * on a tall screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests : HostTest
{
	/// <summary>
	/// Starts the given level, taps and checks that the pet is in the Idle state the tap leads to.
	/// </summary>
	Pet Falling(string world = "plains", int index = 0)
	{
		Pet pet = StartLevel(world, index);
		Run("tap", "frames 2");
		Assert.Equal(Pet.CurrentState.Idle, pet.currentState);
		return pet;
	}

	/// <summary>
	/// Expects a splat on the frame after the move, then the Waiting state 70 frames later with the
	/// score back at 0 and normal time scale. It then taps to play again, and callers check what
	/// the reload restored.
	/// </summary>
	void SplatOn(Pet pet, Vector3 at)
	{
		pet.transform.position = at;
		Run("frames 1");
		Assert.Equal(Pet.CurrentState.Splat, pet.currentState);
		Run("frames 70");
		Assert.Equal(Pet.CurrentState.Waiting, pet.currentState);
		Assert.Equal(0, pet.score);
		Assert.Equal(1f, Time.timeScale);
		Run("frames 20", "tap", "frames 2");
	}

	[Fact]
	public void HazardsSplatThePetOnContactAndTheReloadPutsThemBack()
	{
		Pet pet = Falling();
		// Touching the coin adds 100, which the next splat resets.
		pet.transform.position = Find<Coin>("Coin1").transform.position;
		Run("frames 1");
		Assert.Equal(100, pet.score);
		Bomb bomb = Find<Bomb>("Bomb");
		// Moving near the bomb at (3, -8) sets it dropping below -10. After the splat, the reload
		// puts it back at (4, -10) with its animation shown and the coin's collider enabled again.
		pet.transform.position = new Vector3(3, -8, 0);
		Run("frames 3");
		Assert.True(bomb.transform.position.y < -10f);
		SplatOn(pet, bomb.transform.position + Vector3.up);
		Assert.Equal(new Vector3(4, -10, 0), bomb.transform.position);
		Assert.True(bomb.animationRoot.activeSelf);
		Assert.True(Find<Coin>("Coin1").coinCollider.enabled);

		// The sun moves and stays between 1.4 and 2.2 away from (-4, -20).
		Transform sun = GameObject.Find("Sun").transform;
		Vector3 sunStart = sun.position;
		Run("frames 10");
		Assert.NotEqual(sunStart, sun.position);
		Assert.InRange(Vector3.Distance(sun.position, new Vector3(-4, -20, 0)), 1.4f, 2.2f);
		SplatOn(pet, sun.position);

		// The airplane leaves x 3 and banks. After the splat it is back between x 3 and 6 and
		// still active.
		Airplane plane = Find<Airplane>("Airplane");
		Run("frames 60");
		Assert.NotEqual(3f, plane.transform.position.x);
		Assert.Equal("flying_banking", plane.boneAnimation.currentClip);
		SplatOn(pet, plane.transform.position);
		Assert.InRange(plane.transform.position.x, 3f, 6f);
		Assert.True(plane.isActive);

		Cannon cannon = Find<Cannon>("Cannon");
		// Waits up to 200 frames for the first bullet. After the splat the cannon still holds a
		// single bullet.
		for (int i = 0; i < 200 && cannon.bullets.Count == 0; i++) Run("frames 1");
		Bullet bullet = cannon.bullets.Single();
		Assert.False(bullet.canFire);
		Assert.True(bullet.transform.position.y > -33f);
		SplatOn(pet, bullet.transform.position);
		Assert.Single(cannon.bullets);
	}

	[Fact]
	public void CloudsVanishWhenPassedAndComeBackOnResetAndStormCloudsChaseAndStrike()
	{
		Pet pet = Falling();
		Cloud cloud = Find<Cloud>("Cloud");
		// Passing through a cloud turns off its mesh and collider at once, and the whole object
		// within 30 frames.
		pet.transform.position = cloud.transform.position;
		Run("frames 2");
		Assert.False(cloud.obstacleMesh.enabled || cloud.cloudCollider.enabled);
		Run("frames 30");
		Assert.False(cloud.gameObject.activeSelf);

		StormCloud storm = Find<StormCloud>("StormCloud");
		Vector3 stormStart = storm.transform.position;
		// Places the pet down and to the left of the storm and pins it there with Still and
		// canMove false. The storm then adds the pet to its pets and moves down and left.
		pet.transform.position = stormStart + new Vector3(-1.5f, -1.5f, 0);
		pet.currentState = Pet.CurrentState.Still;
		pet.canMove = false;
		Run("frames 200");
		Assert.Contains(pet, storm.pets);
		Assert.True(storm.transform.position.x < stormStart.x && storm.transform.position.y < stormStart.y);
		GameObject bolt = GameObject.Find("Lightning(Clone)");
		for (int i = 0; i < 200 && bolt == null; i++) { Run("frames 1"); bolt = GameObject.Find("Lightning(Clone)"); }
		// The lightning clone is stretched so its y scale equals the distance to the pet, and
		// turned so its local down points at the pet.
		Vector3 toPet = pet.transform.position - bolt.transform.position;
		Assert.Equal(toPet.magnitude, bolt.transform.localScale.y, 3);
		Assert.True(Vector3.Distance(toPet.normalized, bolt.transform.rotation * Vector3.down) < 0.01f);
		Run("frames 31");
		// Unity's bool conversion is false for a destroyed object, so this checks that the bolt is
		// gone, with tempLightnings emptied too.
		Assert.False(bolt);
		Assert.Empty(storm.tempLightnings);

		// Retrying from pause brings the cloud back and returns the storm to within 0.1 of its
		// start.
		pet.currentState = Pet.CurrentState.Idle;
		Run("click PauseButton", "click PauseRetryButton");
		Assert.True(cloud.gameObject.activeSelf && cloud.obstacleMesh.enabled && cloud.cloudCollider.enabled);
		Assert.True(Vector3.Distance(stormStart, storm.transform.position) < 0.1f);
	}

	[Fact]
	public void TheTrampolinePushesThePetUpAndSidewaysUntilTheBounceEnds()
	{
		Pet pet = Falling();
		Trampoline trampoline = Find<Trampoline>("Trampoline");
		// Lands the pet up and right of the trampoline. Within 10 frames it is pushed 0.5 to 3
		// units up and to the right, and 40 frames later it is falling again.
		pet.transform.position = trampoline.transform.position + new Vector3(1.2f, 1.4f, 0);
		Run("frames 2");
		Vector3 hit = pet.transform.position;
		Run("frames 10");
		Assert.InRange(pet.transform.position.y, hit.y + 0.5f, hit.y + 3f);
		Assert.True(pet.transform.position.x > hit.x);
		Assert.True(trampoline.audioSource.isPlaying);
		Run("frames 30");
		float y = pet.transform.position.y;
		Run("frames 10");
		Assert.True(pet.transform.position.y < y);
	}

	[Fact]
	public void AWhirlWindSplatsDirtOnTheScreenThatATouchWipesAndTheResetClears()
	{
		Pet pet = Falling();
		GameObject whirl = GameObject.Find("WhirlWind");
		pet.transform.position = whirl.transform.position;
		Run("frames 2");
		// Hitting the whirlwind creates the DirtSplat singleton. After 40 frames its 256 by 256
		// texture has visible pixels and the wipe tutorial plays.
		DirtSplat dirt = DirtSplat.Singleton;
		Assert.NotNull(dirt);
		Run("frames 40");
		Texture2D texture = (Texture2D)dirt.dirtRenderer.material.mainTexture;
		// Index i = x + 256 * y of every pixel whose alpha is above 0.
		int[] stamps = Enumerable.Range(0, 256 * 256).Where(i => texture.GetPixel(i % 256, i / 256).a > 0).ToArray();
		Assert.NotEmpty(stamps);
		Assert.True(Find<Tutorial>("Tutorial").anim.IsPlaying("Tutorial_Wipe"));

		// Maps each pixel onto a 640 by 960 screen, one unit in. For example, pixel (128, 10)
		// becomes a touch at (321, 38.5). Every stamped pixel must then be clear, and after 90
		// frames the dirt colour has faded to alpha 0.
		foreach (int i in stamps)
			Run("touch " + (i % 256 * 640 / 256f + 1) + " " + (i / 256 * 960 / 256f + 1));
		Run("untouch");
		Assert.All(stamps, i => Assert.Equal(0f, texture.GetPixel(i % 256, i / 256).a));
		Run("frames 90");
		Assert.Equal(0f, dirt.dirtRenderer.material.GetColor("_Color").a);

		// Leaving the whirlwind and entering it again before a retry must leave no dirt showing,
		// and the reset keeps the same singleton.
		pet.transform.position = whirl.transform.position + Vector3.up * 6;
		Run("frames 2");
		pet.transform.position = whirl.transform.position;
		Run("frames 20", "click PauseButton", "click PauseRetryButton");
		Assert.Equal(0f, dirt.dirtRenderer.material.GetColor("_Color").a);
		Assert.Same(dirt, DirtSplat.Singleton);
	}

	[Fact]
	public void TutorialsShowWhileWaitingAndWhenTriggered()
	{
		Pet pet = StartLevel("plains", 0);
		Tutorial tutorial = Find<Tutorial>("Tutorial");
		// The tap tutorial shows while waiting and hides on the tap. The tilt tutorial shows 30
		// frames later and hides after 130 more.
		Assert.True(tutorial.tutorialAnimation.activeSelf && tutorial.anim.IsPlaying("Tutorial_Tap"));
		Run("tap", "frames 5");
		Assert.False(tutorial.tutorialAnimation.activeSelf);
		Run("frames 30");
		Assert.True(tutorial.tutorialAnimation.activeSelf && tutorial.anim.IsPlaying("Tutorial_Tilt"));
		Run("frames 130");
		Assert.False(tutorial.tutorialAnimation.activeSelf);
	}

	[Fact]
	public void TheFollowCameraFollowsZoomsOnASplatAndTracksTheWalls()
	{
		Pet pet = Falling();
		Run("frames 30");
		CameraFollow cam = CameraFollow.Singleton;
		// The camera stays followDistance below the pet at x 0. Both wall checks see a wall, and
		// the left check's wall x matches its own position.
		Assert.Equal(pet.transform.position.y - cam.followDistance, cam.transform.position.y, 3);
		Assert.Equal(0f, cam.transform.position.x);
		Assert.True(cam.leftCheck.wallInRect && cam.rightCheck.wallInRect);
		Assert.Equal(cam.leftCheck.transform.position.x, cam.leftCheck.wallXPos);

		// A linear two-second pan curve makes the splat zoom slow enough to catch below 80 after
		// 10 frames. After 70 more it is back at 80, with the camera in its follow place.
		cam.panCurve = AnimationCurve.Linear(0, 0, 2f, 1);
		pet.currentState = Pet.CurrentState.Splat;
		Run("frames 10");
		Assert.True(cam.cam.fieldOfView < 80f);
		Run("frames 70");
		Assert.Equal(80f, cam.cam.fieldOfView);
		Assert.Equal(0f, cam.transform.position.x);
		Assert.Equal(pet.transform.position.y - cam.followDistance, cam.transform.position.y, 3);
	}

	[Fact]
	public void SkiesBackgroundsAndCloudsMoveOnTheirOwn()
	{
		// Level 11 of plains is unlocked in saved prefs before the level loads.
		SavePrefs(() => MenuPrefs.SetLevelUnlock("plains", 11));
		Pet pet = StartLevel("plains", 11);
		FollowSky sky = Find<FollowSky>("FollowSky");
		Transform camera = CameraFollow.Singleton.transform;
		Transform background = camera.Find("Background");
		Vector2 offset = background.renderer.materials[0].mainTextureOffset;
		Run("tap", "frames 150");
		Assert.Equal(3f, pet.originalFallSpeed);
		// The sky sits followDistance below the camera and 15 forward, plays its audio and fades
		// in its second sprite. The background follows the camera's y and scrolls its texture
		// offset.
		Assert.Equal(camera.position - Vector3.up * sky.followDistance + Vector3.forward * 15, sky.transform.position);
		Assert.True(sky.audioSource.isPlaying);
		Assert.True(sky.spriteRenderer2.color.a > 0f);
		Assert.Same(sky.sprites[1], sky.spriteRenderer2.sprite);
		Assert.Equal(camera.position.y, background.position.y);
		Assert.NotEqual(offset, background.renderer.materials[0].mainTextureOffset);

		// The loop cloud is right of x -10. The random cloud has a y scale between 0.5 and 1.5 and
		// moves level, with origin and goal at the same y.
		CloudMovement loop = Find<CloudMovement>("LoopCloud"), random = Find<CloudMovement>("RandomCloudCloud");
		Assert.True(loop.transform.position.x > -10f);
		Assert.InRange(random.transform.localScale.y, 0.5f, 1.5f);
		Assert.Equal(random.origin.y, random.goal.y);

		// A touch enables the finger trail, which is kept at the camera's y.
		Run("touch 320 480", "frames 1", "untouch");
		Transform trail = camera.Find("FingerTrail");
		Assert.True(trail.GetComponent<TrailRenderer>().enabled);
		Assert.Equal(camera.position.y, trail.position.y, 2);

		// The star's shine keeps changing scale.
		Transform shine = GameObject.Find("MainStar/Shine").transform;
		float scale = shine.localScale.x;
		Run("frames 5");
		Assert.NotEqual(scale, shine.localScale.x);

		// With a 1 s delay the loop cloud stays put for 30 frames and has moved after 70.
		loop.delay = true;
		loop.delayTime = 1f;
		Vector3 held = loop.transform.position;
		Run("frames 30");
		Assert.Equal(held, loop.transform.position);
		Run("frames 40");
		Assert.NotEqual(held, loop.transform.position);

		DayNightSky day = Find<DayNightSky>("DayNightSky");
		// Even without its UI sprite, the day-night sky still recolours its base sky.
		day.uiSprite = null;
		day.baseSky.color = Color.white;
		Run("frames 5");
		Assert.NotEqual(Color.white, day.baseSky.color);

		// Reaching the star wins and stops the sky audio, which is still stopped a frame later.
		pet.transform.position = shine.position;
		Run("frames 2");
		Assert.Equal(Pet.CurrentState.Win, pet.currentState);
		Assert.False(sky.audioSource.isPlaying);
		Run("frames 1");
		Assert.False(sky.audioSource.isPlaying);
	}

	[Fact]
	public void SnowFollowsTheCameraInTheIceWorld()
	{
		// Unlocks the ice world and its first level. The snow then sits 5 below the camera at z 0
		// and carries an audio source.
		SavePrefs(() => { MenuPrefs.SetWorldUnlock("ice"); MenuPrefs.SetLevelUnlock("ice", 0); });
		Pet pet = StartLevel("ice", 0);
		Run("tap", "frames 60");
		Transform snow = GameObject.Find("ambient").transform, camera = CameraFollow.Singleton.transform;
		Assert.Equal(new Vector3(camera.position.x, camera.position.y - 5f, 0), snow.position);
		Assert.True(snow.GetComponent<AudioSource>() != null);
	}

	[Fact]
	public void TheMenuFitsTheScreenAndThePageDotsFollowThePages()
	{
		StartAtMainMenu();
		// Menu layout values on the default screen. The viewport camera covers only part of the
		// width.
		Assert.Equal(-280f, GameObject.Find("WorldBackButton").transform.localPosition.x);
		Assert.Equal(1800f, Find<UIPanel>("PetScrollView").baseClipRegion.z);
		Assert.Equal(new Vector4(0, 0, 400, 300), Find<UIPanel>("CharChooserGUI").clipRange);
		Rect rect = Find<Camera>("ViewportCamera").rect;
		Assert.True(rect.width > 0f && rect.width < 1f);

		Transform worlds = GameObject.Find("Worlds").transform;
		// Scrolled far left, the worlds put the page dot at -81. Pushed right past the start, they
		// are back at 0 a frame later.
		worlds.localPosition = new Vector3(-2000, 0, 0);
		Run("frames 1");
		Assert.Equal(-81f, GameObject.Find("PageDot").transform.localPosition.x);
		worlds.localPosition = new Vector3(500, 0, 0);
		Run("frames 1");
		Assert.Equal(0f, worlds.localPosition.x);

		Transform colors = GameObject.Find("ColorPanel").transform;
		// Scrolling the colour panel far left moves its dot to 81.
		colors.localPosition = new Vector3(-2000, colors.localPosition.y, 0);
		Run("frames 1");
		Assert.Equal(81f, GameObject.Find("ColorDot").transform.localPosition.x);

		// A world dot centres its own world.
		Run("click IceWorldDot");
		Assert.Equal("IceWorld", Find<UICenterOnChild>("Worlds").centeredObject.name);
	}

	[Fact]
	public void BulletReuseDirtErasingAndPanLimitsByAspect()
	{
		Pet pet = StartAtMainMenu();
		// On a 1080 by 1920 screen the pan limit is 3.7.
		Engine.SetScreenSize(1080, 1920);
		Run("click PlainsButton", "frames 40", "click plains0", "frames 20", "tap", "frames 2");
		Assert.Equal(3.7f, CameraFollow.Singleton.maxPan, 3);

		Cannon cannon = Find<Cannon>("Cannon");
		Run("frames 300");
		// After 300 frames the cannon still holds a single bullet.
		Assert.Single(cannon.bullets);

		// At 4 shots per second the cannon animation plays at speed 2.
		cannon.fireRatePerSecond = 4f;
		Run("frames 150");
		Assert.Equal(2f, cannon.cannonAnimation["Cannon"].speed);

		// Enters, leaves and re-enters the whirlwind to get dirt, then paints the whole texture
		// red so the erased area can be measured.
		Vector3 whirl = GameObject.Find("WhirlWind").transform.position;
		pet.transform.position = whirl;
		Run("frames 1");
		pet.transform.position = whirl + Vector3.up * 6;
		Run("frames 1");
		pet.transform.position = whirl;
		Run("frames 45");
		Texture2D texture = (Texture2D)DirtSplat.Singleton.dirtRenderer.material.mainTexture;
		for (int x = 0; x < 256; x++) for (int y = 0; y < 256; y++) texture.SetPixel(x, y, Color.red);
		// A touch at the screen centre clears pixel (128, 128) and the point 63 pixels away
		// diagonally. Points 70 pixels away along one axis stay opaque.
		Run("touch 540 960", "untouch");
		Assert.Equal(0f, texture.GetPixel(128, 128).a);
		Assert.Equal(0f, texture.GetPixel(128 - 63, 128 + 63).a);
		Assert.Equal(1f, texture.GetPixel(128 - 70, 128).a);
		Assert.Equal(1f, texture.GetPixel(128, 128 + 70).a);
	}
}
