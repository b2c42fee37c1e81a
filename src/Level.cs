/*
 * Sets up a level scene on Start. When a background texture is assigned, it clones skyMat with the
 * skybox shader and puts the texture on all six faces. It looks up the object named "Pet" if no
 * pet is assigned, then resets and scales the pet and spawns the ambient prefab for the level's
 * theme. ResetLevel puts the pet, the level's obstacles and the dirt splat singleton back to their
 * start state.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level : MonoBehaviour {

	public int levelIndex;
	public string levelName = string.Empty;
	public string levelTheme = string.Empty;
	public Texture backgroundTexture;
	public List<Obstacle> obstacles;
	public List<Star> endStars;
	public Pet pet;
	public AudioClip bgMusic;
	public AudioSource audioSource;
	public float parTime;
	public Material skyMat;
	public GameObject plainsAmbientPrefab, fireAmbientPrefab, iceAmbientPrefab, desertAmbientPrefab;

	// Use this for initialization
	void Start () {
	
		//set the background
		if(backgroundTexture != null) {
			// Clones the material so the shared skyMat asset is not changed.
			Material newMat = (Material)Instantiate (skyMat);
			newMat.shader = Shader.Find("RenderFX/Skybox");
			newMat.SetTexture("_FrontTex", backgroundTexture);
			newMat.SetTexture("_LeftTex", backgroundTexture);
			newMat.SetTexture("_RightTex", backgroundTexture);
			newMat.SetTexture("_UpTex", backgroundTexture);
			newMat.SetTexture("_BackTex", backgroundTexture);
			newMat.SetTexture("_DownTex", backgroundTexture); 
			
			RenderSettings.skybox = newMat;
		}
		if(pet == null){
			pet = GameObject.Find("Pet").GetComponent<Pet>();
			pet.InstantiateCamera();
		}
		pet.ResetPet();
		// The two-argument Vector3 constructor sets z to 0.
		pet.transform.localScale = new Vector3(1.3f, 1.3f);
		GameObject ambientPrefab = null;
		// Theme names are compared in lower case. A theme that matches none of the four leaves
		// ambientPrefab null, and nothing is spawned.
		if(levelTheme.ToLower().Equals("ice")){
			ambientPrefab = iceAmbientPrefab;
		}   
		else if(levelTheme.ToLower().Equals("fire")){
			ambientPrefab = fireAmbientPrefab;
		}
		else if(levelTheme.ToLower().Equals("plains")){
			ambientPrefab = plainsAmbientPrefab;
		}
		else if(levelTheme.ToLower().Equals("desert")){
			ambientPrefab = desertAmbientPrefab;
		}
		
		if(ambientPrefab)
		{
			Object obj = Instantiate(ambientPrefab);
			obj.name = "ambient";
		}
	}
	
	public void ResetLevel(){
		if(pet == null){
			pet = GameObject.Find("Pet").GetComponent<Pet>();
			pet.InstantiateCamera();
		}
		pet.ResetPet();

		foreach(Obstacle _obstacle in obstacles) {
			// Obstacles that have been destroyed show up as null and are skipped.
			if(_obstacle != null) {
				_obstacle.LevelReset();
			}
		}
		if(DirtSplat.Singleton != null){
			DirtSplat.Singleton.LevelReset();
		}
	}
}
