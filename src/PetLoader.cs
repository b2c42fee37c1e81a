/*
 * Copies the pet XML and image assets bundled under Resources into a localPet folder in persistent
 * storage, and answers questions about what that folder holds. LoadPremades and LoadCredits each
 * create their target folder through SetupDirectories and then write one file per asset. Both
 * store their asset count in numberOfPremades, which DifferenceInPremades later compares against
 * the premade XML files on disk. The Get methods read the folder back as full file paths or raw
 * PNG bytes for other code to use.
 */
using System;
using UnityEngine;
using System.IO;

public class PetLoader : MonoBehaviour
{
    /// <summary>
    /// Count of assets from the most recent LoadPremades or LoadCredits call. It is 0 until one
    /// runs, so DifferenceInPremades reports a difference as soon as any premade XML is on disk.
    /// </summary>
    public static int numberOfPremades;
    public static void LoadPremades() {
        string applicationpath = Application.persistentDataPath + "/localPet/";
        UnityEngine.Object[] premadePets = Resources.LoadAll("PremadePets", typeof(TextAsset));
        UnityEngine.Object[] premadeImages = Resources.LoadAll("PremadePets/Images", typeof(Texture2D));
        
        Debug.Log("NUMBER OF PREMADE PETS: " + premadePets.Length);
        numberOfPremades = premadePets.Length;
        // Must run before the writes, because it creates the folder and the images subfolder that
        // the image loop writes into.
        SetupDirectories(applicationpath);

        // Any failed write or cast ends both loops at once; files written before it stay on disk.
        try {
            for(int i = 0; i < premadePets.Length; i++) {
                // Each text asset becomes <asset name>.xml, replacing any file of that name, since
                // File.CreateText truncates an existing file.
                StreamWriter sw = File.CreateText(applicationpath + "/" + premadePets[i].name + ".xml");
                TextAsset ta = (TextAsset)premadePets[i];
                sw.Write(ta.text);
                sw.Close();
            }

            for(int i = 0; i < premadeImages.Length; i++) {
                Texture2D tex = (Texture2D)premadeImages[i];
                byte[] bytes =  tex.EncodeToPNG();
                // Images land in localPet/images as <asset name>.png, the folder GetPetImage reads
                // from.
                File.WriteAllBytes(applicationpath + "/images/" + premadeImages[i].name + ".png", bytes);
            }
        } catch {
            Debug.LogError("Premade Load error");
        }
    }

    public static void LoadCredits() {
        string applicationpath = Application.persistentDataPath + "/localPet/credits/";
        UnityEngine.Object[] premadePets = Resources.LoadAll("Credits", typeof(TextAsset));

        numberOfPremades = premadePets.Length;
        // This also creates credits/images, because SetupDirectories adds an images subfolder
        // under any path it is given.
        SetupDirectories(applicationpath);

        try {
            for(int i = 0; i < premadePets.Length; i++) {
                StreamWriter sw = File.CreateText(applicationpath + "/" + premadePets[i].name + ".xml");
                TextAsset ta = (TextAsset)premadePets[i];
                sw.Write(ta.text);
                sw.Close();
            }		
        } catch {
            Debug.LogError("Credits Load error");
        }
    }

    /// <summary>
    /// Creates the folder and its images child if they are absent; DirectoryInfo.Create also makes
    /// missing parent folders, and existing folders are left as they are.
    /// </summary>
    public static void SetupDirectories(string _path) 
    {
        DirectoryInfo directory = new DirectoryInfo(_path);
        if (!directory.Exists) {
            Debug.Log("Creating subdirectory");
            directory.Create();
        }
    
        DirectoryInfo imageDirectory = new DirectoryInfo(_path + "images/");
        if (!imageDirectory.Exists) {
            Debug.Log("Creating images subdir");
            imageDirectory.Create();
        }
    }

    public static string[] GetPetFiles() {
        if(!Directory.Exists(Application.persistentDataPath + "/localPet/images")) {
            Directory.CreateDirectory(Application.persistentDataPath + "/localPet/images");
        }
        // Lists only files directly in localPet, so the PNGs under images are not included.
        return Directory.GetFiles(Application.persistentDataPath + "/localPet/");
    }

    public static string[] GetPetImages() {
        if(!Directory.Exists(Application.persistentDataPath + "/localPet/images")) {
            Directory.CreateDirectory(Application.persistentDataPath + "/localPet/images");
        }
        return Directory.GetFiles(Application.persistentDataPath + "/localPet/images/");
    }

    /// <summary>
    /// The name is used verbatim as the file name, so it must include the extension, e.g.
    /// "Rusty(0).png"; a missing file yields null.
    /// </summary>
    public static byte[] GetPetImage(string _petName) {
        string imageName = Application.persistentDataPath + "/localPet/images/" + _petName;

        if(File.Exists(imageName)) {
            return File.ReadAllBytes(imageName);
        }
        return null;
    }

    public static bool HasPremadesInDirectory() {
        string[] files = Directory.GetFiles(Application.persistentDataPath + "/localPet/");
        if(files.Length == 0) {
            return false;
        }
        for(int i = 0; i < files.Length; i++) {
            // A substring test over the full path, so a matching folder name also counts.
            if(files[i].Contains(".xml") && files[i].Contains("Premade")) {
                return true;
            }
        }
        return false;
    }

    public static bool HasPetInDirectory() {
        SetupDirectories(Application.persistentDataPath + "/localPet/");
        string[] files = Directory.GetFiles(Application.persistentDataPath + "/localPet/");
        for(int i = 0; i < files.Length; i++) {
            if(files[i].Contains(".xml")) {
                return true;
            }
        }

        // Reached only when no path contains ".xml": an empty folder returns true, and a folder
        // with files but no XML returns false.
        if(files.Length == 0) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Counts premade XML files with the same test as HasPremadesInDirectory and returns true when
    /// that count differs from numberOfPremades; with 3 assets loaded and 2 matching files, it
    /// returns true.
    /// </summary>
    public static bool DifferenceInPremades() {
        string[] files = Directory.GetFiles(Application.persistentDataPath + "/localPet/");
        int accum = 0;
        for(int i = 0; i < files.Length; i++) {
            accum += (files[i].Contains(".xml") && files[i].Contains("Premade")) ? 1 : 0;
        }
        if(accum != numberOfPremades) {
            return true;
        }
        return false;
    }
}
