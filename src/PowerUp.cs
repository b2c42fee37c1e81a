/*
 * Base for collectible items: marks itself as an item on Start, gives empty hooks for subclasses,
 * and provides type checks, copying to a pet and score scaling.
 */
using UnityEngine;

public class PowerUp : Obstacle
{
	
	public Pet tempPet;
	
	void Start()
	{
		isItem = true;
    }

	public virtual void ItemUpdate()
	{

	}
	
	public virtual void LateItemUpdate()
	{
		
	}
	
	public virtual void OnFinish()
	{
		
	}
	
	public static bool AlreadyHas(PowerUp powerUp, Pet pet)
	{
		// Runtime types are compared exactly, so a subclass never matches its base type.
		foreach (PowerUp power in pet.powerUps)
		{
			if (power.GetType() == powerUp.GetType())
			{
				return true;	
			}
		}
		return false;
	}
	
	public void GivePowerup()
	{
		// tempPet must already be set; the pet receives a new clone, not this scene instance.
		tempPet.powerUps.Add((PowerUp) GameObject.Instantiate(this));
	}
	
	
	public int AddScore(int multiplier)
	{
		// For example, multiplier 3 with score 100 gives 300.
		return multiplier * score;	
	}
	
	public virtual void OnPickup()
	{
		
	}
	
	
}
