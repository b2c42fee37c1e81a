/*
 * A falling enemy that drifts sideways and down by a fixed step each frame, spawns an explosion
 * prefab on any collision, and destroys itself below y = -5.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class Enemy : MonoBehaviour
{
    public GameObject ExplosionParticlePrefab;
    private Transform trans;
    private float speed;
    private float horizSpeed;
	
void Awake()
{
    trans = transform;
    // The step is fixed here from the frame time at Awake, so later frames move by the same amount
    // whatever their length.
    speed = UnityEngine.Random.Range(-3, -8) * Time.deltaTime;
    // Integer Range excludes its max, so the horizontal factor is -3 to 2.
    horizSpeed = UnityEngine.Random.Range(-3, 3) * Time.deltaTime;
}
	
void OnCollisionEnter(Collision collision)
{
	Instantiate(ExplosionParticlePrefab, trans.position, Quaternion.identity);
}

void Update()
{
    Vector3 pos = trans.position;
    pos.x += horizSpeed;
    pos.y += speed;
    trans.position = pos;

    if (trans.position.y < -5)
    {
            Destroy(gameObject);
    }
}

}
