/*
 * Holds one pointer sample, built from a Unity Touch or from given values. The setters are
 * private, so the values are fixed once a constructor has set them, and ToString joins them with
 * commas.
 */
using UnityEngine;

public struct tk2dUITouch {
    public const int MOUSE_POINTER_FINGER_ID = 9999;

	/// <summary>
	/// Calling this() first sets every auto-property to its default, which a struct constructor
	/// needs before it assigns them.
	/// </summary>
	public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime ) : this() {
		phase = _phase;
		fingerId = _fingerId;
		position = _position;
		deltaPosition = _deltaPosition;
		deltaTime = _deltaTime;
	}
	
	public tk2dUITouch(Touch touch) : this() {
		phase = touch.phase;
		fingerId = touch.fingerId;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		deltaTime = touch.deltaTime;
	}

	public TouchPhase phase { get; private set; }
	public int fingerId { get; private set; }
	public Vector2 position { get; private set; }
	public Vector2 deltaPosition { get; private set; }
	public float deltaTime { get; private set; }

	public override string ToString() {
		return phase + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
	}
}
