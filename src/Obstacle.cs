using UnityEngine;
using System.Collections;

/// <summary>
/// The base of everything the pet meets in a level. It remembers where it started so a level reset
/// can put it back, and OnDestroy takes it out of play until that reset.
/// </summary>
public class Obstacle : MonoBehaviour
{
	public SmoothMoves.BoneAnimation boneAnimation;
	public Transform petTransform;
	public int score;
	public ParticleSystem particle;
	public AudioSource audioSource;
	public bool isActive = true;
	public bool isItem;
	public bool isDestroy;

	private Vector3 startPosition;
	private Quaternion startRotation = Quaternion.identity;
	private Vector3 startScale = Vector3.one;

	void Awake()
	{
		SetStartTransform();
	}

	public void SetStartTransform()
	{
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
		startScale = transform.localScale;
	}

	public virtual void LevelReset()
	{
		transform.localPosition = startPosition;
		transform.localRotation = startRotation;
		transform.localScale = startScale;
		gameObject.SetActive(true);
		isActive = true;
		isDestroy = false;
	}

	public void OnDestroy()
	{
		isActive = false;
		isDestroy = true;
		gameObject.SetActive(false);
	}

	public IEnumerator OnDelayDestroy(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		OnDestroy();
	}

	public virtual void CleanUp()
	{
	}
}
