// The pet creator and the dress-up screen in the "MainMenu" scene. Part and clothing buttons are made
// from the sprites in Resources/Atlas, voice items from the profiles in Resources/Voices.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	/// <summary>Each part category in CharCreationGUI's list order: sprite part name and bones.</summary>
	static readonly string[][] categories =
	{
		new[] { "Arm", "ArmR", "ArmL" }, new[] { "Body", "Body" }, new[] { "Ear", "EarR", "EarL" }, new[] { "Eye", "EyeR", "EyeL" },
		new[] { "Foot", "FootR", "FootL" }, new[] { "Head", "Head" }, new[] { "Mouth", "Mouth" }, new[] { "Nose", "Nose" },
		new[] { "Tail", "Tail" }, new[] { "Whiskers", "WhiskersR", "WhiskersL" },
	};
	/// <summary>
	/// Method names that each category button calls on CharCreationGUI. The order matches
	/// categories, so categories[4] ("Foot") pairs with "SetCurrentPartFeet"; reordering one array
	/// means reordering the other.
	/// </summary>
	static readonly string[] setters =
	{
		"SetCurrentPartArm", "SetCurrentPartBody", "SetCurrentPartEar", "SetCurrentPartEye", "SetCurrentPartFeet",
		"SetCurrentPartHead", "SetCurrentPartMouth", "SetCurrentPartNose", "SetCurrentPartTail", "SetCurrentPartWhisker",
	};

	/// <summary>
	/// Builds the whole creator under one root. ToolsAndColours finds "PartsPanel" by name and
	/// NamePanel reads gui.categoryPanel, so both calls must come after the part panels are made.
	/// </summary>
	static CharCreationGUI Creator(Pet pet, PetWriterReader writer, CharChooserGUI chooser, PanelManager panels)
	{
		GameObject root = Go("CharCreationGUI");
		root.Source();
		CharCreationGUI gui = root.Add<CharCreationGUI>(g => { g.pet = pet; g.writeRead = writer; g.panelManager = panels; });
		// All Atlas sprites are loaded once, then filtered per category by name suffix.
		Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas");

		GameObject categoryPanel = Go("CategoryPanel", root);
		gui.categoryPanel = categoryPanel.Add<UIPanel>();
		categoryPanel.Add<CategoryPanel>();
		GameObject partsPanel = Go("PartsPanel", root);
		partsPanel.Add<UIPanel>();
		PartPanel partPanel = partsPanel.Add<PartPanel>(p => p.gui = gui);
		// One list per category, in the same index order as categories.
		List<UIButton>[] lists = new List<UIButton>[categories.Length];
		for (int i = 0; i < categories.Length; i++)
		{
			string part = categories[i][0];
			GameObject panel = Go(part + "Panel", partsPanel);
			panel.Add<UIScrollView>();
			gui.partsCategoryPanels.Add(panel);
			// The category button's onClick calls setters[i] on the gui, and PartsCategoryButton
			// links it to that category's panel.
			PartsCategoryButton category = Button(categoryPanel, part + "Category", gui, setters[i]).gameObject
				.Add<PartsCategoryButton>(c => { c.panel = panel; c.gui = gui; });
			// A sprite whose name ends in "_Arm" becomes an Arm part button. ToList runs the query
			// now, while i still holds this category; a deferred query would read i after the
			// loop, when it is 10 and past the end of categories.
			lists[i] = sprites.Where(s => s.name.EndsWith("_" + part)).Select(s => PartButton(panel, s.name, categories[i], gui, category)).ToList();
		}
		// Each list goes to its field in categories order, so lists[4] holds the foot parts.
		gui.armParts = lists[0]; gui.bodyParts = lists[1]; gui.earParts = lists[2]; gui.eyeParts = lists[3]; gui.footParts = lists[4];
		gui.headParts = lists[5]; gui.mouthParts = lists[6]; gui.noseParts = lists[7]; gui.tailParts = lists[8]; gui.whiskerParts = lists[9];
		// Looked up by the name built from categories[0], so the first category button is the Arm
		// one.
		gui.firstCategoryButton = categoryPanel.transform.Find("ArmCategory").GetComponent<UIButton>();
		gui.dragScrollEmptyWidget = root.Child<UIDragScrollView>("DragScrollEmpty");
		Button(root, "RandomizeButton", gui, "Randomize");
		Button(root, "GravityButton", gui, "ToggleGravity");
		// Clicking this runs the panel manager's CreationMenuBackClicked, then
		// CharBackButton.Disable, then the chooser's ReloadPet, in the order they are added.
		UIButton categoryBack = Button(categoryPanel, "CategoryBackButton", panels, "CreationMenuBackClicked");
		categoryBack.onClick.Add(new EventDelegate(categoryBack.gameObject.Add<CharBackButton>(), "Disable"));
		categoryBack.onClick.Add(new EventDelegate(chooser, "ReloadPet"));

		GameObject pages = Go("PartPages", root);
		List<PartsCategoryGroup> groups = new List<PartsCategoryGroup>();
		foreach (string page in new[] { "PartPage1", "PartPage2" })
			groups.Add(pages.Child<PartsCategoryGroup>(page, g => g.petParts = lists.SelectMany(l => l).Where((b, n) => n % 2 == groups.Count).Select(b => b.GetComponent<PetPart>()).ToList()));
		// The first page starts as the active group.
		pages.Add<PartsCategoryPanel>(p => { p.groups = groups; p.activeCategoryGroup = groups[0]; });

		ToolsAndColours(root, gui);
		NamePanel(root, gui, chooser, partsPanel, partPanel, panels);
		return gui;
	}

	static UIButton PartButton(GameObject panel, string spriteName, string[] category, CharCreationGUI gui, PartsCategoryButton categoryButton)
	{
		// No target is given, so the button's onClick stays empty and PartButton handles the tap.
		UIButton button = Button(panel, spriteName);
		PetPart part = button.gameObject.Add<PetPart>(p =>
		{
			// The atlas name is everything before the last underscore, so "Cat_Arm" gives atlas
			// "Cat", part "Arm" and bones ArmR and ArmL. Every sprite reaching this point ends in
			// "_" plus a part, so an underscore is always found.
			p.atlasName = spriteName.Substring(0, spriteName.LastIndexOf('_'));
			p.petPartName = category[0];
			p.boneNames = category.Skip(1).ToList();
			p.canScale = true;
			p.partTransforms = new List<Transform>();
		});
		button.gameObject.Add<UIPlaySound>(s => s.audioClip = Sound("Click"));
		button.gameObject.Add<PartButton>(b => { b.part = part; b.charGUI = gui; b.categoryButton = categoryButton; });
		return button;
	}

	static ToolPanel ToolsAndColours(GameObject root, CharCreationGUI gui)
	{
		// The panel starts 3000 below its parent. Its background at local 2900 places the
		// background 100 below the root.
		GameObject toolPanel = Go("ToolPanel", root, 0, -3000);
		gui.toolPanel = toolPanel.Add<UIPanel>();
		// A one-second empty clip that gives the tool panel a named animation.
		toolPanel.Clips(1f, "ToolPanelAnimation");
		gui.toolBackground = Go("ToolBackground", toolPanel, 0, 2900);
		GameObject grid = Go("ToolGrid", toolPanel);
		gui.toolGrid = grid.Add<UIGrid>();
		gui.horSlider = Slider(grid, "HorSlider"); gui.vertSlider = Slider(grid, "VertSlider");
		gui.scaleSlider = Slider(grid, "ScaleSlider"); gui.rotSlider = Slider(grid, "RotSlider");
		// The sliders are listed in the same order as the fields above: horizontal, vertical,
		// scale, rotation.
		ToolPanel tools = toolPanel.Add<ToolPanel>(t => t.sliders = new List<UISlider> { gui.horSlider, gui.vertSlider, gui.scaleSlider, gui.rotSlider });
		gui.toolTween = root.Child<UIPlayTween>("ToolTween", t => t.tweenTarget = toolPanel);
		// The tweens move the panel from -3000 up to -2000, and back when played in reverse.
		Tweens(toolPanel, new Vector3(0, -3000, 0), new Vector3(0, -2000, 0));
		gui.tempHolder = Go("TempHolder", root).transform;

		GameObject colorPanel = Go("ColorPanel", root, 0, -3000);
		gui.colorPanel = colorPanel.Add<UIPanel>();
		Animation panelAnimation = colorPanel.Clips(0.5f, "ColorPanelAnimation");
		// Makes the added clip the default, so playing the Animation with no clip name plays it.
		panelAnimation.clip = panelAnimation["ColorPanelAnimation"].clip;
		gui.colorBackground = Go("ColorBackground", colorPanel, 0, 2900);
		colorPanel.Add<ColorNipples>(n => n.activeNipple = Go("ColorDot", colorPanel).transform);
		gui.colorTween = root.Child<UIPlayTween>("ColorTween", t => t.tweenTarget = colorPanel);
		Tweens(colorPanel, new Vector3(0, -3000, 0), new Vector3(0, -2000, 0));
		// One button each for red, blue and white. Each has its own Background sprite that
		// ColorButton receives along with its colour.
		foreach (var c in new Dictionary<string, Color> { { "ColorRed", Color.red }, { "ColorBlue", Color.blue }, { "ColorWhite", Color.white } })
		{
			UIButton button = Button(colorPanel, c.Key);
			UISprite background = button.gameObject.Child<UISprite>("Background");
			button.gameObject.Add<ColorButton>(b => { b.color = c.Value; b.background = background; });
		}

		GameObject paint = Button(root, "PaintButton").gameObject;
		Animation paintAnimation = paint.Clips(0.5f, "ColorButtonAnimation");
		paintAnimation.clip = paintAnimation["ColorButtonAnimation"].clip;
		// The paint button holds its own animation, the colour panel's animation and the tool
		// panel.
		PaintButton paintButton = paint.Add<PaintButton>(p => { p.paintButtonAnimation = paintAnimation; p.paintPanelAnimation = panelAnimation; p.toolPanel = tools; });
		GameObject toolButton = Go("ToolButton", root);
		toolButton.Box(100, 100, true);
		gui.toolButton = toolButton.Add<UIButton>();
		// PartsPanel already exists because Creator makes it before calling this.
		Transform partsPanel = root.transform.Find("PartsPanel");
		// Shows the parts again as the tools close; ToolButton hides them while the tools are open.
		toolButton.Add<UIButtonActivate>(a => a.target = partsPanel.gameObject);
		toolButton.Add<ToolButton>(t =>
		{
			t.partPanel = partsPanel.GetComponent<UIPanel>(); t.toolPanel = gui.toolPanel; t.paintPanel = gui.colorPanel;
			t.paintButton = paintButton; t.gui = gui;
			t.toolSprite = toolButton.Child<UISprite>("ToolSprite"); t.checkmarkSprite = toolButton.Child<UISprite>("CheckmarkSprite");
			// The checkmark is hidden at the start, so only the tool sprite shows.
			t.checkmarkSprite.gameObject.SetActive(false);
		});
		Button(root, "ShowColorsButton").gameObject.Add<UIButtonActivate>(a => a.target = colorPanel);
		return tools;
	}

	/// <summary>
	/// A 300 by 50 trigger box with a Thumb sprite child; the UISlider is added last, after its
	/// collider and thumb.
	/// </summary>
	static UISlider Slider(GameObject parent, string name)
	{
		GameObject go = Go(name, parent);
		go.Box(300, 50, true);
		go.Child<UISprite>("Thumb");
		return go.Add<UISlider>();
	}

	/// <summary>Both groups tween the panel from its start (off screen) to its end; played back,
	/// as ResetToolColorPanelTweens plays them, each puts the panel back at its start.</summary>
	static void Tweens(GameObject panel, Vector3 start, Vector3 end)
	{
		// Groups 0 and 1 each get one 0.3 s tween. Both start disabled, so nothing moves until a
		// tween is played.
		for (int group = 0; group < 2; group++)
		{
			int g = group;
			panel.Add<TweenPosition>(t => { t.from = start; t.to = end; t.tweenGroup = g; t.duration = 0.3f; t.enabled = false; });
		}
	}

	static void NamePanel(GameObject root, CharCreationGUI gui, CharChooserGUI chooser, GameObject partsPanel, PartPanel partPanel, PanelManager panels)
	{
		GameObject panel = Go("NamePanel", root);
		UIPanel namePanel = panel.Add<UIPanel>();
		GameObject input = Go("NameInput", panel);
		gui.nameInput = input.Add<UIInput>();
		gui.nameInputSprite = input.Child<UISprite>("NameInputSprite");
		gui.pitchSlider = Slider(panel, "PitchSlider");
		gui.popupList = panel.Child<UIPopupList>("VoicePopup");
		// The no-name popup starts inactive.
		gui.noNamePopup = Go("NoNamePopup", panel).Inactive();
		// A tap runs CreatePet, then the chooser's WaitAndLoad and SetLabel, in that order.
		UIButton create = Button(panel, "CreateButton", gui, "CreatePet");
		create.onClick.Add(new EventDelegate(chooser, "WaitAndLoad"));
		create.onClick.Add(new EventDelegate(chooser, "SetLabel"));

		GameObject combo = Go("ComboPanel", panel);
		GameObject scroll = Go("VoiceScrollView", combo);
		gui.comboPanel = combo.Add<ComboPanel>(c =>
		{
			// Voice names come from clips ending in "Jump" with those four letters cut off, so
			// "PupJump" lists as "Pup".
			c.comboItems = Resources.LoadAll<AudioClip>("Voices").Where(a => a.name.EndsWith("Jump")).Select(a => a.name.Substring(0, a.name.Length - 4)).ToList();
			c.popupLabel = Label(combo, "VoiceLabel");
			c.labelPrefab = Engine.Prefab("ComboLabel").GetComponent<UILabel>();
			c.scrollView = scroll.Add<UIScrollView>();
			c.centerOnChild = scroll.Add<UICenterOnChild>();
			c.grid = scroll.Add<UIGrid>();
			// Alpha rises linearly from 0 to 1 over one unit of the curve's input.
			c.alphaCurve = AnimationCurve.Linear(0, 0, 1, 1);
			c.charGui = gui;
		});
		Button(combo, "DoneButton", gui.comboPanel, "DoneClicked");
		Button(combo, "CancelButton", gui.comboPanel, "CancelClicked");

		// Going back calls CategoryPanel.Activate and then CreationNameBackClicked. The two
		// UIButtonActivate components added below act on the parts panel and on NameButton.
		UIButton nameBack = Button(panel, "NameBackButton", gui.categoryPanel.GetComponent<CategoryPanel>(), "Activate");
		nameBack.onClick.Add(new EventDelegate(panels, "CreationNameBackClicked"));
		// The next button calls gui.Init before the panel manager's CreationMenuNextClicked.
		UIButton next = Button(root, "NameButton", gui, "Init");
		next.onClick.Add(new EventDelegate(panels, "CreationMenuNextClicked"));
		next.gameObject.Add<NameButton>(n =>
		{
			// NameButton gets the category and parts panels together with the name and part
			// panels.
			n.panels = new List<UIPanel> { gui.categoryPanel, partsPanel.GetComponent<UIPanel>() };
			n.namePanel = namePanel;
			n.partPanel = partPanel;
		});
		nameBack.gameObject.Add<UIButtonActivate>(a => a.target = partsPanel);
		nameBack.gameObject.Add<UIButtonActivate>(a => a.target = next.gameObject);
	}

	static ClothingChooserGUI Clothing(Pet pet, PetWriterReader writer, PanelManager panels)
	{
		GameObject root = Go("ClothingChooserGUI");
		ClothingChooserGUI gui = root.Add<ClothingChooserGUI>(c => c.writerReader = writer);
		// Saving calls SaveClothes first and then the panel manager's ClothingMenuSaveClicked.
		Button(root, "SaveClothesButton", gui, "SaveClothes").onClick.Add(new EventDelegate(panels, "ClothingMenuSaveClicked"));
		Button(root, "ClothesBackButton", panels, "ClothingMenuBackClicked");
		Button(root, "ResetClothesButton", gui, "ResetClothes");
		// Only sprites containing "_Clothing" get here, so Split('_')[1] always exists. They are
		// grouped by that second field, so "Hat_ClothingHead" lands in slot "ClothingHead" with
		// atlas "Hat".
		foreach (var slot in Resources.LoadAll<Sprite>("Atlas").Where(s => s.name.Contains("_Clothing")).GroupBy(s => s.name.Split('_')[1]))
		{
			GameObject panel = Go(slot.Key + "Panel", root);
			gui.categoryPanels.Add(panel);
			// Category and clothing buttons are not UIButtons; each gets a 100 by 100 trigger box
			// as its collider.
			Go(slot.Key + "Category", root).Add<ClothingCategoryButton>(b => { b.panel = panel; b.gui = gui; }).gameObject.Box(100, 100, true);
			foreach (Sprite s in slot)
				Go(s.name, panel).Add<ClothingButton>(b => { b.atlas = s.name.Split('_')[0]; b.part = slot.Key; b.pet = pet; }).gameObject.Box(100, 100, true);
		}
		return gui;
	}
}
