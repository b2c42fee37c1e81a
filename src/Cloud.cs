/*
 * Plays a cloud animation at start. When a Pet hits the cloud, it hides the mesh and collider and
 * destroys the cloud after a short delay; LevelReset makes it visible and solid again.
 */
using UnityEngine;

public class Cloud : Obstacle 
{
    public bool randomCloud;
    public int cloudType;
    public SkinnedMeshRenderer obstacleMesh;
    public Collider cloudCollider;
    
	void Start() 
    {
        obstacleMesh = (SkinnedMeshRenderer)gameObject.GetComponent("SkinnedMeshRenderer");
        if (randomCloud)
        {
            // The integer Random.Range excludes its upper bound, so this picks clip 1 or 2.
            boneAnimation.Play(UnityEngine.Random.Range(1,3));
        }
        else
        {
            boneAnimation.Play(cloudType);
        }
	}
	
	void Update () 
    {
	}
    
    void OnCollisionEnter (Collision col)
    {
        Debug.Log ("Collision cloud: " + col.gameObject.name);
        if (col.gameObject.GetComponent("Pet") != null)
        {            
            obstacleMesh.enabled = false;
            cloudCollider.enabled = false;
            StartCoroutine(OnDelayDestroy(0.35f));
        }
    }
    
    public override void LevelReset ()
    {
        obstacleMesh.enabled = true;
        cloudCollider.enabled = true;
        base.LevelReset();
    }
}
