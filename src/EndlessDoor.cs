/*
 * Marks a door as entered when a collider tagged Pet enters its trigger; direction and attachment
 * are plain inspector fields.
 */
using UnityEngine;

public class EndlessDoor : MonoBehaviour {

	public enum Direction{
		North,
		East,
		West,
		South,
		NEast,
		NWest,
		SEast,
		SWest,
		All
	}
	public enum DoorType{
		Entrance,
		Exit,
		Both,
		Neither
	}
	public Direction doorDirection;
	public bool attached;
	public bool entered;

	void Start () {}
	void Update () {}

	void OnTriggerEnter(Collider _col){
		if(_col.CompareTag("Pet")){
			entered = true;
		}
	}
}
