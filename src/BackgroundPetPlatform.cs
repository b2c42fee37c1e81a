using UnityEngine;
using System.Collections.Generic;

public class BackgroundPetPlatform : MonoBehaviour {

	public List<PetPart> pets;
	public List<int> animationIndex;
	public List<Vector2> petPosition;
	
	
	public Texture platform;
	
	
	void Start () 
	{
	
	}
	
	
	void Update () 
	{
	
	}
	
	//set the platform of the background with the new petlist
	void SetPets(List<PetPart> petList)
	{
		// Copies only as many entries as both lists hold. The pets list is never resized, and
		// extra entries in either list are ignored.
		int count = petList.Count < pets.Count ? petList.Count : pets.Count;
		
		for(int i = 0; i < count; i++)
		{
			pets[i] = petList[i];
		}
	}
}
