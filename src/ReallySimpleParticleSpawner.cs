/*
 * Spawns the prefab from the named PoolManager pool at this object's position and rotation, once
 * every spawnInterval seconds, for as long as the object lives.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleParticleSpawner : MonoBehaviour {
    public string poolName;
    public ParticleSystem prefab;
    public float spawnInterval = 1.0f;
    
    void Start() {
        StartCoroutine(ParticleSpawner());
    }
    

    IEnumerator ParticleSpawner() {
        while(true) {
            PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
            yield return new WaitForSeconds(spawnInterval);
        }
    }
    
}
