/*
 * Holds public arrays of simulation values (sizes, lifetimes, velocities, positions, colors, flags
 * and ids) and can copy them with Clone. Nothing here fills or sizes the arrays; callers assign
 * them, and every one must be non-null before Clone runs, because Clone calls Clone on each array
 * without a check. The copy owns separate arrays, so a caller can keep a snapshot while it keeps
 * changing the source, and neither affects the other.
 */
using System;
using UnityEngine;

namespace ParticlePlayground
{
	/// <summary>
	/// Serializable lets Unity store these public arrays when a cache is a field of a serialized
	/// object; HideInInspector on each field keeps them out of the Inspector while they are still
	/// saved.
	/// </summary>
	[System.Serializable]
	public class PlaygroundCache {
		[HideInInspector] public float[] initialSize;
		[HideInInspector] public float[] size;
		[HideInInspector] public float[] rotation;
		[HideInInspector] public float[] life;
		[HideInInspector] public float[] lifetimeSubtraction;
		[HideInInspector] public float[] birth;
		[HideInInspector] public float[] birthDelay;
		[HideInInspector] public float[] death;
		[HideInInspector] public bool[] emission;
		[HideInInspector] public bool[] rebirth;
		[HideInInspector] public float[] lifetimeOffset;
		/// <summary>
		/// Vector3 and, below, Color32 are structs, so the element values live inside the arrays
		/// themselves and an array copy duplicates them.
		/// </summary>
		[HideInInspector] public Vector3[] velocity;
		[HideInInspector] public Vector3[] initialVelocity;
		[HideInInspector] public Vector3[] initialLocalVelocity;
		[HideInInspector] public Vector3[] position;
		[HideInInspector] public Vector3[] targetPosition;
		[HideInInspector] public Vector3[] targetDirection;
		[HideInInspector] public Vector3[] previousTargetPosition;
		[HideInInspector] public Vector3[] previousParticlePosition;
		[HideInInspector] public Vector3[] collisionParticlePosition;
		[HideInInspector] public Vector3[] localSpaceMovementCompensation;
		[HideInInspector] public Vector3[] scatterPosition;
		[HideInInspector] public float[] initialRotation;
		[HideInInspector] public float[] rotationSpeed;
		[HideInInspector] public Color32[] color;
		[HideInInspector] public Color32[] scriptedColor;
		[HideInInspector] public Color32[] initialColor;
		[HideInInspector] public int[] lifetimeColorId;
		[HideInInspector] public bool[] noForce;
		[HideInInspector] public bool[] isNonBirthed;
		[HideInInspector] public bool[] isFirstLoop;
		[HideInInspector] public bool[] simulate;
		[HideInInspector] public bool[] changedByProperty;
		[HideInInspector] public bool[] changedByPropertyColor;
		[HideInInspector] public bool[] changedByPropertyColorLerp;
		[HideInInspector] public bool[] changedByPropertyColorKeepAlpha;
		[HideInInspector] public bool[] changedByPropertySize;
		[HideInInspector] public bool[] changedByPropertyTarget;
		[HideInInspector] public bool[] changedByPropertyDeath;
		[HideInInspector] public int[] propertyTarget;
		[HideInInspector] public int[] propertyId;
		[HideInInspector] public int[] propertyColorId;
		[HideInInspector] public int[] manipulatorId;
		[HideInInspector] public int[] excludeFromManipulatorId;
		[HideInInspector] public bool[] isMasked;
		[HideInInspector] public float[] maskAlpha;

		/// <summary>
		/// Builds a new cache and gives each field its own copy of this cache's array through
		/// Array.Clone, so lengths and element values match at the moment of the call.
		/// </summary>
		public PlaygroundCache Clone() {
			PlaygroundCache c = new PlaygroundCache();
			
			// Array.Clone returns object, so the as cast restores the element type; it cannot fail
			// here because the runtime type is already float[].
			c.initialSize = initialSize.Clone() as float[];
			c.size = size.Clone() as float[];
			// The assignments follow a different order from the field declarations, which has no
			// effect, since each copy is independent of the others.
			c.life = life.Clone() as float[];
			c.lifetimeSubtraction = lifetimeSubtraction.Clone() as float[];
			c.rotation = rotation.Clone() as float[];
			c.birth = birth.Clone() as float[];
			c.birthDelay = birthDelay.Clone() as float[];
			c.death = death.Clone() as float[];
			c.emission = emission.Clone() as bool[];
			c.rebirth = rebirth.Clone() as bool[];
			c.lifetimeOffset = lifetimeOffset.Clone() as float[];
			
			// For example, setting c.position[0] afterwards leaves position[0] on this cache
			// unchanged, because the Vector3 values were copied, not referenced.
			c.velocity = velocity.Clone() as Vector3[];
			c.initialVelocity = initialVelocity.Clone() as Vector3[];
			c.initialLocalVelocity = initialLocalVelocity.Clone() as Vector3[];
			c.position = position.Clone() as Vector3[];
			c.targetPosition = targetPosition.Clone() as Vector3[];
			c.targetDirection = targetDirection.Clone() as Vector3[];
			c.previousTargetPosition = previousTargetPosition.Clone() as Vector3[];
			c.previousParticlePosition = previousParticlePosition.Clone() as Vector3[];
			c.collisionParticlePosition = collisionParticlePosition.Clone() as Vector3[];
			c.localSpaceMovementCompensation = localSpaceMovementCompensation.Clone() as Vector3[];
			c.scatterPosition = scatterPosition.Clone() as Vector3[];
			
			c.initialRotation = initialRotation.Clone() as float[];
			c.rotationSpeed = rotationSpeed.Clone() as float[];
			
			c.color = color.Clone() as Color32[];
			c.scriptedColor = scriptedColor.Clone() as Color32[];
			c.initialColor = initialColor.Clone() as Color32[];
			c.lifetimeColorId = lifetimeColorId.Clone() as int[];
			
			c.noForce = noForce.Clone() as bool[];
			
			c.changedByProperty = changedByProperty.Clone() as bool[];
			c.changedByPropertyColor = changedByPropertyColor.Clone() as bool[];
			c.changedByPropertyColorLerp = changedByPropertyColorLerp.Clone() as bool[];
			c.changedByPropertyColorKeepAlpha = changedByPropertyColorKeepAlpha.Clone() as bool[];
			c.changedByPropertySize = changedByPropertySize.Clone() as bool[];
			c.changedByPropertyTarget = changedByPropertyTarget.Clone() as bool[];
			c.changedByPropertyDeath = changedByPropertyDeath.Clone() as bool[];
			
			c.propertyTarget = propertyTarget.Clone() as int[];
			c.propertyId = propertyId.Clone() as int[];
			c.excludeFromManipulatorId = excludeFromManipulatorId.Clone() as int[];
			c.propertyColorId = propertyColorId.Clone() as int[];
			
			c.manipulatorId = manipulatorId.Clone() as int[];
			
			c.isMasked = isMasked.Clone() as bool[];
			c.maskAlpha = maskAlpha.Clone() as float[];
			
			c.isNonBirthed = isNonBirthed.Clone() as bool[];
			c.isFirstLoop = isFirstLoop.Clone() as bool[];
			c.simulate = simulate.Clone() as bool[];
			
			// The returned cache shares no array with this one; if any source array was null,
			// execution never reaches here.
			return c;
		}
	}
}
