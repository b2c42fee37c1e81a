/*
 * Builds the OnGUI prototypes, touch handling and helper classes by hand inside Engine.Build, then
 * checks what each draws, sends, loads or returns. Recorder sits on objects to log the messages
 * sent to them, and Make wraps a new GameObject in Engine.Build and hands it back. Private fields
 * such as ScrollBox's item list and SwipeEvent's swipe flag are read through reflection. Failed
 * scene loads show up in errors, so those asserts check which scene a handler asked for.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Receives the messages that the prototypes send.</summary>
public class Recorder : MonoBehaviour
{
	public List<string> received = new List<string>();
	/// <summary>
	/// Logs the hit collider's name so the test can tell which object the touch landed on.
	/// </summary>
	void OnTouched(RaycastHit hit) { received.Add("OnTouched " + hit.collider.name); }
	void OnTouchedDrag(DragSummary drag) { received.Add("OnTouchedDrag"); }
	void OnTouchedUp() { received.Add("OnTouchedUp"); }
	void Ping() { received.Add("Ping"); }
	void Pong() { received.Add("Pong"); }
}

/// <summary>The OnGUI prototypes and the helpers.</summary>
public class PrototypeTests : HostTest
{
	/// <summary>
	/// The object is assigned inside the Engine.Build callback and read after that call returns.
	/// </summary>
	GameObject Make(string name, params System.Type[] components)
	{
		GameObject go = null;
		Engine.Build(() => go = new GameObject(name, components));
		return go;
	}

	[Fact]
	public void TheScrollBoxSendsTheClickedItemsFunctionAndTheLevelItemKeepsItsLevel()
	{
		Pet pet = StartLevel("plains", 0);
		Level level = Find<Level>("Level");
		Texture2D levelIcon = new Texture2D(1, 1) { name = "LevelIcon" }, partIcon = new Texture2D(1, 1) { name = "PartIcon" };
		GameObject levelItem = null;
		Engine.Build(() =>
		{
			levelItem = new GameObject("LevelItem");
			levelItem.AddComponent<GUITexture>().texture = levelIcon;
			LevelScrollItem item = levelItem.AddComponent<LevelScrollItem>();
			item.level = level; item.levelManager = Find<LevelManager>("LevelManager");
			GameObject part = new GameObject("PartItem");
			part.AddComponent<GUITexture>().texture = partIcon;
			part.AddComponent<PartCategory>();
			ScrollBox box = new GameObject("ScrollBox").AddComponent<ScrollBox>();
			box.guiStyle = new GUISkin();
			box.itemSizeX = 100; box.itemSizeY = 60;
			box.scrollRect = new Rect(0, 0, 400, 400);
			box.scrollBoxObjects = new List<GameObject> { part, levelItem, new GameObject("Text1"), new GameObject("Text2") };
		});
		Run("frames 1");
		// Items are drawn in list order, and the two plain objects, which have no texture, show as
		// empty strings.
		Assert.Equal(new[] { "PartIcon", "LevelIcon", "", "" }, Engine.GuiTexts);
		var items = (System.Collections.IList)typeof(ScrollBox).GetField("scrollItems", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<ScrollBox>("ScrollBox"));
		// With 100 by 60 items in a 400-wide rect, three go in a row starting at y 60, and the
		// fourth wraps to x 0, y 120.
		Assert.Equal(new[] { new Rect(0, 60, 100, 60), new Rect(100, 60, 100, 60), new Rect(200, 60, 100, 60), new Rect(0, 120, 100, 60) }, items.Cast<ScrollItem>().Select(i => i.itemRect));
		// playerPet refers to the level's pet even though the test never sets it.
		Assert.Same(pet, levelItem.GetComponent<LevelScrollItem>().playerPet);

		Run("click LevelIcon");
		// The level item asks for a scene named Game, which fails and is logged as an error.
		Assert.Contains(errors, e => e.StartsWith("Level 'Game' (-1) couldn't be loaded"));
		// The Level and LevelManager objects outlive the load of the splash scene.
		Engine.LoadScene("SplashScreen");
		Assert.NotNull(GameObject.Find("Level"));
		Assert.NotNull(GameObject.Find("LevelManager"));
	}

	[Fact]
	public void GuiMenusLoadTheirScenesAndTheConfirmMenuAnswers()
	{
		Scenes.NewWorld();
		// Logs are captured here by hand because this test doesn't call Start.
		Engine.Logged += (m, t) => (t == LogType.Error ? errors : log).Add(m);
		Make("GameOver", typeof(GameOver));
		Engine.RunFrames(1);
		// Retry asks for the scene 'Game Test', which fails and logs an error, while Quit loads
		// MainMenu.
		Engine.PressGuiButton("Retry");
		Engine.RunFrames(1);
		Assert.Contains(errors, e => e.StartsWith("Level 'Game Test' (-1)"));
		Engine.PressGuiButton("Quit");
		Engine.RunFrames(1);
		Assert.Equal("MainMenu", Engine.LoadedScene);

		Make("Alpha", typeof(AlphaMenu));
		Engine.LoadScene("SplashScreen");
		// The menu built after the splash load switches to MainMenu somewhere between 25 and 35
		// frames later.
		Make("Alpha", typeof(AlphaMenu));
		Engine.RunFrames(25);
		Assert.Equal("SplashScreen", Engine.LoadedScene);
		Engine.RunFrames(10);
		Assert.Equal("MainMenu", Engine.LoadedScene);

		GameObject controls = Make("Controls", typeof(ControlsMenu));
		controls.GetComponent<ControlsMenu>().buttonClick = Resources.Load<AudioClip>("Sounds/Click");
		// A touch plays the click clip and asks for the CharacterCreation scene.
		Engine.Touch(Vector2.zero);
		Engine.RunFrames(1);
		Engine.Untouch();
		Assert.True(controls.audio.isPlaying);
		Assert.Contains(errors, e => e.StartsWith("Level 'CharacterCreation' (-1)"));

		ConfirmMenu menu = null;
		Engine.Build(() =>
		{
			menu = new GameObject("Confirm").AddComponent<ConfirmMenu>();
			menu.panel = new GameObject("Panel");
			menu.messageLabel = menu.panel.AddComponent<UILabel>();
			menu.yesButton = new GameObject("Yes");
			menu.yesButton.AddComponent<ConfirmMenuButton>().confirmMenu = menu;
			menu.noButton = new GameObject("No");
			ConfirmMenuButton no = menu.noButton.AddComponent<ConfirmMenuButton>();
			no.confirmMenu = menu; no.buttonType = ConfirmMenuButton.ButtonType.No;
		});
		menu.ShowConfirmMenu(ConfirmMenu.MenuType.YN, "Sure?");
		Assert.Equal("Sure?", menu.messageLabel.text);
		// After Yes, the coroutine's first value is 1 and the panel is hidden.
		Commands.Run("click Yes");
		Assert.Equal(1, menu.ShowYN().Cast<int>().First());
		Assert.False(menu.panel.activeSelf);
		menu.ShowConfirmMenu(ConfirmMenu.MenuType.YN, "Again?");
		// Before any answer, the first value is null, and the panel and its No button are shown.
		Assert.Null(menu.ShowYN().Cast<object>().First());
		Assert.True(menu.panel.activeSelf && menu.noButton.activeSelf);
		Commands.Run("click No");
		// After No, the values are 0 and then null.
		Assert.Equal(new object[] { 0, null }, menu.ShowYN().Cast<object>());
	}

	[Fact]
	public void SlidersColourPickerAndToolBoxWorkOnTheCurrentPart()
	{
		Pet pet = StartAtMainMenu();
		PetPart part = GameObject.Find("Pug Atlas_Ear").GetComponent<PetPart>();
		Sliders sliders = null;
		UISlider pitch = null;
		Engine.Build(() =>
		{
			GameObject go = new GameObject("Sliders");
			sliders = go.AddComponent<Sliders>();
			sliders.currentPart = part;
			foreach (string s in new[] { "v", "h", "rot", "scale", "red", "green", "blue" })
				typeof(Sliders).GetField(s + "Slider").SetValue(sliders, new GameObject(s).AddComponent<UISlider>());
			PitchSlider pitchSlider = go.AddComponent<PitchSlider>();
			pitchSlider.pet = pet;
			pitchSlider.slider = pitch = new GameObject("Pitch").AddComponent<UISlider>();
			pitch.onChange.Add(new EventDelegate(pitchSlider, "PitchValueChange"));
		});
		Run("click Pug Atlas_Ear");
		// The horizontal slider moves both ears as mirror images: 0.51 on the right and -0.51 on
		// the left.
		sliders.hSlider.sliderValue = 0.5f;
		Run("frames 1");
		sliders.hSlider.sliderValue = 1f;
		Run("frames 1");
		Assert.Equal(0.51f, Bone(pet, "EarR").transform.localPosition.x, 3);
		Assert.Equal(-0.51f, Bone(pet, "EarL").transform.localPosition.x, 3);
		// A rotation slider at 0.75 turns the right ear to 347.5 degrees, which is -12.5, and the
		// left ear to +12.5.
		sliders.rotSlider.sliderValue = 0.75f;
		Run("frames 1");
		Assert.Equal(347.5f, Bone(pet, "EarR").transform.rotation.eulerAngles.z, 1);
		Assert.Equal(12.5f, Bone(pet, "EarL").transform.rotation.eulerAngles.z, 1);
		sliders.redSlider.sliderValue = 0.25f;
		Run("frames 1");
		Assert.Equal(0.25f, pet.GetPetPart("EarR").red);
		// CatPressed sets the blue slider from the current part's colour.
		sliders.CatPressed();
		Assert.Equal(part.color.b, sliders.blueSlider.sliderValue);
		// The pitch slider's change event passes its value straight to the pet's pitch.
		pitch.value = 0.7f;
		Assert.Equal(0.7f, pet.petPitch);

		ColorPicker.currentPart = part;
		Engine.Build(() =>
		{
			ColorPicker picker = new GameObject("Picker").AddComponent<ColorPicker>();
			picker.red = 0.1f; picker.green = 0.2f; picker.blue = 0.3f;
			ToolBox tools = new GameObject("ToolBox").AddComponent<ToolBox>();
			tools.background = new Texture2D(1, 1) { name = "Background" };
			tools.horIcon = new Texture2D(1, 1) { name = "Hor" }; tools.verIcon = new Texture2D(1, 1) { name = "Ver" };
			tools.rotIcon = new Texture2D(1, 1) { name = "Rot" }; tools.scaleIcon = new Texture2D(1, 1) { name = "Scale" };
		});
		// One frame with the colour picker applies its green to the current part, and the toolbox
		// draws its background and then its four icons in that order.
		Run("frames 1");
		Assert.Equal(0.2f, pet.GetPetPart("EarL").green);
		Assert.Equal(new[] { "Background", "Hor", "Ver", "Rot", "Scale" }, Engine.GuiTexts);
	}

	[Fact]
	public void TouchesSwipesMessagesAndTheLoadingButton()
	{
		Scenes.NewWorld();
		Recorder head = null, other = null;
		SwipeEvent swipe = null;
		Engine.Build(() =>
		{
			GameObject cam = new GameObject("Camera");
			cam.transform.position = new Vector3(0, 0, -10);
			new GameObject("Touch").AddComponent<TouchManager>().touchCamera = cam.AddComponent<Camera>();
			GameObject bone = new GameObject("Head");
			bone.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
			head = bone.AddComponent<Recorder>();
			swipe = new GameObject("Swipe").AddComponent<SwipeEvent>();
			other = new GameObject("Other").AddComponent<Recorder>();
			Transmitter t = new GameObject("Transmitter").AddComponent<Transmitter>();
			t.gameObjects = new List<GameObject> { head.gameObject, other.gameObject };
			t.message = "Pong";
			GameObject loading = new GameObject("LoadingButton");
			LoadingButton b = loading.AddComponent<LoadingButton>();
			b.levelTheme = "ice"; b.loadLevel = "ice4";
		});
		Engine.RunFrames(1);
		// A press at the screen centre hits the 2 by 2 Head collider at the origin, seen by the
		// camera 10 units back; the press is then dragged 300 pixels and released.
		Engine.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		Engine.SetMouseButton(0, true);
		Engine.RunFrames(1);
		Engine.SetMousePosition(new Vector3(Screen.width / 2f + 300, Screen.height / 2f, 0));
		Engine.RunFrames(3);
		Engine.SetMouseButton(0, false);
		Engine.RunFrames(2);
		Assert.Equal("OnTouched Head", head.received[0]);
		Assert.Contains("OnTouchedDrag", head.received);
		Assert.Equal("OnTouchedUp", head.received.Last());
		Assert.NotNull(head.GetComponent<PetPart>());
		Engine.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		for (int i = 0; i < 12; i++)
		{
			Engine.SetMouseButton(0, true);
			Engine.RunFrames(1);
			Engine.SetMouseButton(0, false);
			Engine.RunFrames(1);
		}
		// Each of the 12 press-release pairs adds one OnTouchedUp, making 13 with the first drag;
		// a touch through the touch API then gives the 14th.
		Assert.Equal(13, head.received.Count(r => r == "OnTouchedUp"));
		Engine.Touch(new Vector2(Screen.width / 2f, Screen.height / 2f));
		Engine.RunFrames(2);
		Engine.Untouch();
		Engine.RunFrames(1);
		Assert.Equal(14, head.received.Count(r => r == "OnTouchedUp"));

		Engine.Touch(new Vector2(Screen.width / 2f, Screen.height / 2f));
		Engine.RunFrames(1);
		FieldInfo couldBeSwipe = typeof(SwipeEvent).GetField("couldBeSwipe", BindingFlags.Instance | BindingFlags.NonPublic);
		// A touch that stays put may still be a swipe, but moving it 300 pixels in one frame
		// clears that flag.
		Assert.True((bool)couldBeSwipe.GetValue(swipe));
		Engine.Touch(new Vector2(Screen.width / 2f + 300, Screen.height / 2f));
		Engine.RunFrames(1);
		Assert.False((bool)couldBeSwipe.GetValue(swipe));
		Engine.Untouch();

		GameObject.Find("Transmitter").GetComponent<Transmitter>().TransmitMessage("Ping");
		// A named message goes to every listed object, and a null message falls back to the
		// message field, Pong.
		GameObject.Find("Transmitter").GetComponent<Transmitter>().TransmitMessage(null);
		Assert.Equal(new[] { "Ping", "Pong" }, other.received);

		Commands.Run("click LoadingButton");
		Assert.Equal("ice4", LoadingScreen.loadLevel);
		Assert.Equal("ice", LoadingScreen.levelTheme);
	}

	[Fact]
	public void HelpersFormatHashConvertPlaceAndCache()
	{
		Scenes.NewWorld();
		// 65.257 s is 1 min 5.257 s, shown as 01:05.26, and 93784.5 s is 1 day, 2 h, 3 min and 4.5
		// s.
		Assert.Equal("01:05.26", TimeFormat.FormatTimeString(65.257f));
		Assert.Equal("1d 02:03:04.5", TimeFormat.FormatTimeString(93784.5f));
		// Minutes are zero-padded but seconds are not, so 125 s gives 02 and 5.
		Assert.Equal("02", TimeFormat.ReturnFormattedMinutes(125f));
		Assert.Equal("5", TimeFormat.ReturnSeconds(125f));
		Assert.Equal(500, Scoring.TimeScore(27.5f, 30f));
		Assert.Equal("12,345", Scoring.FormatScore(12345));

		Color c = HSVColor.ColorFromHSV(90, 1, 1);
		// Hue 90 lies halfway between 60 and 120, where red falls from 1 to 0, so red is 0.5 at
		// full saturation and value.
		Assert.Equal(new Color(0.5f, 1f, 0f, 1f), c);
		float h, s, v;
		HSVColor.ColorToHSV(new Color(1f, 0f, 0.5f), out h, out s, out v);
		// With red at its maximum, green at its minimum and blue at half, the hue is -30 degrees,
		// wrapped to 330.
		Assert.Equal(330f, h, 3);
		HSVColor.ColorToHSV(Color.grey, out h, out s, out v);
		// Grey has no saturation and gives a hue of -1.
		Assert.Equal(-1f, h);
		// The result is compared with the lower-case hex MD5 digest of "abc".
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Test.Md5Sum("abc"));

		Assert.Equal(new[] { "Splat" }, AltPartAnimations.GetAltPartAnimations());
		Assert.True(AltPartAnimations.HasAnimationValue("Splat", "Eye"));
		Assert.False(AltPartAnimations.HasAnimationValue("Splat", "Head"));
		Assert.Equal(2, AltPartAnimations.GetAnimationPartIndex("Splat", "Mouth"));

		Camera cam = null;
		GameObject target = null;
		Engine.Build(() =>
		{
			cam = new GameObject("Camera").AddComponent<Camera>();
			cam.transform.position = new Vector3(0, 0, -10);
			target = new GameObject("Target");
			new GameObject("Backgrounds", typeof(BackgroundPool));
		});
		foreach (ScreenPosition p in System.Enum.GetValues(typeof(ScreenPosition)))
		{
			// The enum values are read as a 3 by 3 grid, row by row from top to bottom. The offset
			// is measured in from the left or right edge, or right of the centre, and down from
			// the top, below the centre, or up from the bottom. For value 4, the middle cell, the
			// point lands 10 px right of and 20 px below the centre, and z is set to 0.
			target.ScreenPlacement(p, new Vector2(10, 20), cam);
			Vector3 screen = cam.WorldToScreenPoint(target.transform.position);
			int col = (int)p % 3, row = (int)p / 3;
			float x = col == 0 ? 10 : col == 1 ? Screen.width / 2 + 10 : Screen.width - 10;
			float y = row == 0 ? Screen.height - 20 : row == 1 ? Screen.height / 2 - 20 : 20;
			Assert.Equal(x, screen.x, 1);
			Assert.Equal(y, screen.y, 1);
			Assert.Equal(0f, target.transform.position.z, 3);
		}

		GameObject group = null;
		Engine.Build(() =>
		{
			group = new GameObject("Coin") { tag = "CoinGroups" };
			group.transform.position = new Vector3(3, -4, 0);
			CoinReplacer replacer = new GameObject("Replacer").AddComponent<CoinReplacer>();
			replacer.coin = new GameObject("CoinPrefab");
			replacer.replace = true;
		});
		// One frame later the tagged group has been destroyed, so the Unity object compares as
		// false, and a copy of the coin prefab stands at its position.
		Engine.RunFrames(1);
		Assert.False(group);
		Assert.Equal(new Vector3(3, -4, 0), GameObject.Find("CoinPrefab(Clone)").transform.position);

		Texture2D sky = new Texture2D(1, 1) { name = "Sky" };
		BackgroundPool.AddBackgroundTexture(sky);
		// Adding the same texture twice doesn't throw; lookup is by texture name, and a null name
		// gives null.
		BackgroundPool.AddBackgroundTexture(sky);
		Assert.Same(sky, BackgroundPool.FindBackground("Sky"));
		Assert.Null(BackgroundPool.FindBackground(null));
		BackgroundPool.RemoveBackground(sky);
		Assert.Throws<KeyNotFoundException>(() => BackgroundPool.FindBackground("Sky"));
		Engine.LoadScene("SplashScreen");
		Assert.NotNull(GameObject.Find("Backgrounds"));
	}
}
