/*
 * Builds an endless level out of pooled section prefabs. Awake may swap the skybox, then reads a
 * '|'-separated manifest of prefab names, creates one pool per theme, preloads the chosen theme's
 * prefabs and spawns a first section with its entrance at the origin. When a section reports that
 * it was entered, SetCurrentSection queues the previous section and the branches not taken for
 * despawn, then spawns sections on the unattached exits of the current section and of its
 * children, so two layers exist ahead. Queued sections are despawned only once the pet is far
 * enough from them. Update pins a waiting pet at the origin and reloads the mode one second after
 * a splat.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using PathologicalGames;

public class EndlessManager : MonoBehaviour {

	public Pet pet;
	public ObstacleManager obstacleManager;
	public EndlessSection currentSection;
	public List<string> themes;
	public List<string> prefabNames;
	public List<EndlessSection> destroySections;
	public Texture currentSkyBox;
	public Material skyMat;

	public string currentTheme;

	public EndlessSection previousSection;
	public float fallDistance;

	/// <summary>
	/// Seconds spent in the Splat state; goes back to zero when it passes 1.0.
	/// </summary>
	private float waitSplatTime;

	/// <summary>
	/// Stays false while Awake runs, so the SetCurrentSection call made from Setup skips the
	/// despawn step in UpdateSections; it is set even when setup threw.
	/// </summary>
	private bool setupDone = false;

	/// <summary>
	/// The order matters: SetupFile fills prefabNames before SetupStartTheme filters them, and
	/// SetupPools creates the pools that Setup spawns into. An exception in one step is caught and
	/// logged, and the steps after it are skipped.
	/// </summary>
	void Awake(){
		if(currentSkyBox != null) {
			Debug.Log("Change sky box");
			// Works on a copy, so the skyMat asset itself keeps its textures.
			Material newMat = (Material)Instantiate (skyMat);
			newMat.shader = Shader.Find("RenderFX/Skybox");
			newMat.SetTexture("_FrontTex", currentSkyBox);
			RenderSettings.skybox = newMat;
		}
		try{
			SetupFile();
			SetupPools();
			SetupStartTheme();
			Setup();
		}
		catch{
			Debug.LogError("Fail in awake");
		}
		setupDone = true;
	}


	void Start () {
		try{
			pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();	
			if(pet == null){
				Debug.LogError("Cant FInd Pet");
			}
		}
		catch{
			Debug.LogError("Can't find pet");
		}
	}

	void Update () {
		CheckPet();
		fallDistance = pet.transform.position.y;
	}

	public void Setup(){
		// GetPath with a null door falls back to the "North" entrance, giving a path such as
		// "EndlessSections/<theme>_North_<index>".
		currentTheme = GetCurrentTheme(null);
		Debug.Log ("Setup currentThemne: " + currentTheme);
		string path = GetPath(null, currentTheme);
		if(path == null) {
			Debug.Log("Setup path is null");
		}
		else {
			Debug.Log("Success: " + path);
		}
		GameObject fileObject = (GameObject) Resources.Load(path);

		Transform newSection = PoolManager.Pools[currentTheme].Spawn(fileObject.transform);
		Debug.Log("In Setup: " + newSection.name);
		newSection.GetComponent<EndlessSection>().sectionTheme = currentTheme;

		EndlessDoor initialEntrance = newSection.GetComponent<EndlessSection>().entrance;
		// Shifts the section so its entrance sits at the origin, where the pet is held while
		// waiting. For example, an entrance at (5, 2) moves a section at the origin to (-5, -2).
		if(initialEntrance.transform.position.x != 0 || initialEntrance.transform.position.y != 0){
			newSection.position = new Vector3(newSection.position.x - initialEntrance.transform.position.x, newSection.position.y - initialEntrance.transform.position.y, 0);
			Debug.Log("Start Section position" + newSection.position);
		}

		EndlessSection currentEndlessSection = newSection.GetComponent<EndlessSection>();
		currentEndlessSection.manager = this;
		currentEndlessSection.Setup();
		// Marks the start section as already entered and handled, so its own Update does not
		// report it to the manager a second time.
		currentEndlessSection.entrance.entered = true;
		currentEndlessSection.updatedSections = true;
		currentEndlessSection.sectionTheme = currentTheme;

		// previousSection is still null here, so SetCurrentSection makes this section both the
		// previous and the current one.
		SetCurrentSection(currentEndlessSection);

		Debug.Log ("End Setup");
	}
	void SetupFile(){
		TextAsset fileText = (TextAsset) Resources.Load ("EndlessSections/EndlessManifest", typeof(TextAsset));
		Debug.Log(fileText.text);
		// "|"[0] is the '|' char; entries keep their ".prefab" suffix until SetupStartTheme strips
		// it.
		prefabNames.AddRange(fileText.text.Split("|"[0]));
	}

	void SetupPools(){
		//create pools for all themes
		foreach(string _theme in themes){
			// Pools are named after their theme; later lookups use currentTheme or a section's
			// sectionTheme as the key.
			PoolManager.Pools.Create(_theme);	
		}
		Debug.Log("Pools Count: " + PoolManager.Pools.Count);
		//first theme start pool
		currentTheme = GetCurrentTheme(null);
	}
	void SetupStartTheme(){
		foreach(string name in prefabNames){
			//check if for current theme
			if(name.Contains(currentTheme)){
				Debug.Log("Has current theme: " + name.Replace(".prefab", string.Empty));
				string newName = name.Replace(".prefab", string.Empty);
				Debug.Log(newName);
				Transform prefabObject = ((GameObject) Resources.Load(newName)).transform;
				PrefabPool startPool = new PrefabPool(prefabObject);
				// Preloads 3 instances, culls despawned instances above 8 after 2 seconds at one
				// per pass, and caps the pool at 10 instances.
				startPool.preloadAmount = 3;
				startPool.cullDespawned = true;
				startPool.cullAbove = 8;
				startPool.cullDelay = 2;
				startPool.cullMaxPerPass = 1;
				startPool.limitInstances = true;
				startPool.limitAmount = 10;
				PoolManager.Pools[currentTheme].CreatePrefabPool(startPool);
				Debug.Log ("Create prefab pool");
			}
		}
	}

	public void Reset(){
		LoadingScreen.loadLevel = "EndlessMode";
		Application.LoadLevel("LoadingScreen");
	}

	/// <summary>
	/// Runs each frame: a splat counts up to just over one second and then calls Reset, and a
	/// waiting pet is held at the origin. When pet is null, it is searched for by tag again.
	/// </summary>
	void CheckPet(){
		if(pet != null) {
			if(pet.currentState == Pet.CurrentState.Splat) {
				waitSplatTime += Time.deltaTime;
				if(waitSplatTime > 1.0f) {
					waitSplatTime = 0f;
					Reset();
				}
			}
			else if(pet.currentState == Pet.CurrentState.Waiting) {
				pet.transform.position = Vector3.zero;
			}
		}
		else {
			pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
		}
	}

	#region Setting Up Level

	/// <summary>
	/// On the first call the new section also becomes previous; after that, previous takes the
	/// outgoing current section before current is replaced.
	/// </summary>
	public void SetCurrentSection(EndlessSection _section){
		if(previousSection == null) {
			previousSection = _section;
		}
		else {
			Debug.Log("Before previous section: " + currentSection.name);
			previousSection = currentSection;
		}
		currentSection = _section;
			if(currentSection.manager == null) {
				currentSection.manager = this;
			}
		Debug.Log("In current Section: " + _section.name);
		UpdateSections();
	}

	/// <summary>
	/// Example: previous P has children A (now current) and B, and B has children B1 and B2; the
	/// queue gets P, B1, B2 and B, while A and its children stay. Grandchildren are queued only
	/// below the branches that were not taken.
	/// </summary>
	void UpdateSections(){

		if(previousSection != null && previousSection.sections.Count > 0 && setupDone) {
			Debug.Log("Previous Section: " + previousSection.name);
			//destroy everything but the current section
			previousSection.isAlive = false;
			destroySections.Add(previousSection);
			foreach(EndlessSection _section in previousSection.sections) {
				if(!_section.Equals(currentSection)) {
					_section.isAlive = false;
					//go through the sections
					foreach(EndlessSection childSection in _section.sections) {
						destroySections.Add(childSection);
						Debug.Log("Final section name: " + childSection.name);
						//destroy these sections and children
					}
					destroySections.Add(_section);
				}
			}
		}

		//spawn new sections
		if(currentSection.sections.Count == 0) {
			Debug.Log("Spawn branch sections for: " + currentSection.name);
			//spawn from current sections
			foreach(EndlessDoor _door in currentSection.exits) {
				if(!_door.attached) {
					FindAndPlaceSection(currentSection, _door);
				}
			}
		}
		Debug.Log("After destruction adding");
		//now loop through all the sections available
		foreach(EndlessSection _section in currentSection.sections) {
			foreach(EndlessDoor _door in _section.exits) {
				if(!_door.attached) {
					FindAndPlaceSection(_section, _door);
				}
			}
		}	
		Debug.Log ("After creation");
		CleanUpSections();
	}

	/// <summary>
	/// The pool is checked by prefab name first. The else branch calls GetPath again, which draws a
	/// new random index.
	/// </summary>
	void FindAndPlaceSection(EndlessSection _section, EndlessDoor _door){
			
		Transform newSection;
		string path = GetPath(_door, currentTheme);
		{
			if(PoolManager.Pools[currentTheme].prefabs.ContainsKey(GetPrefabName(path))) {
				newSection = PoolManager.Pools[currentTheme].Spawn(GetPrefabName(path));
			}
			else {
				newSection = PoolManager.Pools[currentTheme].Spawn(((GameObject) Resources.Load(GetPath(_door, currentTheme))).transform);
			}
		}
		_section.sections.Add(newSection.GetComponent<EndlessSection>());
		EndlessSection childSection = _section.sections[_section.sections.Count-1];
		childSection.manager = this;
		childSection.sectionTheme = currentTheme;
		childSection.entrance.entered = false;
		if(_door != null) {
			// Puts the child's entrance on the door. Example: door at (10,0), child entrance at
			// (-3,1) from the child's root, so the root goes to (13,-1).
			childSection.transform.position = _door.transform.position - (childSection.entrance.transform.position - childSection.transform.position);
			// Marks the door as used so later UpdateSections calls do not spawn on it again.
			_door.attached = true;
		}
		else {
			Debug.LogError("Door is null in section: " + _section.name);
		}
		// Setup clears the child's own exit flags, which a reused pooled instance may still carry.
		childSection.Setup();
	}

	/// <summary>
	/// Walks the despawn queue in place. After each RemoveAt, x-- keeps the index on the element
	/// that moved into that slot. Destroyed entries are dropped. Sections still near the pet stay
	/// queued until a later section change calls this again.
	/// </summary>
	void CleanUpSections()
	{
		for(int x = 0; x < destroySections.Count; x++) {
			if(destroySections[x] == null) {
				destroySections.RemoveAt(x);
				x--;
			}
			else if(CheckDistance(destroySections[x]) && PoolManager.Pools[destroySections[x].sectionTheme].IsSpawned(destroySections[x].transform)){
				EndlessSection sectionToDespawn = destroySections[x];
				Debug.Log("Destroying: " + sectionToDespawn.name);
				destroySections.RemoveAt(x);
				x--;
				// Clears the child links so a reused instance starts with no children.
				sectionToDespawn.sections.Clear();
				PoolManager.Pools[sectionToDespawn.sectionTheme].Despawn(sectionToDespawn.transform);
			}
		}
	}

	#endregion

	#region File Controls

	string GetPath(EndlessDoor _exit){
		// The entrance is the opposite of the door: a North door gives
		// "EndlessSections/<theme>_South_" plus a random index.
		string path = "EndlessSections/" + GetTheme() + "_" + GetEntrance(_exit) + "_";
		path += GetIndex(path);
		return path;
	}

	string GetPath(EndlessDoor _exit, string _theme){
		string path = "EndlessSections/" + _theme + "_" + GetEntrance(_exit) + "_";
		path += GetIndex(path);
		return path;
	}

	string GetStartPath(){
		return "EndlessSections/" + "Start_" + GetTheme() + "_" + GetDifficulty();
	}

	string GetTheme(){
		return themes[Random.Range(0, themes.Count)];//just random it
	}

	/// <summary>
	/// Picks a theme uniformly and stores it in currentTheme as well as returning it.
	/// </summary>
	string GetCurrentTheme(string _theme){
		if(themes.Count > 1 && currentTheme.Equals(_theme) && currentTheme != null) {
			return GetCurrentTheme(_theme);
		}

		currentTheme = themes[Random.Range(0, themes.Count)];
		return currentTheme;
	}

	string GetDifficulty(){
		return null;
	}

	/// <summary>
	/// Strips the folder prefix, leaving the name under which the pool keys its prefabs.
	/// </summary>
	string GetPrefabName(string _path){
		return _path.Replace("EndlessSections/", string.Empty);
	}
	#endregion

	string RandomDirection(){
		string[] directions = new string[]{"North", "East", "West", "South", "NorthEast", "NorthWest", "SouthEast", "SouthWest"};

		return directions[Random.Range(0, directions.Length)];
	}

	/// <summary>
	/// Maps a door to the opposite side, because the new section's entrance must face it. Diagonals
	/// use short names such as "SEast", and a null door gives "North".
	/// </summary>
	string GetEntrance(EndlessDoor _door){
		if(_door == null) {
			Debug.Log("NULL Entrance");
			return "North";
		}
		switch(_door.doorDirection) {
			case EndlessDoor.Direction.North:
				return "South";
			case EndlessDoor.Direction.East:
				return "West";
			case EndlessDoor.Direction.West:
				return "East";
			case EndlessDoor.Direction.South:
				return "North";
			case EndlessDoor.Direction.NWest:
				return "SEast";
			case EndlessDoor.Direction.NEast:
				return "SWest";
			case EndlessDoor.Direction.SWest:
				return "NEast";
			case EndlessDoor.Direction.SEast:
				return "NWest";
		}
		return "North";
	}

	/// <summary>
	/// Counts the manifest entries that contain the base path and returns a random index below that
	/// count. With 3 matches the result is 0, 1 or 2; with no matches it is 0.
	/// </summary>
	int GetIndex(string _basePath){
		//find count 
		int count = 0;
		foreach(string prefabText in prefabNames) {
			if(prefabText.Contains(_basePath)) {
				count++;
			}
		}
		int randomNum = Random.Range(0, count);
		Debug.Log("Count: " + count + " Random Num: " + randomNum);
		return randomNum;
	}

	bool CheckDistance(EndlessSection _section){
		// Threshold is 20 units plus the distance from the section's root to its entrance.
		// Example: with an entrance 5 units from the root, the section can be despawned once the
		// pet is more than 25 units from the root.
		float spawnOffset = 20.0f + Mathf.Abs(Vector3.Distance(_section.transform.position, _section.entrance.transform.position));
		return Vector3.Distance(pet.transform.position, _section.transform.position) > spawnOffset;
	}
}
