/*
 * Brings the player back one second after it becomes inactive.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class PlayerSpawner: MonoBehaviour
{
    public GameObject Player;

    private float nextSpawnTime;
	
	void Awake()
	{
        // -1 marks the timer as unarmed.
        nextSpawnTime = -1;
	}
	
	void Update()
	{
        if(!Player.active)
        {
            // The timer is armed only once per absence, so the respawn delay is not pushed back
            // every frame.
            if (nextSpawnTime < 0)
            {
                nextSpawnTime = Time.time + 1;
            }

            if (Time.time >= nextSpawnTime)
            {
                Player.SetActiveRecursively(true);
                // Disarming here lets the next death start a fresh one-second delay.
                nextSpawnTime = -1;
            }
        }
	}
}
