/*
 * Drives the pet creator, the dress-up screen and the pet file writer through the host's scripted
 * commands, where Run takes strings such as "click X", "slide X v", "type X text" and "frames n",
 * and Bone looks up a pet's sprite bone by name. Most tests open the creator through StartCreator
 * and change parts, colours, voice or name. They then check either the live bones or the XML that
 * Saved reads back from the localPet folder. WritePet puts pet files on disk before the menu is
 * started, so each test sets up that state first and opens the menu only afterwards.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CreatorTests : HostTest
{
	/// <summary>
	/// Set by StartCreator and read by the tests afterwards, so it only holds the creator once
	/// StartCreator has run.
	/// </summary>
	CharCreationGUI gui;

	/// <summary>
	/// Opens the main menu, optionally clicks a saved pet first, then presses New Pet. Passing a
	/// pet name lets a test check that the creator does not start from the pet that was chosen.
	/// </summary>
	Pet StartCreator(string chosen = null)
	{
		Pet pet = StartAtMainMenu();
		gui = Find<CharCreationGUI>("CharCreationGUI");
		if (chosen != null) Run("click " + chosen);
		Run("click NewPetButton");
		return pet;
	}

	/// <summary>
	/// Reads a saved pet file as text from dataPath/localPet, for example Saved("Bo(0).xml").
	/// </summary>
	string Saved(string file) { return File.ReadAllText(Path.Combine(dataPath, "localPet", file)); }

	[Fact]
	public void NewPetStartsFromRustyWithClothesHiddenAnEmptyNameAndTheVoiceSetUp()
	{
		// A saved Pug pet with the Pup voice is chosen first, yet every assertion below expects
		// the creator's own defaults: a Rusty head, hidden clothing, an empty and enabled name
		// box, the Kitty voice and a pitch of 1.2.
		WritePet("Zed(0)", "Zed", "Pug Atlas", "Pup");
		Pet pet = StartCreator("Zed");

		Assert.Equal("Rusty Atlas_Head", Bone(pet, "Head").sprite.name);
		Assert.False(Bone(pet, "ClothingHead").gameObject.activeSelf);
		Assert.Equal("", gui.nameInput.value);
		Assert.True(gui.nameInput.enabled);
		Assert.Equal("Kitty", gui.comboPanel.CurrentSelection);
		Assert.Equal("Kitty", Find<UILabel>("VoiceLabel").text);
		Assert.Equal(1.2f, gui.pitch, 3);
	}

	[Fact]
	public void PartButtonsCategoriesAndRandomize()
	{
		Pet pet = StartCreator();
		// One arm button sets both arm bones, ArmR and ArmL.
		Run("click Pug Atlas_Arm");
		Assert.Equal("Pug Atlas_Arm", Bone(pet, "ArmR").sprite.name);
		Assert.Equal("Pug Atlas_Arm", Bone(pet, "ArmL").sprite.name);

		Run("click HeadCategory");
		Assert.True(GameObject.Find("HeadPanel").activeSelf);
		// GameObject.Find skips inactive objects, so null here means the arm panel was hidden when
		// the head category opened.
		Assert.Null(GameObject.Find("ArmPanel"));
		// currentPetPart is static and follows the open category, so its first bone name tells
		// which part the sliders and colour buttons act on.
		Assert.Equal("Head", CharCreationGUI.currentPetPart.boneNames[0]);

		// Switching away and back with frames in between, and going through the name screen, must
		// leave the part buttons working.
		Run("click BodyCategory", "frames 30", "click HeadCategory", "click Pug Atlas_Head");
		Assert.Equal("Pug Atlas_Head", Bone(pet, "Head").sprite.name);
		Run("click NameButton", "click NameBackButton", "click EarCategory", "click Pug Atlas_Ear");
		Assert.Equal("Pug Atlas_Ear", Bone(pet, "EarR").sprite.name);

		// Randomize must keep the open category, so only the ear panel stays active.
		Run("click RandomizeButton");
		Assert.True(GameObject.Find("EarPanel").activeSelf);
		Assert.Equal(1, gui.partsCategoryPanels.Count(p => p.activeSelf));
		// For each part list, the bone named by the first button's PetPart must now wear the
		// sprite of one of that list's buttons. Every button in the list must also keep its click
		// sound enabled.
		foreach (var list in new[] { gui.armParts, gui.bodyParts, gui.earParts, gui.eyeParts, gui.footParts, gui.headParts, gui.mouthParts, gui.noseParts, gui.tailParts, gui.whiskerParts })
		{
			PetPart part = list[0].GetComponent<PetPart>();
			Assert.Contains(Bone(pet, part.boneNames[0]).sprite.name, list.Select(b => b.name));
			Assert.All(list, b => Assert.True(b.GetComponent<UIPlaySound>().enabled));
		}
	}

	[Fact]
	public void SlidersMoveScaleAndTurnTheCurrentPartMirroredAndColourButtonsPaintIt()
	{
		Pet pet = StartCreator();
		Run("click EarCategory", "click Pug Atlas_Ear");
		// The Pug ear's own starting offset, before any slider is touched.
		Assert.Equal(new Vector3(0.45f, 0.86f, 0), Bone(pet, "EarR").transform.localPosition);
		Run("slide HorSlider 0.2");
		Assert.Equal(0.35f, Bone(pet, "EarR").transform.localPosition.x, 3);
		// Several slides in a row, with only the final position checked. The y value stays at
		// 0.86, so the horizontal slider moves x alone.
		Run("slide HorSlider 0.4", "slide HorSlider 1");

		Assert.Equal(0.51f, Bone(pet, "EarR").transform.localPosition.x, 3);
		// The left ear mirrors the right one, with the same magnitude and the opposite sign of x;
		// scale is mirrored the same way below.
		Assert.Equal(-0.51f, Bone(pet, "EarL").transform.localPosition.x, 3);
		Assert.Equal(0.86f, Bone(pet, "EarR").transform.localPosition.y, 3);

		Run("slide ScaleSlider 1", "slide ScaleSlider 1", "slide ScaleSlider 0");
		Assert.Equal(0.8f, Bone(pet, "EarR").transform.localScale.x, 3);
		Assert.Equal(-0.8f, Bone(pet, "EarL").transform.localScale.x, 3);

		Run("slide RotSlider 1");
		// Rotation mirrors too. eulerAngles reports 0 to 360, so 335 on the right ear is -25
		// degrees against 25 on the left.
		Assert.Equal(335f, Bone(pet, "EarR").transform.rotation.eulerAngles.z, 1);
		Assert.Equal(25f, Bone(pet, "EarL").transform.rotation.eulerAngles.z, 1);

		Run("click ColorBlue");
		Assert.Equal(Color.blue, Bone(pet, "EarR").color);
		Assert.Equal(Color.blue, Bone(pet, "EarL").color);
		// The colour is kept both on the bones and in the static per-part colour, here
		// currentEarColor.
		Assert.Equal(Color.blue, CharCreationGUI.currentEarColor);

		// Each category keeps its own colour. After painting the arm blue, the body category shows
		// the body's stored colour, and red picked while on the body does not carry over to the
		// foot.
		Run("click ArmCategory", "click ColorBlue", "click BodyCategory");
		Assert.Equal(CharCreationGUI.currentBodyColor, CharCreationGUI.currentPetPart.color);
		Run("click ColorRed", "click FootCategory");
		Assert.Equal(CharCreationGUI.currentFootColor, CharCreationGUI.currentPetPart.color);
		Assert.NotEqual(Color.red, CharCreationGUI.currentFootColor);
	}

	[Fact]
	public void ChoosingAVoiceAndAPitchPlaysIt()
	{
		Pet pet = StartCreator();
		// Picking the Pup voice sets the noise profile and its clips, and plays the jump clip as a
		// preview.
		Run("click NameButton", "click Pup", "click DoneButton");

		Assert.Equal("Pup", pet.petNoiseProfile);
		Assert.Equal("PupDiamondGrab", pet.diamondGrabAudioClip.name);
		Assert.Equal("Pup", Find<UILabel>("VoiceLabel").text);
		Assert.Equal("PupJump", gui.audio.clip.name);
		Assert.True(gui.audio.isPlaying);

		Run("frames 40", "slide PitchSlider 0.8");
		Assert.Equal(1.53f, gui.audio.pitch, 3);
		Assert.True(gui.audio.isPlaying);
	}

	[Fact]
	public void CreatingWritesThePetAndItsImageAndTheChooserListsIt()
	{
		// An existing Bo(1) file is on disk. Pressing Create with the name still empty must not
		// add a file, so exactly one file matching "*(*).xml" remains.
		WritePet("Bo(1)", "Bo", "Rusty Atlas", "Pup");
		StartCreator();
		Run("click CreateButton");
		Assert.Single(Directory.GetFiles(Path.Combine(dataPath, "localPet"), "*(*).xml"));

		// With the name Bo while Bo(1) already exists, the new pet is written as Bo(0). The pitch
		// slider at 1 is stored as 1.75.
		Run("click Pug Atlas_Arm", "click NameButton", "click Pup", "click DoneButton", "slide PitchSlider 1", "type NameInput Bo", "click CreateButton", "frames 10");

		string xml = Saved("Bo(0).xml");
		Assert.Contains("<PetName>Bo</PetName>", xml);
		Assert.Contains("<PetNoiseProfile>Pup</PetNoiseProfile>", xml);
		Assert.Contains("<PetPitch>1.75</PetPitch>", xml);
		Assert.Contains("<PartName>ArmR</PartName><BoneName>ArmR</BoneName><AtlasName>Pug Atlas</AtlasName>", xml);
		Assert.True(File.Exists(Path.Combine(dataPath, "localPet/images/Bo(0).png")));
		// The chooser lists the new pet as Bo with index 0 and shows its name, so the created pet
		// is also the selected one.
		Assert.Equal(0, Find<ChoosePet>("Bo").petIndex);
		Assert.Equal("Bo", Find<UILabel>("PetNameLabel").text);

		// A second new pet starts again from the creator and is written under its own name, Mo(0).
		Run("click NewPetButton", "click HeadCategory", "click Pug Atlas_Head", "click NameButton", "type NameInput Mo", "click CreateButton");
		Assert.Contains("<PartName>Head</PartName><BoneName>Head</BoneName><AtlasName>Pug Atlas</AtlasName>", Saved("Mo(0).xml"));
	}

	[Fact]
	public void EditingRewritesTheChosenPetsOwnFileAndKeepsItsUntouchedParts()
	{
		string own = WritePet("Bo(0)", "Bo", "Rusty Atlas", "Pup");
		// Changes the stored rotation that follows the -0.6 translation from 0 to 15, in Bo(0)
		// only. Once loaded, the Mouth bone shows 345, which is -15 wrapped into 0 to 360.
		File.WriteAllText(own, File.ReadAllText(own).Replace("<X>0</X><Y>-0.6</Y></Translation>\n  <Rotation>0<", "<X>0</X><Y>-0.6</Y></Translation>\n  <Rotation>15<"));
		// A second Bo file that must stay untouched by everything below.
		string other = WritePet("Bo(1)", "Bo", "Rusty Atlas", "Pup");
		Pet pet = StartAtMainMenu();
		Run("click Bo");
		// The x and y position, z rotation and x scale of every bone, keyed by bone name, as
		// loaded before any edit.
		var before = pet.spriteBones.ToDictionary(b => b.name, b => new[] { b.transform.localPosition.x, b.transform.localPosition.y, b.transform.localRotation.eulerAngles.z, b.transform.localScale.x });
		Assert.Equal(345f, before["Mouth"][2], 1);
		// Leaving the editor through the back button and then saving clothes must not store the
		// unfinished head change.
		Run("click EditPetButton", "click HeadCategory", "click Pug Atlas_Head", "click CategoryBackButton", "click ClothesButton", "click SaveClothesButton");
		Assert.DoesNotContain("Pug Atlas", Saved("Bo(0).xml"));
		// Only Create stores the part change, and only into the chosen pet's own file.
		Run("click EditPetButton", "click Pug Atlas_Head", "click CreateButton");

		Assert.Contains("<PartName>Head</PartName><BoneName>Head</BoneName><AtlasName>Pug Atlas</AtlasName>", Saved("Bo(0).xml"));
		Assert.DoesNotContain("Pug Atlas", File.ReadAllText(other));
		// Reloads the saved file into a cleared pet. Every bone must come back with the transforms
		// it had before, so the edit kept each bone's placement, the turned mouth included.
		pet.ResetPetParts();
		pet.petName = "Bo";
		Find<PetWriterReader>("PetWriterReader").ReadAndCreatePetXML(pet, "/localPet/", 0);
		foreach (SpriteRenderer bone in pet.spriteBones)
			Assert.Equal(before[bone.name], new[] { bone.transform.localPosition.x, bone.transform.localPosition.y, bone.transform.localRotation.eulerAngles.z, bone.transform.localScale.x });

		// Back from a level, the pet carried there is the one edited and dressed.
		Run("click PlainsButton", "frames 40", "click plains0", "frames 40", "tap", "frames 420", "click MenuButton", "frames 60");
		// After returning from a level, editing parts and saving clothes still write to Bo(0).
		Run("click EditPetButton", "click EarCategory", "click Pug Atlas_Ear", "click NameButton", "click CreateButton");
		Assert.Contains("<PartName>EarR</PartName><BoneName>EarR</BoneName><AtlasName>Pug Atlas</AtlasName>", Saved("Bo(0).xml"));
		Run("click ClothesButton", "click ClothingBodyCategory", "click Party Atlas_ClothingBody_0", "click SaveClothesButton");
		Assert.Contains("<BoneName>ClothingBody</BoneName><AtlasName>Party Atlas</AtlasName>", Saved("Bo(0).xml"));
		// The delete prompt names the chosen pet.
		Run("click DeleteButton");
		Assert.Equal("Do you really want to delete your pet Bo?", Find<UILabel>("DeleteLabel").text);
	}

	[Fact]
	public void TheCreatorsPanelsButtonsAndEarGravity()
	{
		Pet pet = StartCreator();
		// The tool button swaps its tool sprite for a checkmark and opens the tool panel.
		Run("click ToolButton");
		Assert.True(GameObject.Find("ToolButton/CheckmarkSprite") != null && GameObject.Find("ToolButton/ToolSprite") == null);
		Assert.NotNull(GameObject.Find("ToolPanel"));

		Run("click PaintButton");
		// Paint plays the colour panel animation, and after 40 frames the sliders are gone. A
		// second click plays the animation backwards at speed -1 and brings the sliders back.
		Assert.True(Find<Animation>("PaintButton").IsPlaying("ColorButtonAnimation"));
		Run("frames 40");
		Assert.Null(GameObject.Find("HorSlider"));
		Run("click PaintButton", "frames 40");
		Assert.NotNull(GameObject.Find("HorSlider"));
		Assert.Equal(-1f, Find<Animation>("ColorPanel")["ColorPanelAnimation"].speed);

		// Colours and parts share the same space: showing colours hides the parts panel, and the
		// tool button brings it back.
		Run("click ShowColorsButton");
		Assert.NotNull(GameObject.Find("ColorPanel"));
		Assert.Null(GameObject.Find("PartsPanel"));
		Run("click ToolButton");
		Assert.NotNull(GameObject.Find("PartsPanel"));
		// The name screen hides the category panel and the name button until NameBackButton is
		// pressed.
		Run("click NameButton");
		Assert.Null(GameObject.Find("CategoryPanel"));
		Assert.Null(GameObject.Find("NameButton"));
		Run("click NameBackButton");
		Assert.NotNull(GameObject.Find("CategoryPanel"));
		Assert.NotNull(GameObject.Find("NameButton"));
		Run("click CategoryBackButton");
		Assert.Null(GameObject.Find("CategoryPanel"));

		PartsCategoryPanel pages = Find<PartsCategoryPanel>("PartPages");
		// The part pages are linked, with group 1 as group 0's rightGroup.
		Assert.Same(pages.groups[1], pages.groups[0].rightGroup);
		bool more = true;
		// OnRightEvent clears the ref flag and moves the active page from group 0 to group 1.
		// OnLeftEvent on group 1 moves back and marks group 0 active.
		pages.groups[0].OnRightEvent(ref more);
		Assert.False(more);
		Assert.True(pages.groups[1].gameObject.activeSelf && !pages.groups[0].gameObject.activeSelf);
		pages.groups[1].OnLeftEvent(ref more);
		Assert.True(pages.groups[0].isActive && pages.groups[0].gameObject.activeSelf);

		Transform ear = Bone(pet, "EarR").transform;
		Vector3 start = ear.localPosition;
		// Gravity sets the static EarGravity.updateEar and pulls the right ear toward smaller x
		// and y. Within 30 more frames it comes to rest below y 0.7 and stays there.
		Run("click GravityButton", "frames 5");
		Assert.True(EarGravity.updateEar);
		Assert.True(ear.localPosition.x < start.x && ear.localPosition.y < start.y);
		Run("frames 30");
		Vector3 held = ear.localPosition;
		Run("frames 30");
		Assert.Equal(held, ear.localPosition);
		Assert.True(held.y < 0.7f);
	}

	[Fact]
	public void DressUpSavesClothesAndResetDropsUnsavedOnes()
	{
		// Dress-up is opened straight from the main menu on the pet that is saved as Rusty(0).xml.
		Pet pet = StartAtMainMenu();
		Run("click ClothesButton", "click ClothingHeadCategory");
		Assert.True(GameObject.Find("ClothingHeadPanel").activeSelf);
		// Only the chosen clothing panel is active.
		Assert.Null(GameObject.Find("ClothingBodyPanel"));

		Run("click Hat Atlas_ClothingHead_0", "click SaveClothesButton");
		Assert.Equal("Hat Atlas_ClothingHead_0", Bone(pet, "ClothingHead").sprite.name);
		Assert.Contains("<PartName>ClothingHead</PartName><BoneName>ClothingHead</BoneName><AtlasName>Hat Atlas</AtlasName>", Saved("Rusty(0).xml"));

		// Reset drops the unsaved party hat and goes back to the last saved one.
		Run("click Party Atlas_ClothingHead_0", "click ResetClothesButton");
		Assert.Equal("Hat Atlas_ClothingHead_0", Bone(pet, "ClothingHead").sprite.name);
	}

	[Fact]
	public void WriterRoundTripAndIndexRules()
	{
		Pet pet = StartAtMainMenu();
		PetWriterReader writer = Find<PetWriterReader>("PetWriterReader");
		pet.petName = "Ann"; pet.petNoiseProfile = "Kitty"; pet.petPitch = 0.9f;
		// Puts a Pug head coloured 0.25, 0.5, 0.75 on the pet and moves the right arm, so the
		// round trip covers sprite, colour and position.
		pet.SetPetPart(new PetPartData("Head", "Pug Atlas", -1, Vector2.zero, Vector2.zero, 0, 1, 0.25f, 0.5f, 0.75f, 0, 0), false, false, true);
		Bone(pet, "ArmR").transform.localPosition = new Vector3(0.6f, 0.45f, 0);
		// The first write of a new name gets index 0.
		writer.WritePetXml(pet);
		Assert.Equal(0, pet.petIndex);

		// petName is set again after ResetPetParts and before reading, because the reader is given
		// only the folder and index 0.
		pet.ResetPetParts();
		pet.petName = "Ann";
		writer.ReadAndCreatePetXML(pet, "/localPet/", 0);
		Assert.Equal("Pug Atlas_Head", Bone(pet, "Head").sprite.name);
		Assert.Equal(new Color(0.25f, 0.5f, 0.75f, 1), Bone(pet, "Head").color);
		Assert.Equal(0.45f, Bone(pet, "ArmR").transform.localPosition.y, 3);
		Assert.Equal("Kitty", pet.petNoiseProfile);
		Assert.Equal(0.9f, pet.petPitch, 3);

		// Writing again under the same name adds a second file instead of overwriting, so the pet
		// gets index 1 and two Ann files exist.
		writer.WritePetXml(pet);
		Assert.Equal(1, pet.petIndex);
		Assert.Equal(2, PetWriterReader.AmountExist("Ann"));
		// GetPetIndex gives 1, the index just written, and -1 for a name with no files. CheckName
		// is true for index 1 and false for index 2, which was never written.
		Assert.Equal(1, writer.GetPetIndex("Ann"));
		Assert.Equal(-1, writer.GetPetIndex("Nobody"));
		Assert.True(PetWriterReader.CheckName("Ann", 1));
		Assert.False(PetWriterReader.CheckName("Ann", 2));
		Assert.True(PetWriterReader.CheckName("PremadeRusty"));
	}
}
