/*
 * Holds one endless section's links: the child sections spawned on its exits, its entrance door,
 * its exit doors and its obstacles. Each frame, once its entrance has been entered, it reports
 * itself to the manager as the current section. The updatedSections flag limits this to once per
 * reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessSection : MonoBehaviour {

	public List<EndlessSection> sections;
	public List<EndlessDoor> exits;
	public EndlessDoor entrance;
	public EndlessManager manager;
	public List<Obstacle> obstacles;
	public bool isAlive;
	public string sectionTheme;
	public bool updatedSections;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(manager == null){
			Debug.LogError("Null Manager");
			// Falls back to finding the manager by the GameObject name "EndlessManager".
			manager = GameObject.Find("EndlessManager").GetComponent<EndlessManager>();
		}
		if(entrance == null) {
			Debug.LogError("Null Entrance");
		}
		if(!updatedSections && manager.currentSection != this){
			if(entrance.entered) {
				Debug.Log("Set current section: " + name);
				updatedSections = true;
				manager.SetCurrentSection(this);
			}
		}
	}

	/// <summary>
	/// Records the obstacle start transforms before ResetSection calls LevelReset on them.
	/// </summary>
	public void Setup(){
		foreach(Obstacle ob in obstacles) {
			ob.SetStartTransform();
		}
		ResetSection(false);
	}

	public void ResetSection(bool _recursive){
		entrance.entered = false;
		updatedSections = false;
		isAlive = false;
		foreach(EndlessDoor ex in exits) {
			ex.entered = false;
			// Clearing attached lets the manager spawn new sections on these exits after this
			// instance is reused from the pool.
			ex.attached = false;
		}
		foreach(Obstacle ob in obstacles) {
			ob.LevelReset();
		}
		if(_recursive) {
			if(sections.Count > 0) {
				foreach(EndlessSection _section in sections) {
					_section.ResetSection(_recursive);
				}
			}
		}
	}

}
