/*
 * A cloud obstacle that drifts toward the nearest pet inside its trigger. On a random timer it
 * draws a chain of lightning bolts from itself through every tracked pet, nearest first, and
 * schedules each bolt for destruction. The trigger callbacks keep the pets list current, and
 * StrikeLightning drives both the movement and the strikes every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class StormCloud : Obstacle
{
    public float cloudSpeed, minLightningTime, maxLightningTime, killTime;
    public int lightningFrequency = 1;

    /// <summary>
    /// Filled by OnTriggerEnter and emptied by OnTriggerExit; StrikeLightning reorders it in place.
    /// </summary>
    public List<Pet> pets;
    public GameObject lightning;
    Mesh lightningMesh;
    Pet followPet;
    public List<GameObject> tempLightnings;
    /// <summary>
    /// currentTime counts up since the last strike; currentLightningTime is the randomly chosen
    /// wait before the next one.
    /// </summary>
    float currentTime, currentLightningTime;

    void Start ()
    {
        lightningMesh = lightning.GetComponent<MeshFilter>().mesh;
        pets = new List<Pet>();
        tempLightnings = new List<GameObject>();
    }

    void Update ()
    {
        StrikeLightning();
    }

    /// <summary>
    /// A target is picked only while none is held. The first pet is replaced by any closer one, and
    /// the choice stays until the reference becomes null.
    /// </summary>
    void FollowPlayer()
    {
        if(pets.Count > 0 && followPet == null)
        {
            followPet = pets[0];
            if(pets.Count > 1)
            {
                for(int i = 1; i < pets.Count; i++)
                {
                    if(Vector3.Distance(pets[i].transform.position, transform.position) < Vector3.Distance(followPet.transform.position, transform.position))
                    {
                        followPet = pets[i];
                    }
                }
            }
        }

        if(followPet == null)
        {
            return;
        }

        // X steps toward the pet by cloudSpeed × deltaTime. Y only steps down when the cloud is
        // above the pet and never moves up.
        float xPosition = 0f;
        float yPosition = 0f;
        if(transform.position.x > followPet.transform.position.x)
        {
           xPosition = -cloudSpeed * Time.deltaTime; 
        }
        else if(transform.position.x == followPet.transform.position.x)
        {
            xPosition = 0f;
        }
        else
        {
            xPosition = cloudSpeed * Time.deltaTime; 
        }

        if(transform.position.y > followPet.transform.position.y)
        {
           yPosition = -cloudSpeed * Time.deltaTime; 
        }
        transform.position += new Vector3(xPosition, yPosition, 0f);
    }
    void StrikeLightning()
    {
        FollowPlayer();
        
        // Both timers start at 0, so the first strike happens on the second frame. It also fires,
        // drawing nothing, when no pets are tracked.
        if(currentTime > currentLightningTime)
        {
            Debug.Log("Lightning Strke");

            // Reorders the pets by 2D distance to the cloud, ignoring z, nearest first, before the
            // chain is drawn.
            for(int j = 0; j < pets.Count; j++)
            {
                for(int i = 0; i < pets.Count; i++)
                {
                    if(Vector2.Distance(pets[i].transform.position, transform.position) > Vector2.Distance(pets[j].transform.position, transform.position))
                    {
                        Pet temp = pets[i];
                        pets[i] = pets[j];
                        pets[j] = temp;
                    }
                }
            }
            Debug.Log("Sorted");

            // Each bolt starts where the last one ended, so the chain runs cloud→nearest pet→next
            // pet.
            Vector3 baseStart = transform.position;
            foreach(Pet pet in pets)
            {
                DrawLightning(baseStart, pet.transform.position);
                baseStart = pet.transform.position;
            }
            // Destruction is only scheduled here, so the bolts stay visible for killTime. Clearing
            // the list keeps the next strike from touching them.
            KillLightning();

            // frequency divides only the upper bound. For example, min 1, max 6 and frequency 2
            // give waits of 1 to 3 seconds.
            currentLightningTime = Random.Range(minLightningTime, maxLightningTime / lightningFrequency);
            currentTime = 0f;
        }
        currentTime += Time.deltaTime;
    }

    void DrawLightning(Vector3 baseTarget, Vector3 nextTarget)
    {
        Debug.Log("Drawing Lightning");
        // A bolt hangs down from its start, turned toward the next target and stretched to reach it.
        tempLightnings.Add((GameObject)Instantiate(lightning, baseTarget, Quaternion.FromToRotation(Vector3.down, nextTarget - baseTarget)));
        Bounds lightningBounds = lightningMesh.bounds;
        Vector3 lightningScale = lightningBounds.size;
        // Set replaces all three components, so x and z are 1. Y is distance over mesh height; for
        // example, a gap of 6 with a mesh height of 2 scales by 3.
        lightningScale.Set(1f, Vector3.Distance(nextTarget, baseTarget) / lightningBounds.size.y, 1f);
        tempLightnings[tempLightnings.Count - 1].transform.localScale = lightningScale;
    }
    void KillLightning()
    {
        if(tempLightnings.Count > 0)
        {
            for(int i = 0; i < tempLightnings.Count; i++)
            {
                Destroy(tempLightnings[i], killTime);
            }   
            tempLightnings.Clear();
        }
    }


    /// <summary>
    /// Only colliders that carry a Pet are tracked.
    /// </summary>
    void OnTriggerEnter (Collider col)
    {
        if(col.gameObject.GetComponent<Pet>() != null)
        {
            pets.Add(col.gameObject.GetComponent<Pet>());
        }
    }

    void OnTriggerExit (Collider col)
    {
        if(col.gameObject.GetComponent<Pet>() != null && pets.Contains(col.gameObject.GetComponent<Pet>()))
        {
            pets.Remove(col.gameObject.GetComponent<Pet>());
        }
    }

}
