using UnityEngine;

/// <summary>
/// Attaching this script to an orthographic camera allows you to specify starting and ending
/// points for the camera, and it will automatically scale its orthographic size so as to fit
/// within the specified bounds.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;

	Camera mCam;

	public float fullSize = 1.0f;

	void Start ()
	{
		mCam = camera;
		
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Normalized viewport rect. x comes from the top-left marker and y from the
			// bottom-right, because screen y grows upward. Example: tl (100,500) and br (300,200)
			// on a 400x600 screen give (0.25, 0.333, 0.5, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// fullSize is the orthographic size used when the rect covers the full screen height.
			float size = fullSize * rect.height;
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}

}
