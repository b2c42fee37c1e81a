/*
 * Passes a Fire call with no arguments on to the assigned Cannon.
 */
using UnityEngine;

public class CannonEvent : MonoBehaviour
{
	public Cannon cannon;

	public void Fire ()
	{
		cannon.Fire();
	}
}
