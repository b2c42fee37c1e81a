/*
 * Plain class outside Unity's component system that MonoBasedClass creates with new.
 */
using UnityEngine;

public class NotMonoBased 
{
	public void AMethod()
	{
		
	}
}
