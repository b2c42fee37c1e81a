using UnityEngine;

/// <summary>
/// Marks a wall at the edge of the play area; CameraReset looks for it on what it touches.
/// </summary>
public class InvisibleWall : MonoBehaviour
{
}
