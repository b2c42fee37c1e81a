using UnityEngine;

public class ScrollMenu : MonoBehaviour {
	public UI2DSprite sprite;
	public Vector2 scroll;

	void Start()
	{
		
	}
	
	void Update()
	{
		if (sprite)
		{
			sprite.material.mainTextureOffset += scroll * Time.deltaTime;
			
			// When an axis passes 1, it restarts at 0 and the other axis keeps its offset.
			if (sprite.material.mainTextureOffset.x > 1)
			{
				sprite.material.mainTextureOffset = new Vector2(0,sprite.material.mainTextureOffset.y);
			}
			
			if (sprite.material.mainTextureOffset.y > 1)
			{
				sprite.material.mainTextureOffset = new Vector2(sprite.material.mainTextureOffset.x, 0);
			}
			sprite.SetDirty();
		}
	}
}
