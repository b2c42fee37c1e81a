/*
 * Destroys its own game object once its particle system reports no live particles.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class DestroyDeadParticle: MonoBehaviour
{

	private ParticleSystem particles;
	
	void Awake()
	{
		particles = GetComponent<ParticleSystem>();
	}
	
	void Update()
	{
		if (!particles.IsAlive())
		{
			Destroy(this.gameObject);
		}
	}
}
