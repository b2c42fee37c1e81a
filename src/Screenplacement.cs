/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchors while
 * keeping its depth from the camera. Every overload funnels into DoScreenPlacement, with the
 * offset defaulting to zero and the camera to Camera.main. Pixel offsets push inward from the
 * chosen edge. x moves right in the left and middle columns and left in the right column. y moves
 * down in the top and middle rows and up in the bottom row.
 */
using UnityEngine;

/// <summary>
/// Nine anchors in three rows of three, listed from the top row down and left to right.
/// </summary>
public enum ScreenPosition {UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle, LowerRight};


public static class ScreenPlacementExtension {
	public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
			
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
			
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position) {
		DoScreenPlacement(target, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target, position, Vector2.zero, renderingCamera);
	}
			
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target, position, pixelsFromEdge, Camera.main);
	}
			
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target, position, pixelsFromEdge, renderingCamera);
	}
		
	static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		Vector3 screenPosition = Vector3.zero;
		// The depth passed to ScreenToWorldPoint is the target's Z distance from the camera. For
		// example, a camera at z -10 and a target at z 0 give 10, so an unrotated camera leaves
		// the target's Z unchanged.
		float zPosition = -renderingCamera.transform.position.z + target.position.z;
		switch(position) {
		case ScreenPosition.UpperLeft:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height-pixelsFromEdge.y, zPosition));
			break;
		case ScreenPosition.UpperMiddle:
			// Screen.width/2 is integer division, so an odd width puts the centre half a pixel to
			// the left.
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2+pixelsFromEdge.x, Screen.height-pixelsFromEdge.y, zPosition));
			break;
		case ScreenPosition.UpperRight:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x, Screen.height-pixelsFromEdge.y, zPosition));
			break;
		case ScreenPosition.Left:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height/2-pixelsFromEdge.y, zPosition));
			break;
		case ScreenPosition.Middle:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2+pixelsFromEdge.x, Screen.height/2-pixelsFromEdge.y, zPosition));
			break;
		case ScreenPosition.Right:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x, Screen.height/2-pixelsFromEdge.y, zPosition));
			break;
		case ScreenPosition.LowerLeft:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zPosition));
			break;
		case ScreenPosition.LowerMiddle:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2+pixelsFromEdge.x, pixelsFromEdge.y, zPosition));
			break;
		case ScreenPosition.LowerRight:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x, pixelsFromEdge.y, zPosition));
			break;
		}
		// A value outside the nine cases leaves screenPosition at zero, which moves the target to
		// the world origin.
		target.position = screenPosition;
	}
}
