/*
 * Circles the object around a center point in the XY plane while pulling its distance toward
 * radius. Any pet it hits is switched to the Splat state.
 */
using UnityEngine;

public class Sun : MonoBehaviour
{
    public float radius, rotateSpeed, radiusSpeed;
    public Transform target;

    private Vector3 centerPoint;

    void Start ()
    {
        if(target == null)
        {
            centerPoint = transform.position;
        }
        else
        {
            centerPoint = target.position;
        }

        // The start offset is (radius, radius), about 1.41 × radius from the center. For example,
        // radius 5 starts about 7.07 away and then drifts in to 5.
        transform.position = (Vector3.up + Vector3.right) * radius + centerPoint;
    }

    void Update()
    {
        transform.RotateAround(centerPoint, Vector3.forward, Time.deltaTime * rotateSpeed);  
        // Cancels the spin that RotateAround adds, so only the position orbits.
        transform.rotation = Quaternion.identity;
        Vector3 targetPos = (transform.position - centerPoint).normalized * radius + centerPoint;
        // Moves at most radiusSpeed × deltaTime per frame toward the point at exactly radius along
        // the current direction.
        transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * radiusSpeed);
    }

    void OnCollisionEnter (Collision _col)
    {
        if(_col.gameObject.CompareTag("Pet"))
        {
            _col.gameObject.GetComponent<Pet>().currentState = Pet.CurrentState.Splat;           
        }
    }
}
