using UnityEngine;

/// <summary>
/// Holds a drag's position, direction and amount, each as a Vector3.
/// </summary>
public struct DragSummary {
	
	public Vector3 position;	
	public Vector3 direction; 	
	public Vector3 amount; 	
}
