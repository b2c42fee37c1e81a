// The "MainMenu" scene: the pet on show, the pet chooser, the menu cameras and their moves.
using UnityEngine;
using static Build;

public static partial class Scenes
{
	public static void MainMenu()
	{
		HighScoreObject();
		Go("SoundPool").Add<SoundPool>();
		// The shown pet is made first because the world menu, the chooser, the creator, the
		// clothing, the services and the ear setup all take it. Its petIndex of -1 matches the -1
		// passed when it is read below.
		Pet pet = MakePet<Pet>("Pet");
		pet.petName = "Rusty";
		pet.petIndex = -1;
		LevelSelectManager worldMenu = WorldMenu(pet);

		GameObject menuCamera = Go("MenuCamera");
		menuCamera.tag = "MainCamera";
		menuCamera.Add<Camera>();
		menuCamera.Clips(1f, "menu_camera_1", "menu_camera_2", "menu_camera_3", "menu_camera_4", "menu_camera_5", "menu_camera_6", "menu_camera_7");
		// The music player's parentTransform is the menu camera, so that camera has to exist
		// first. Its AudioSource is created with no clip, and the clip is held in audioClip
		// instead.
		Go("MenuMusic").Add<MusicPlayer>(m => { m.audioClip = Sound("MenuMusic"); m.audioSource = m.gameObject.Source(null, true); m.parentTransform = menuCamera.transform; });
		GameObject viewport = Go("ViewportCamera");
		// The viewport copies from the Camera added to menuCamera. Its two corner marks are made
		// as its own children, with the mirrored numbers (-2, 3) and (2, -3).
		viewport.Add<UIViewport>(v => { v.sourceCamera = menuCamera.GetComponent<Camera>(); v.topLeft = Go("ViewTopLeft", viewport, -2, 3).transform; v.bottomRight = Go("ViewBottomRight", viewport, 2, -3).transform; });
		viewport.transform.position = new Vector3(0, 0, 10);
		GameObject petCamera = Go("PetCamera");
		// This one Camera is shared: the writer takes it as petCamera and the chooser takes it as
		// chooseCam, so a change to it shows in both.
		Camera photo = petCamera.Add<Camera>(c => c.backgroundColor = Color.magenta);
		petCamera.Clips(1f, "pet_cam_1", "pet_cam_2");
		petCamera.Add<ScreenCaptureCamera>();

		// The writer's template part and camera are set as it is added, before the read below uses
		// them.
		PetWriterReader writer = Go("PetWriterReader").Add<PetWriterReader>(w =>
		{
			w.basePart = Engine.Prefab("PetPartTemplate").GetComponent<PetPart>();
			w.petCamera = photo;
		});
		pet.writeRead = writer;
		// The read from "/localPet/" comes only after pet.writeRead is set and the writer is
		// filled in. The chooser, creator, clothing and ear setup are all built after it.
		writer.ReadAndCreatePetXML(pet, "/localPet/", -1);

		CharChooserGUI chooser = Chooser(pet, writer, photo);
		PanelManager panels = Go("PanelManager").Add<PanelManager>(p =>
		{
			p.pet = pet; p.menuCamera = menuCamera; p.petCamera = petCamera; p.writerReader = writer; p.chooserGui = chooser; p.levelManager = worldMenu;
		});
		// One creator is shared by the panel manager and the chooser. It is built after the panel
		// manager because it takes panels, and before MenuButtons, which reads panels.createGui.
		panels.createGui = chooser.charCreationGUI = Creator(pet, writer, chooser, panels);
		Clothing(pet, writer, panels);
		Services(pet);
		// Needs Base/Head Holder, with EarL and EarR under it, to exist under the pet by this
		// point.
		EarGravityOn(pet);
		MenuButtons(panels, chooser, worldMenu);
	}

	/// <summary>The menu's moves on buttons, as the menu's inspector wires them; the creator's and
	/// dress-up's own buttons carry theirs.</summary>
	static void MenuButtons(PanelManager panels, CharChooserGUI chooser, LevelSelectManager worldMenu)
	{
		GameObject go = panels.gameObject;
		Button(go, "TitleButton", panels, "TitleMenuClicked");
		Button(go, "TitleBackButton", panels, "TitleMenuReturn");
		Button(go, "PlayButton", panels, "CharacterMenuPlayClicked");
		Button(go, "PetsBackButton", panels, "CharacterMenuReturn");
		Button(go, "WorldsButton", panels, "WorldMenuClicked");
		// WorldBackButton is looked up under the world menu, where WorldMenu made it with
		// BackPressed on the LevelSelectManager. This adds a second handler, so one click reaches
		// both the level select manager and the panel manager.
		worldMenu.transform.Find("WorldBackButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(panels, "WorldMenuBackClicked"));
		// New and edit each add a second delegate to the same onClick. One press calls the panel
		// manager's method and then the creator's NewPet or SetEditPetTrue, so panels.createGui
		// must already be set.
		Button(go, "NewPetButton", panels, "CharacterMenuNewPetClicked").onClick.Add(new EventDelegate(panels.createGui, "NewPet"));
		Button(go, "EditPetButton", panels, "CharacterMenuEditPetClicked").onClick.Add(new EventDelegate(panels.createGui, "SetEditPetTrue"));
		// Opening the creator shows the parts and the name button again, which NameButton hides,
		// as NameBackButton does.
		foreach (string opener in new[] { "NewPetButton", "EditPetButton" })
			foreach (string shown in new[] { "PartsPanel", "NameButton" })
				go.transform.Find(opener).gameObject.Add<UIButtonActivate>(a => a.target = panels.createGui.transform.Find(shown).gameObject);
		Button(go, "ClothesButton", panels, "CharacterMenuClothesClicked");
		// The chooser's delete button calls ShowDelete; its YesButton, made in Chooser, answers
		// with DeletePrompt.
		Button(chooser.gameObject, "DeleteButton", chooser, "ShowDelete");
	}

	/// <summary>The ears pulled toward the head collider while CharCreationGUI.ToggleGravity has it on.</summary>
	static void EarGravityOn(Pet pet)
	{
		Transform head = pet.transform.Find("Base/Head Holder");
		// The collider is a child of the head, tagged "HeadCollider" and given a 0.8 by 0.8 box.
		// Each ear's EarGravity is handed the pet.
		GameObject headCollider = Go("HeadCollider", head, 0, 0.3f);
		headCollider.tag = "HeadCollider";
		headCollider.Box(0.8f, 0.8f, true);
		head.Find("EarL").gameObject.Add<EarGravity>(e => e.pet = pet);
		head.Find("EarR").gameObject.Add<EarGravity>(e => e.pet = pet);
	}

	static CharChooserGUI Chooser(Pet pet, PetWriterReader writer, Camera photo)
	{
		GameObject go = Go("CharChooserGUI");
		CharChooserGUI chooser = go.Add<CharChooserGUI>();
		GameObject scroll = Go("PetScrollView", go);
		// UIScrollView works inside a UIPanel, so the scroll object gets its own panel before the
		// scroll view. The chooser's choosePanel, added later, is a separate panel on the chooser
		// object.
		scroll.Add<UIPanel>();
		chooser.scrollView = scroll.Add<UIScrollView>();
		chooser.grid = scroll.Child<UIGrid>("PetGrid");
		chooser.pet = pet;
		chooser.writerReader = writer;
		chooser.chooseCam = photo;
		chooser.choosePanel = go.Add<UIPanel>();
		// CharacterButtonsPanel shares choosePanel with the chooser and gets a SpringPanel added
		// to the same object.
		go.Add<CharacterButtonsPanel>(c => { c.rootTransform = go.transform; c.uiPanel = chooser.choosePanel; c.springPanel = go.Add<SpringPanel>(); });
		scroll.Add<ScrollAnchor>(a => { a.panel = scroll.GetComponent<UIPanel>(); a.twoThreePos = 1800; a.threeFourPos = 2000; a.nineSixteenPos = 1600; a.tenSixteenPos = 1700; });
		chooser.label = Label(go, "PetNameLabel");
		chooser.deleteLabel = Label(go, "DeleteLabel");
		chooser.yesButton = Button(go, "YesButton", chooser, "DeletePrompt").gameObject;
		// No and Ok are given no target or method here.
		chooser.noButton = Button(go, "NoButton").gameObject;
		chooser.okButton = Button(go, "OkButton").gameObject;
		// "PetButton" is the factory that RegisterMenuPrefabs registers, and NewWorld registers it
		// alongside this scene.
		chooser.petButtonPrefab = Engine.Prefab("PetButton");
		return chooser;
	}

	static void RegisterMenuPrefabs()
	{
		// Each prefab is registered by name with a function that builds it. ComboLabel is a 200 by
		// 50 box carrying a UILabel.
		Engine.RegisterPrefab("ComboLabel", () =>
		{
			GameObject go = Go("ComboLabel");
			go.Box(200, 50, true);
			return go.Add<UILabel>().gameObject;
		});
		Engine.RegisterPrefab("PetButton", () =>
		{
			GameObject go = Go("PetButton");
			go.Box(200, 200, true);
			// A pet button is a 200 by 200 box whose ChoosePet holds its UIDragScrollView and the
			// UITexture of a Thumbnail child.
			ChoosePet choose = go.Add<ChoosePet>();
			choose.dragScrollView = go.Add<UIDragScrollView>();
			choose.petImage = go.Child<UITexture>("Thumbnail");
			return go;
		});
	}
}
