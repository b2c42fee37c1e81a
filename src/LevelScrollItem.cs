using UnityEngine;

/// <summary>
/// Level-select entry. Its button carries the level, its obstacles and stars, the pet and the
/// manager into the Game scene.
/// </summary>
public class LevelScrollItem : MonoBehaviour {

	public Level level;
	public LevelManager levelManager;
	public Pet playerPet;

	// Use this for initialization
	void Start () {
		playerPet = (Pet) FindObjectOfType(typeof(Pet));
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ButtonFunction(){
		//do not destroy the level and the stars
		level.enabled = false;
		DontDestroyOnLoad(level);
		foreach(Obstacle _obstacle in level.obstacles) {
			DontDestroyOnLoad(_obstacle.gameObject);
		}
		foreach(Star _star in level.endStars) {
			DontDestroyOnLoad(_star.gameObject);
		}
		DontDestroyOnLoad(level.pet);
		levelManager.enabled = true;
		DontDestroyOnLoad(levelManager.gameObject);
		level.enabled = true;
		Application.LoadLevel("Game");
	}
}
