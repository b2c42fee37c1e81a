/*
 * Holds a list of part lists and, in LoadPets, scans the cachedPets folder under
 * Application.persistentDataPath for files.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PlatformManager : MonoBehaviour 
{
	private List<List<PetPart>> petParts; 
	private string cachedPetsPath = "/cachedPets";
	void Awake()
	{
		petParts = new List<List<PetPart>>();
	}

	void LoadPets()
	{
		PetWriterReader loader = new PetWriterReader();
		Pet pet = new Pet();

		try
	    {
			// GetFiles returns full paths; a missing folder throws DirectoryNotFoundException, an
			// IOException, which is caught below.
			string[] petNames = Directory.GetFiles(Application.persistentDataPath + cachedPetsPath);
			foreach(string petName in petNames)
			{
				
			}   
	    } 
		catch (IOException) 
	    {
	    }
	}
}
