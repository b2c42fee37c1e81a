/*
 * Collectible credit: when a Pet enters the trigger, it adds score to that pet and plays effects.
 * After a quarter second it calls OnDestroy, and LevelReset makes it collectible again.
 */
using UnityEngine;
using System.Collections;

public class CreditItem : PowerUp 
{
	public MeshRenderer meshRenderer;
	public BoxCollider creditCollider;
	
	void Start()
	{
		if(creditCollider == null)
		{
			creditCollider = gameObject.GetComponent<BoxCollider>();
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.GetComponent("Pet") != null)
		{
			// Turned off at once so the same credit cannot be collected twice during the
			// 0.25-second delay.
			creditCollider.enabled = false;
			
			tempPet = (Pet)col.gameObject.GetComponent("Pet");	
			tempPet.score += score;
			
			particle.enableEmission = true;
			particle.Play();
			
			StartCoroutine(DestroyCredit());
		}
	}
	
	public IEnumerator DestroyCredit()
	{
		if(!audioSource.isPlaying)
		{
			audioSource.Play();
			
		}
		
		creditCollider.enabled = false;
		if(meshRenderer != null)
		{
			meshRenderer.enabled = false;
		}
		
		yield return new WaitForSeconds(0.25f);
		OnDestroy();
	}
	
	public override void LevelReset()
	{
		base.LevelReset();
		
		// Turns the collider back on because collection left it disabled.
		creditCollider.enabled = true;
		
		particle.enableEmission = false;
		
		transform.eulerAngles = Vector3.zero;
		
		if(meshRenderer != null)
		{
			meshRenderer.enabled = true;
		}
	}
}
