// Stand-in for the 2D Toolkit plugin: a sprite that keeps its colour and sorting order within its
// collection, and a sprite animator that runs its clip time.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string[] spriteNames = new string[0];
	public int Count { get { return spriteNames.Length; } }
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public Color color = Color.white;
	public int SortingOrder { get; set; }
	public void SetSprite(int newSpriteId) { }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool Playing = true;
	public float ClipTimeSeconds;

	public virtual void LateUpdate() { UpdateAnimation(Time.deltaTime); }
	public void UpdateAnimation(float deltaTime) { if (Playing) ClipTimeSeconds += deltaTime; }
}
