/*
 * Drives the main menu from the host's start, each test in a fresh world and data path. The
 * premade pet is checked on disk and on show with its sprites, colours, mirroring and voice. Saved
 * pets made by WritePet are then chosen, deleted, or refused deletion through clicks. The camera
 * clips that menu buttons play are checked for direction and speed, and DeletePet's return codes
 * and the file-name parsing are called directly.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : HostTest
{
	[Fact]
	public void ThePremadePetIsOnShowWithItsPartsSpritesAndVoice()
	{
		Pet pet = StartAtMainMenu();

		// The premade pet's XML and image appear in localPet after the start alone, without the
		// test writing them.
		Assert.True(File.Exists(Path.Combine(dataPath, "localPet/PremadeRusty.xml")));
		Assert.True(File.Exists(Path.Combine(dataPath, "localPet/images/PremadeRusty.png")));
		Assert.NotNull(Find<ChoosePet>("Rusty").petImage.mainTexture);
		Assert.Equal("Rusty", Find<UILabel>("PetNameLabel").text);
		Assert.Equal("Rusty", pet.petName);
		// An index of -1 marks the premade pet, the same value GetPetIndexFromFileName gives for a
		// name with no number in parentheses.
		Assert.Equal(-1, pet.petIndex);
		Assert.Equal("Rusty Atlas_Ear", Bone(pet, "EarL").sprite.name);
		Assert.Equal(new Color(0.8f, 0.5f, 0.25f, 1f), Bone(pet, "Head").color);
		// The left ear bone is drawn mirrored through a negative x scale.
		Assert.Equal(-1f, Bone(pet, "EarL").transform.localScale.x);
		Assert.Equal("PupJump", pet.jumpAudioClip.name);
		Assert.Equal(new Vector3(-15, 0.2f, 0), pet.transform.position);
		Assert.Equal(Pet.CurrentState.Still, pet.currentState);
		Assert.Empty(errors);
	}

	[Fact]
	public void ChoosingAnotherPetLoadsItsFile()
	{
		// The index comes from the parentheses in the file name, so Zed(0) gives 0 and Zoe(10)
		// gives 10, both digits read as one number.
		WritePet("Zed(0)", "Zed", "Pug Atlas", "Kitty");
		WritePet("Zoe(10)", "Zoe", "Pug Atlas", "Pup");
		Pet pet = StartAtMainMenu();
		Assert.Equal("Rusty", pet.petName);

		Run("click Zed");

		Assert.Equal("Zed", Find<UILabel>("PetNameLabel").text);
		Assert.Equal(0, pet.petIndex);
		Assert.Equal("Pug Atlas_Head", Bone(pet, "Head").sprite.name);
		Assert.Equal("Pug Atlas_InnerFoot", Bone(pet, "InnerFootR").sprite.name);
		Assert.Equal("KittyVictory", pet.victoryAudioClip.name);
		Assert.Equal(29, pet.petParts.Count);

		Run("click Zoe");
		Assert.Equal("Zoe", Find<UILabel>("PetNameLabel").text);
		Assert.Equal(10, pet.petIndex);
	}

	[Fact]
	public void DeletingASavedPetRemovesItsFilesAndButtonButAPremadeStays()
	{
		string xml = WritePet("Zed(0)", "Zed", "Pug Atlas", "Kitty");
		string png = Path.Combine(dataPath, "localPet/images/Zed(0).png");
		Directory.CreateDirectory(Path.GetDirectoryName(png));
		// An image is written beside the XML so the deletion can be seen removing both files.
		File.WriteAllBytes(png, new Texture2D(1, 1).EncodeToPNG());
		Pet pet = StartAtMainMenu();

		Run("click Zed", "click DeleteButton");
		Assert.Equal("Do you really want to delete your pet Zed?", Find<UILabel>("DeleteLabel").text);
		Run("click YesButton");

		Assert.False(File.Exists(xml));
		Assert.False(File.Exists(png));
		Assert.Null(GameObject.Find("Zed"));
		Assert.Equal("Zed says goodbye.", Find<UILabel>("DeleteLabel").text);
		Assert.Equal("Rusty", pet.petName);

		// With the premade pet chosen again, a delete only changes the label, and its XML stays.
		Run("click DeleteButton", "click YesButton");
		Assert.Equal("Rusty doesn't want to leave.", Find<UILabel>("DeleteLabel").text);
		Assert.True(File.Exists(Path.Combine(dataPath, "localPet/PremadeRusty.xml")));
	}

	[Fact]
	public void TheMenuHandlersPlayTheCameraClipsForwardAndBack()
	{
		StartAtMainMenu();
		Animation menu = Find<Animation>("MenuCamera"), petCam = Find<Animation>("PetCamera");

		Run("click TitleButton");
		Assert.True(menu.IsPlaying("menu_camera_1") && petCam.IsPlaying("pet_cam_1"));
		Assert.Equal(1f, menu["menu_camera_1"].speed);
		Run("frames 60");
		Assert.False(menu.IsPlaying("menu_camera_1"));

		Run("click PetsBackButton");
		Assert.True(menu.IsPlaying("menu_camera_2"));
		// The back button plays the second clip backwards from near its end, at speed -1 and with
		// a time past 0.9.
		Assert.Equal(-1f, menu["menu_camera_2"].speed);
		Assert.True(menu["menu_camera_2"].time > 0.9f);

		Run("click ClothesButton");
		Assert.True(menu.IsPlaying("menu_camera_7"));

		MenuManager.GoToMenu(MenuManager.FirstMenu.GameType);
		Run("frames 2");
		Assert.Equal(-40f, Find<Transform>("MenuCamera").position.y);
	}

	[Fact]
	public void DeleteCodesAndFileNameRules()
	{
		string xml = WritePet("Zed(0)", "Zed", "Pug Atlas", "Kitty");
		Pet pet = StartAtMainMenu();
		CharChooserGUI chooser = Find<CharChooserGUI>("CharChooserGUI");
		// No saved pet chosen gives -1, and a chosen pet whose XML is gone gives -2; with the XML
		// back but no image written, -3 comes back and the XML is still removed.
		Assert.Equal(-1, chooser.DeletePet());

		Run("click Zed");
		File.Delete(xml);
		Assert.Equal(-2, chooser.DeletePet());
		WritePet("Zed(0)", "Zed", "Pug Atlas", "Kitty");
		Assert.Equal(-3, chooser.DeletePet());
		Assert.False(File.Exists(xml));

		Assert.Equal("Rusty", chooser.FormatButtonName("Rusty(2)"));
		Assert.Equal("Rusty", chooser.FormatButtonName("PremadeRusty"));
		Assert.Equal(2, chooser.GetPetIndexFromFileName("Rusty(2)"));
		Assert.Equal(-1, chooser.GetPetIndexFromFileName("PremadeRusty"));
		Assert.Equal(2, chooser.GetPetIndexFromFileName("PremadeRusty(2)"));
	}
}
