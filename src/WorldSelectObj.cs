/*
 * Shows a world's level grid, plus an optional extra object, when play is pressed, and hides the
 * grid with all its children on back.
 */
using System;
using UnityEngine;

public class WorldSelectObj : MonoBehaviour {
	
	public LevelSelectManager manager;
	public UIGrid levelGrid;
	public GameObject			levelObject;
	public string worldName;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void PlayPressed()
	{
		levelGrid.gameObject.SetActive(true);
		
		if(levelObject != null)
		    levelObject.SetActive(true);
	}
	
	public void BackPressed()
	{
		// levelObject is left as it is.
		levelGrid.gameObject.SetActiveRecursively(false);
	}
	
	public void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name.Equals("WorldCheckTrigger"))
		{
		}
	}
	
	public void OnTriggerExit(Collider col)
	{
		if(col.gameObject.name.Equals("WorldCheckTrigger"))
		{
		}
	}
}
