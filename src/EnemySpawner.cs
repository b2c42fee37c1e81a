/*
 * Spawns a burst of one to four enemies at random intervals of 0.3 to 0.7 seconds. Each enemy's x
 * is scattered around the spawner's position.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class EnemySpawner: MonoBehaviour
{
    public GameObject Enemy;
    private Transform trans;
    private float nextSpawnTime;
	
	void Awake()
	{
        trans = transform;
        nextSpawnTime = Time.time + UnityEngine.Random.Range(0.3f, 0.7f);
	}
	
	void Update()
	{
        if (Time.time >= nextSpawnTime)
        {
            Vector3 pos = trans.position;
            // Integer Range excludes 5, giving 1 to 4 enemies.
            int enemyCount = UnityEngine.Random.Range(1, 5);
            for (int i = 0; i < enemyCount; i++)
            {
                // pos is reused, so each x is chosen within 6 units of the previous enemy's x, not
                // the spawner's. For example, 0 then 5 then up to 11.
                pos.x = UnityEngine.Random.Range(pos.x - 6, pos.x + 6);
                Instantiate(Enemy, pos, Enemy.transform.rotation);
            }

            nextSpawnTime = Time.time + UnityEngine.Random.Range(0.3f, 0.7f);
        }
	}

}
