/*
 * Moves an ear a small step toward the shared head transform every LateUpdate, writing the result
 * into the pet's part data and the object's local position, until its trigger touches the head
 * collider. headTransform, updateEar, newHead and gravitate are static, so all ears share them,
 * and nothing moves until updateEar is set. NewHead swaps the head and flags ears to re-apply
 * their offset.
 */
using UnityEngine;

public class EarGravity : MonoBehaviour 
{
	public Pet pet;

	PetPartData partData;

	public static Transform headTransform = null;
	
	public static bool updateEar = false;
	public static bool newHead = false;
	public static bool gravitate = false;
	
	float gravityConstant = -0.02f;

	void Start()
	{
		// If any lookup throws, the rest of the setup is skipped and the flags stay unset.
		try
		{
			if(pet == null)
			{
				pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
			}

			if(headTransform == null)
			{
				headTransform = GameObject.FindGameObjectWithTag("HeadCollider").transform;
				Debug.Log("FINDING HEAD: " + headTransform.name);
			}

			if(!rigidbody)
			{
				gameObject.AddComponent<Rigidbody>();
			}

			if(gameObject.GetComponent<BoxCollider>() == null)
			{
				gameObject.AddComponent<BoxCollider>();
			}

			BoxCollider col = gameObject.GetComponent<BoxCollider>();
			// A tiny trigger box, so contact registers only once the ear reaches the head
			// collider; gravity is off so only this script moves the body.
			col.size = new Vector3(.0075f, .0075f, 1f);
			col.isTrigger = true;

			rigidbody.useGravity = false;
	
			newHead = true;
			gravitate = true;
		}
		catch
		{
		}
	}

	void LateUpdate()
	{
		if(updateEar)
		{
			if(gravitate)
			{
				MoveEar();
			}

			if(newHead)
			{
				// newHead is static, so the first ear to run after it is set clears it for all of
				// them.
				PetPartData partData = pet.GetPetPart(name);
				
				// Any name containing an uppercase L counts as the mirrored side, here and in
				// MoveEar.
				if(name.Contains("L"))
				{
					partData.partTranslation = new Vector3(partData.partTranslation.x + 0.5f, partData.partTranslation.y + 0.5f, transform.position.z);
				}
				gravitate = true;
				newHead = false;
			}
		}
	}

	public void MoveEar()
	{
		if(updateEar)
		{
			// gravityConstant is negative, so adding dir times it steps toward the head; e.g. a
			// right ear at x 1 with dir.x 1 moves to 1 + 1*(-0.02) = 0.98.
			Vector3 dir = transform.position - headTransform.position;
			dir.Normalize();
			
			PetPartData partData = pet.GetPetPart(name);
			// partTranslation holds the bone's position as PetPart stores it, x mirrored for "L".
			partData.partTranslation = new Vector2(name.Contains("L") ? -transform.localPosition.x : transform.localPosition.x, transform.localPosition.y);
			
			// The mirrored side stores x negated, so its x term is subtracted to step toward the
			// head.
			if(name.Contains("L"))
			{
				partData.partTranslation = new Vector3(partData.partTranslation.x - (dir.x * gravityConstant), partData.partTranslation.y + (dir.y * gravityConstant), transform.position.z);
				
			}else
			{
				partData.partTranslation = new Vector3(partData.partTranslation.x + (dir.x * gravityConstant), partData.partTranslation.y + (dir.y * gravityConstant), transform.position.z);
			}
			// Undoes the mirror when writing back, so transform and part data agree.
			transform.localPosition = new Vector3(name.Contains("L") ? -partData.partTranslation.x : partData.partTranslation.x, partData.partTranslation.y, transform.localPosition.z);
		}
	}

	public static void NewHead(Transform trans)
	{
		if(headTransform != null)
		{
			// The previous head and its children are deactivated before the new one takes over.
			headTransform.gameObject.SetActiveRecursively(false);
		}

		headTransform = trans;
		headTransform.gameObject.SetActiveRecursively(true);
		newHead = true;
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag.Equals("HeadCollider"))
		{
			// gravitate is static, so one ear touching the head stops every ear until one leaves.
			gravitate = false;
			Debug.Log("Trigger ENTER");
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag.Equals("HeadCollider"))
		{
			gravitate = true;
			Debug.Log("TRIGER EXIT");
		}
	}
}
