using UnityEngine;

public class ScrollingBackground : MonoBehaviour {
	public Vector2 uvAnimationRate = new Vector2( 0.0f, 1f ); 				//how fast the BG should scroll up
	public string textureName = "_MainTex"; 
	public int materialIndex = 0;
	public float speed = 0;
	public Transform parentTransform;
	
	Vector2 uvOffset = Vector2.zero;
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {  
	}
	
	void LateUpdate() 
	{
		// The offset keeps growing even while the renderer is disabled. The applied offset is
		// uvOffset times speed, so speed 0 holds the texture still. Example: a rate of (0,1) and
		// speed 0.5 after 4 s gives (0,2).
		uvOffset += (uvAnimationRate * Time.deltaTime);
		
		if(renderer.enabled) {
			renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset * speed);
		}
		
		// Move BG to follow camera's Y
		transform.position = new Vector3(transform.position.x, parentTransform.position.y, transform.position.z);
	}
}
