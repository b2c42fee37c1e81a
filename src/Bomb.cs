/*
 * Drops a bomb straight down once the object named Pet comes within startDistance, and splats that
 * Pet on contact while hiding the bomb's visuals until LevelReset shows them again.
 */
using UnityEngine;

public class Bomb : Obstacle
{
    public GameObject animationRoot;
    public float fallSpeed = 5f;
    public float startDistance = 3f;
	// Use this for initialization
	void Start () 
    {
        GameObject petObject = GameObject.Find("Pet");
        if (petObject)
        {
            petTransform = petObject.transform;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // With no Pet found, the bomb measures from itself, so the distance is 0 and it falls at
        // once whenever startDistance is positive.
        var _petPosition = petTransform != null ? petTransform.position : transform.position;
        
        // Hiding animationRoot on a hit also stops the fall.
        if(Vector3.Distance(_petPosition, transform.position) < startDistance && animationRoot.activeSelf)
        {
            transform.position += Vector3.down * fallSpeed * Time.deltaTime;
        }
	}

    public override void LevelReset()
    {
        base.LevelReset();
        animationRoot.SetActive(true);
    }

    public void OnCollisionEnter(Collision _collision)
    {
        if(_collision.gameObject.CompareTag("Pet"))
        {
            Pet pet = _collision.gameObject.GetComponent<Pet>();
            pet.currentState = Pet.CurrentState.Splat;
            animationRoot.SetActive(false);
        }
    }

}
