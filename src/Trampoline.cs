/*
 * Launches a pet that collides with it. The vertical speed starts at vNaught and changes by
 * gAcceleration per second until it is no longer positive. Meanwhile the pet drifts sideways
 * against the contact normal and its own velocity eases to zero.
 */
using UnityEngine;

public class Trampoline : Obstacle
{
    /* Speed controled */
    public bool randomRotation;
    public float gAcceleration, vNaught;

    [HideInInspector]
    ContactPoint norm;
    float time;
    bool hitTramp;
    Pet trampPet;

    void Start ()
    {
        hitTramp = false;
        if (randomRotation)
        {
            // The integer Random.Range gives a tilt from −90 to 89 degrees about z.
            transform.rotation = Quaternion.AngleAxis(Random.Range(-90, 90), Vector3.forward);
        }
    }

    void Update()
    {
        if (hitTramp == true)
        {
            time += Time.deltaTime;
            // Speed follows v = vNaught + g·t. For example, vNaught 10 and gAcceleration −20 reach
            // zero at 0.5 s, which ends the bounce.
            float curV = gAcceleration * time + vNaught;
            if(curV > 0)
            {
                // Horizontal push runs opposite the contact normal's x, scaled by vNaught;
                // vertical uses the current speed. Both are speeds per second.
                trampPet.transform.position += new Vector3(-norm.normal.x * vNaught, curV, 0) * Time.deltaTime;
                // Using time as the Lerp factor brings the pet's velocity to 0 once the bounce has
                // lasted one second.
                trampPet.velocity = Mathf.Lerp(trampPet.velocity, 0, time);
            }
            else
            {
                // Resetting the timer here lets the next collision start a fresh bounce from
                // vNaught.
                time = 0;
                hitTramp = false;
            }  
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.GetComponent("Pet") != null)
        {
            Debug.Log("Tramp Collision");
            // Only the first contact point is kept; its normal sets the sideways direction for the
            // whole bounce.
            norm = col.contacts[0];
            trampPet = (Pet) col.gameObject.GetComponent("Pet");
            hitTramp = true;
            audioSource.Play();
        }
    }
}
