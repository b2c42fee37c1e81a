/*
 * Reads and writes a pet's part layout as XML files in persistentDataPath/localPet, named
 * "<name>(<index>).xml". On the read side, the short ReadPetXml overloads seed a missing file from
 * Resources. The three-argument overload then parses it with XmlTextReader into PetPart clones of
 * basePart, which ConstructPet applies to the pet in baseBoneNames order and destroys. On the
 * write side, WritePetXml serializes the pet's part data together with the live sprite-bone
 * transforms and then requests a screenshot. The shared canEdit flag decides whether a write keeps
 * the pet's index and overwrites, or picks a new index; EditPetXml sets it around one write.
 */
using UnityEngine;

using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class PetWriterReader : MonoBehaviour
{
    /// <summary>
    /// Set by each read, write and ConstructPet call to the pet passed in, or to the scene object
    /// named "Pet" when a read gets null.
    /// </summary>
    public Pet pet;
	/// <summary>
	/// Template cloned with Instantiate for each PartName element; the clones carry the parsed
	/// values until ConstructPet applies and destroys them.
	/// </summary>
	public PetPart basePart;
	public List<string> boneNames = new List<string>();
	/// <summary>
	/// Cleared and refilled by every ReadPetXml call and returned by reference, so a later read
	/// changes a list that an earlier caller still holds.
	/// </summary>
	public List<PetPart> petParts = new List<PetPart>();
	/// <summary>
	/// Index in petParts of the part that text nodes are written into; it is set on each PartName
	/// element.
	/// </summary>
	private int currentPartIndex;
	
	public UILabel tempLabel = new UILabel();
	
	public bool petIsReady;
	public bool canEdit;
	
	/// <summary>
	/// ConstructPet applies parts in this order and skips any part whose first bone name is not
	/// listed here.
	/// </summary>
	private string[] baseBoneNames = {"Head", "WhiskersR", "WhiskersL", "Mouth", "Nose", "EyeL", "EyeR", 
                                      "EarL", "EarR", "InnerEarL", "InnerEarR", "FootL", "FootR", "InnerFootL", "InnerFootR", "Tail", 
                                      "ArmL", "ArmR", "InnerArmL", "InnerArmR", "Body", "InnerBody", "ClothingHead", "ClothingEyes", "ClothingBody", "ClothingArmLeft", "ClothingArmRight", "ClothingFace", "ClothingNeck"};
	
	private XmlTextWriter textWriter;
	//this is for the screenshot
	public Camera petCamera;
	/// <summary>
	/// Size in pixels of the square that TakePhoto cuts from the centre of the screen, each
	/// multiplied by scalingFactor.
	/// </summary>
	private int spriteWidth = 128;
	private int spriteHeight = 128;
	private int scalingFactor = 1;
	
	/// <summary>
	/// If the numbered file is missing, it is seeded from Resources. The read below then uses the
	/// pet's own index; a negative one looks for "Premade&lt;name&gt;.xml" first.
	/// </summary>
	public List<PetPart> ReadPetXml(Pet _pet) {
        Debug.Log(_pet.petName);
        // File name pattern shared by reads and writes: "Rusty" with index 2 becomes
        // "Rusty(2).xml".
        string path = Application.persistentDataPath + "/localPet/" + _pet.petName + "(" + _pet.petIndex + ").xml";
		if(!File.Exists(path)) {
			// The bundled asset is looked up by pet name alone; when none exists, nothing is
			// written and the three-argument read falls back.
			TextAsset premadePet = (TextAsset)Resources.Load("PremadePets/" + _pet.petName);
			
			DirectoryInfo directory = new DirectoryInfo(Application.persistentDataPath + "/localPet");
			if (!directory.Exists) {
	            Debug.Log("Creating subdirectory");
	            directory.Create();
	        }
			
			if(premadePet != null) {
				StreamWriter sw = File.CreateText(path);
				sw.Write(premadePet.text);
				sw.Close();
			}
		}
        return ReadPetXml(_pet, null, _pet.petIndex);
     }
	
	/// <summary>
	/// Reads the pet xml and sets _lablel.text to the loaded percentage (in the splash screen).
	/// </summary>
	/// <returns>A list of PetParts.</returns>
	/// <param name="_pet">_pet.</param>
	/// <param name="_label">_label.</param>
	public List<PetPart> ReadPetXml(Pet _pet, UILabel _label) {
		// The label is only stored; the seeding and the read below match the one-argument
		// overload.
		tempLabel = _label;
		string path = Application.persistentDataPath + "/localPet/" + _pet.petName + "(" + _pet.petIndex + ").xml";
		if(!File.Exists(path)) {
			TextAsset premadePet = (TextAsset)Resources.Load("PremadePets/" + _pet.petName);
			
			DirectoryInfo directory = new DirectoryInfo(Application.persistentDataPath + "/localPet");
			if (!directory.Exists) {
	            directory.Create();
	        }
			
			if(premadePet != null) {
				StreamWriter sw = File.CreateText(path);
				sw.Write(premadePet.text);
				sw.Close();
			}
		}
		
		return ReadPetXml(_pet, null, _pet.petIndex);
	}
	
	public List<PetPart> ReadPetXml(Pet _pet, string _path, int _petIndex) {
		pet = _pet;
		// A null pet falls back to the scene object named "Pet"; without one, the read returns
		// null, which ConstructPet logs and ignores.
		if(pet == null) {
			GameObject inGameObject = GameObject.Find("Pet");
			if(inGameObject) {
				pet = inGameObject.GetComponent<Pet>();
				if(pet == null) {
					Debug.LogError("Pet is NULL in ReadPetXml");
					return null;
				}
			} else {
				Debug.LogError("Pet is NULL in ReadPetXml");
				return null;
			}
		}

        if(string.IsNullOrEmpty(_path)) {
            _path = "/localPet/";
        }
		// Static and set before any part is cloned, so every PetPart created here sees this pet.
		PetPart.pet = pet;
		petParts.Clear();

        // Example for "Rusty": index 2 reads Rusty(2).xml. Index -1 tries PremadeRusty.xml, then
        // Rusty(-1).xml, and with neither present reads the bundled PremadeRusty asset.
        string path = Application.persistentDataPath + _path + pet.petName + "(" + _petIndex + ").xml";
        if(_petIndex < 0) {
             path = Application.persistentDataPath + _path + "Premade" + pet.petName + ".xml";
        }

        // True means no file was found and the bundled asset is parsed instead.
        bool file = false;
        if(!File.Exists(path)){
            path = Application.persistentDataPath + _path + pet.petName + "(" + _petIndex + ").xml";
            if(!File.Exists(path)) {
                file = true;
            }
        }
        
        MemoryStream memStream;

        if(file) {
            TextAsset premadeRusty = (TextAsset)Resources.Load("PremadePets/PremadeRusty", typeof(TextAsset));
            memStream = new MemoryStream(premadeRusty.bytes);
        } else {
            // The whole file is loaded into memory before parsing starts.
            memStream = new MemoryStream(File.ReadAllBytes(path));
        }

		try {
			XmlTextReader reader = new XmlTextReader(memStream);

			string localName = string.Empty;
			// Pivot and Translation both hold X and Y children; this flag, set on their start
			// tags, decides where those values go.
			bool isTranslation = false;
			// Colour and translation values are buffered across text nodes and committed on Blue
			// and on translation Y. So Red and Green must come before Blue, and X before Y, which
			// is the order WritePetXml uses. Values left from an earlier part carry over into the
			// next one.
			float red = 0.0f, green = 0.0f, blue = 0.0f;
			float tempTransX = 0.5f, tempTransY = 0.5f;
			
			while(reader.Read()) {

				switch(reader.NodeType) {
				case XmlNodeType.Element:
					// Text nodes are routed by the name of the last element opened, which is why
					// that name is saved here.
					localName = reader.Name;
					switch(reader.Name) {
					case "PetName":
						// ReadString consumes the element's text, so these elements never reach
						// the Text branch below.
						pet.petName = reader.ReadString();
                            Debug.Log("Petname: " + pet.petName);
						break;
                    case "PetNoiseProfile":
                        pet.petNoiseProfile = reader.ReadString();

                        // Each clip is assigned only when the pool holds the matching
                        // "<profile>Jump", "DiamondGrab" or "Victory" name; otherwise the pet
                        // keeps the clip it already had.
                        if(SoundPool.HasAudioClip(pet.petNoiseProfile + "Jump")) {
                            pet.jumpAudioClip = SoundPool.FindJumpAudioClip(pet.petNoiseProfile);
                        }
                        if(SoundPool.HasAudioClip(pet.petNoiseProfile + "DiamondGrab")) {
                            pet.diamondGrabAudioClip = SoundPool.FindDiamondGrabAudioClip(pet.petNoiseProfile);
                        }
                        if(SoundPool.HasAudioClip(pet.petNoiseProfile + "Victory")) {
                            pet.victoryAudioClip = SoundPool.FindVictoryAudioClip(pet.petNoiseProfile);
                        }


                        Debug.Log("NOISE PROFILE: " + pet.petNoiseProfile);
                        break;
                    case "PetPitch":
                        // A value that fails to parse sets the out target to 0.
                        float.TryParse(reader.ReadString(), out pet.petPitch);
                        Debug.Log("Pet Pitch: " + pet.petPitch);
                        break;
					case "PartName":
						// Each PartName starts a new part, and every field that follows until the
						// next PartName belongs to it.
						petParts.Add((PetPart)Instantiate(basePart));
						currentPartIndex = petParts.Count - 1;
						petParts[currentPartIndex].petPartName = reader.ReadString();
						break;
					case "Pivot":
						isTranslation = false;
						break;
					case "Translation":
						isTranslation = true;
						break;
					}
					break;
				case XmlNodeType.Text:
					// A part field seen before any PartName indexes an empty list and throws,
					// which ends the read in the catch.
					switch(localName) {
					case "BoneName":
						if(petParts[currentPartIndex].boneNames == null) {
							petParts[currentPartIndex].boneNames = new List<string>();
						}
						
						string name = reader.Value;
						// Duplicate bone names within one part are dropped.
						if(!petParts[currentPartIndex].boneNames.Contains(name)) {
							petParts[currentPartIndex].boneNames.Add(name);
						}
						break;
					case "AtlasName":
						petParts[currentPartIndex].atlasName = reader.Value;
                        Debug.Log(petParts[currentPartIndex].atlasName);
						break;
					case "NameID":
						Int32.TryParse(reader.Value, out petParts[currentPartIndex].nameID);
						break;
					case "X":
						if(isTranslation) {
							float.TryParse(reader.Value, out tempTransX);
						} else {
							float.TryParse(reader.Value, out petParts[currentPartIndex].pivot.x);
						}
						break;
					case "Y":
						if(isTranslation) {
							float.TryParse(reader.Value, out tempTransY);
							// Translation is committed only on Y, so an X without a following Y
							// leaves the part's xTrans unchanged.
							petParts[currentPartIndex].xTrans = tempTransX;
							petParts[currentPartIndex].yTrans = tempTransY;
						} else {
							float.TryParse(reader.Value, out petParts[currentPartIndex].pivot.y);
						}	
						break;
					case "Rotation":
						float.TryParse(reader.Value, out petParts[currentPartIndex].rotation);
						// Only a log, but it reads boneNames[0], so BoneName must come before
						// Rotation or the read ends in the catch.
						if(petParts[currentPartIndex].boneNames[0].Contains("Ear")){
							Debug.Log("EAR ROTATION: " + petParts[currentPartIndex].rotation);
						}
						break;
					case "Scale":
						float.TryParse(reader.Value, out petParts[currentPartIndex].scale);
						break;
					case "Red":
						float.TryParse(reader.Value, out red);
						break;
					case "Green":
						float.TryParse(reader.Value, out green);
						break;
					case "Blue":
						float.TryParse(reader.Value, out blue);
						// Alpha is fixed at 1.
						petParts[currentPartIndex].color = new Color(red, green, blue, 1.0f);
						break;
					}
					break;				
				}
			}
        } catch {
            Debug.LogError("Doesn't Even READ!");
        }
        Debug.Log("Finished Reading");
		return petParts;
	}
	
	public void ReadAndCreatePetXML(Pet _pet) {
		// A null read result reaches ConstructPet, which logs it and returns.
		ConstructPet(_pet, ReadPetXml(_pet));
	}
	
	/// <summary>
	/// Reads the xml with a percentage loading label, assigns to pet, and constructs.
	/// </summary>
	/// <param name="_pet">_pet is the pet being constructed</param>
	/// <param name="_label">_label is the label that should be set to a percentage of how far the pet has been loaded in the Splash screen.</param>
	public void ReadAndCreatePetXML(Pet _pet, UILabel _label) {
		ConstructPet(_pet, ReadPetXml(_pet, _label));
	}
	
	public void ReadAndCreatePetXML(Pet _pet, string _path, int _petIndex) {
		ConstructPet(_pet, ReadPetXml(_pet, _path, _petIndex));
	}

    public void WritePetXml(Pet _pet) {
        // Writes under the pet's current index.
        WritePetXml(_pet, string.Empty, _pet.petIndex);
    }
	
	public void WritePetXml(Pet _pet, string _path, int _petIndex) {
		pet = _pet;
		
		if(pet == null || pet.petParts == null) {
			if(pet == null) {
				Debug.LogError("Pet is null");
			}
			if(pet != null && pet.petParts == null) {
				Debug.LogError("Pet Parts is null");
			}
			return;
		}
        Debug.Log(" Writing Pet: " + pet.petName);
		int index = _petIndex;
		// Without edit mode, or with a negative index, the index becomes the first one with no
		// file. With only "Rusty(1).xml" present, it is 0.
		if(!canEdit || index < 0) {
			// Example: with Rusty(0) and Rusty(1) on disk, GetPetIndex returns 1 and the new file
			// is Rusty(2).
			index = GetPetIndex(_pet.petName.Trim()) + 1;
			Debug.Log("Pet Index: " + index);
		}
		
		string xmlDir = Application.persistentDataPath + "/localPet/" + _pet.petName.Trim() + "(" + index + ").xml";
        Debug.Log("In WritePetXML: " + xmlDir);
        string imageDir = Application.persistentDataPath + "/localPet/images/" + pet.petName + "(" + index + ").png";
		
		// In edit mode, the file at the kept index is overwritten; otherwise an existing file at
		// that path is left alone and nothing is written.
		if(!File.Exists(xmlDir) || canEdit) {
			try {
                textWriter = new XmlTextWriter(xmlDir, null);
               
				textWriter.WriteStartDocument();
				// Everything sits under one Pet root, and parts follow PetPitch with no wrapper
				// element per part; ReadPetXml relies on PartName to split them.
				textWriter.WriteStartElement("Pet");
				
				//Writes the Petname
				textWriter.WriteStartElement("PetName");
				textWriter.WriteString(pet.petName);
				textWriter.WriteEndElement();

                textWriter.WriteStartElement("PetNoiseProfile");
                textWriter.WriteValue(pet.petNoiseProfile);
                textWriter.WriteEndElement();


                textWriter.WriteStartElement("PetPitch");
                textWriter.WriteValue(pet.petPitch);
                textWriter.WriteEndElement();

                Sprite sprite = Sprite.Create(new Texture2D(2,2), new Rect(0,0,2,2), Vector2.zero);
                bool[] names = new bool[baseBoneNames.Length];
				for(int i = 0; i < pet.petParts.Count; i++) {

                    if(i < baseBoneNames.Length) {
                        names[i] = false;
                        for(int j = 0; j < baseBoneNames.Length; j++) {
                            if(pet.petParts[i].boneName.Contains(baseBoneNames[j])) {
                                names[i] = true;
                                break;
                            }
                        }
                    }

					PetPartData partData = pet.petParts[i];
					// Exact name match. A part with no matching sprite bone is written with
					// translation 0,0, rotation 0 and scale 1.
					SpriteRenderer spriteBone = pet.spriteBones.Find(x => x.name == partData.boneName);
					
					// PartName and BoneName both hold boneName.
					textWriter.WriteStartElement("PartName");
					textWriter.WriteString(partData.boneName);
					textWriter.WriteEndElement();
					
					textWriter.WriteStartElement("BoneName");
					textWriter.WriteString(partData.boneName);
					textWriter.WriteEndElement();
					
					textWriter.WriteStartElement("AtlasName");
					textWriter.WriteString(partData.atlasName);
					textWriter.WriteEndElement();
					
					textWriter.WriteStartElement("NameID");
					textWriter.WriteValue(partData.imageID);
					textWriter.WriteEndElement();
					
					// Pivot comes from the part data, while translation, rotation and scale below
					// come from the live sprite transform.
					textWriter.WriteStartElement("Pivot");
					textWriter.WriteStartElement("X");
					textWriter.WriteValue(partData.pivot.x);
					textWriter.WriteEndElement();
					textWriter.WriteStartElement("Y");
					textWriter.WriteValue(partData.pivot.y);
					textWriter.WriteEndElement();
					textWriter.WriteEndElement();
					textWriter.WriteStartElement("Translation");

                    

					textWriter.WriteStartElement("X");
                    float tempX = (spriteBone != null) ? spriteBone.transform.localPosition.x : 0.0f;
                    // Left bones that are not Inner store x and scale negated, and every other bone
                    // stores rotation negated: the inverse of how SetPetPart applies xTrans,
                    // rotation and scale.
                    bool mirrored = spriteBone != null && spriteBone.name.EndsWith("L") && !spriteBone.name.Contains("Inner");
                    if(mirrored) {
                        tempX *= -1;
                    }
					textWriter.WriteValue(tempX);
					
					textWriter.WriteEndElement();
					textWriter.WriteStartElement("Y");

                    float tempY = (spriteBone != null) ? spriteBone.transform.localPosition.y : 0.0f;
					textWriter.WriteValue(tempY);
					
					textWriter.WriteEndElement();
					textWriter.WriteEndElement();
					textWriter.WriteStartElement("Rotation");
					
					// eulerAngles.z lies in 0..360, so a tilt of -30 degrees is written as -330, or
					// as 330 for a mirrored bone.
					float tempAngle = (spriteBone != null) ? spriteBone.transform.localRotation.eulerAngles.z : 0.0f;
                    if(spriteBone != null && !mirrored) {
                            tempAngle *= -1;
                    }

					textWriter.WriteValue(tempAngle);
					
					textWriter.WriteEndElement();
					textWriter.WriteStartElement("Scale");
					
					// Only the x scale is stored, matching the single Scale value the reader
					// loads.
					float tempScale = (spriteBone != null) ? spriteBone.transform.localScale.x : 1.0f;
                    if(mirrored) {
                         tempScale *= -1;
                    }
					textWriter.WriteValue(tempScale);
					
					textWriter.WriteEndElement();
					textWriter.WriteStartElement("Color");
					textWriter.WriteStartElement("Red");
					textWriter.WriteValue(partData.red);
					textWriter.WriteEndElement();
					textWriter.WriteStartElement("Green");
					textWriter.WriteValue(partData.green);
					textWriter.WriteEndElement();
					textWriter.WriteStartElement("Blue");
					textWriter.WriteValue(partData.blue);
					textWriter.WriteEndElement();
					textWriter.WriteEndElement();
				}
				
				textWriter.WriteEndDocument();
				
				textWriter.Close ();
				
				// Updated only after the XML is closed, so a later WritePetXml(Pet) or EditPetXml
				// reuses this index.
				pet.petIndex = index;

                ScreenCaptureCamera.Singleton.TakeScreen(pet.petName, index);
                Debug.Log("Finished Writing");
			} catch(IOException ex) {
                Debug.LogError("Error in Writing Pet!" + ex);            
            }
		}
	}
	
	public void EditPetXml(Pet _pet) {
		// canEdit makes WritePetXml keep the pet's index and overwrite its file; it is reset right
		// after.
		canEdit = true;
		WritePetXml(_pet);
		canEdit = false;
	}
	
	public void ConstructPet(Pet _pet, List<PetPart> _petParts) {
		pet = _pet;
		if(pet == null) {
			Debug.LogError("Pet is null");
			return;
		}
		PetPart.pet = _pet;
		if(_petParts == null) {
			Debug.LogError("Pet Parts were null in Construct Pet");
			return;
		}
		// Existing parts are cleared before the new ones are applied.
		pet.petParts.Clear();
		
		// The outer loop over base bone names fixes the apply order. For each name, the first part
		// whose first bone name equals it exactly is applied and its object destroyed; unmatched
		// parts and later duplicates stay alive and unapplied.
		for(int j = 0; j < baseBoneNames.Length; j++) {
			foreach(PetPart part in _petParts) {
				if(part.boneNames[0].Equals(baseBoneNames[j])) {
                    pet.SetPetPart(part.ToPetPartData(), true, true, true);
                    Destroy(part.gameObject);
					break;
				}
			}
		}
		petIsReady = true;
	}
	
	public void ResetPetParts() {
		pet.ResetPetParts();
	}
	
	/// <summary>
	/// Counts up from 0 while files exist and returns the last index of that unbroken run. It
	/// returns -1 if (0) is missing, and a gap ends the count, so with (0) and (2) present it
	/// returns 0.
	/// </summary>
	public int GetPetIndex(string _petName) {
		int index = 0;
		while(File.Exists(Application.persistentDataPath + "/localPet/" + _petName + "(" + index + ").xml")) {
			index++;
		}
		return index - 1;
	}

    public static bool CheckName(string _petName) {
        return CheckName(_petName, -1);
    }

	public static bool CheckName(string _petName, int _petIndex) {
        if(_petIndex < 0) {
            // A negative index checks the unnumbered "<name>.xml".
            return File.Exists(Application.persistentDataPath + "/localPet/" + _petName.Trim() + ".xml");
        }
		return File.Exists(Application.persistentDataPath + "/localPet/" + _petName.Trim() + "(" + _petIndex + ").xml");
	}

    public static int AmountExist(string _petName) {
        int amount = 0;
        // The pattern matches any file directly in localPet whose name starts with the trimmed
        // name, so "Rusty" also counts "RustyTwo(0).xml"; files under images are not counted.
        string[] files = Directory.GetFiles(Application.persistentDataPath + "/localPet/", _petName.Trim() + "*");
        if(files != null) {
            amount = files.Length;
        }

        return amount;
    }
	
	/// <summary>
	/// Coroutine that waits for the end of the frame so the pet camera has rendered before pixels
	/// are read.
	/// </summary>
	private IEnumerator TakePhoto(string _petName, int _petIndex) {
        if(pet == null || petCamera == null || string.IsNullOrEmpty(_petName)) {
            yield break;
        }

        petCamera.gameObject.SetActive(true);

        yield return new WaitForEndOfFrame();

        // Each dimension of the texture is the smaller of the screen size and the 128-pixel sprite
        // size, times scalingFactor.
        Texture2D tex = new Texture2D(Mathf.Min(Screen.width * scalingFactor, spriteWidth * scalingFactor), Mathf.Min(Screen.height * scalingFactor, spriteHeight * scalingFactor));
        float normalizedWidth = (float)spriteWidth/(float)Screen.width;
        float normalizedHeight = (float)spriteHeight/(float)Screen.height;
        

        // Both branches cut a sprite-sized square centred on the screen. On an 800x600 screen with
        // scalingFactor 1, the rectangle starts at 336,236 and is 128 by 128.
        tex.ReadPixels(new Rect((tex.width != Screen.width * scalingFactor) ?Screen.width * scalingFactor/2 - spriteWidth * scalingFactor/2 : Screen.width * scalingFactor/2-  (Screen.width * normalizedWidth * scalingFactor/2f), 
                                (tex.height!= Screen.height * scalingFactor)?Screen.height * scalingFactor/2 - spriteHeight * scalingFactor/2: Screen.height * scalingFactor/2 - (Screen.height * normalizedHeight * scalingFactor/2f),
                                 spriteWidth * scalingFactor, spriteHeight * scalingFactor), 0, 0);

        petCamera.gameObject.SetActive(false);

        // Magenta pixels are replaced with transparent ones, so magenta areas come out clear in
        // the saved PNG.
        for(int j = 0; j < tex.height; j++) {
            for(int i = 0; i < tex.width; i++) {
                if(tex.GetPixel(i,j).Equals(Color.magenta)) {
                    tex.SetPixel(i,j, Color.clear);  
                }
            }
        }


		tex.Apply();


        byte[] bytes =  tex.EncodeToPNG();
		string path = Application.persistentDataPath + "/localPet/images/";
		if(!Directory.Exists(path)) {
			Directory.CreateDirectory(path);
		}
        // A negative index saves "<name>.png"; otherwise the file is "<name>(<index>).png",
        // matching the XML file's name.
        string filePath = (_petIndex >= 0) ? path + _petName.Trim() + "(" + _petIndex + ").png" : path + _petName.Trim() + ".png";
		File.WriteAllBytes(filePath, bytes);


        // Releases the texture created above.
        Destroy(tex);
	}
}
