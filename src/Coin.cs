/*
 * Collectible coin: when a pet enters its trigger, it adds its score to the pet, starts particles
 * and runs DestroyCoin, which hides the coin and, for credits, spins and fades its text. The
 * fields tempPet, score, particle, audioSource and isActive come from the base classes. LevelReset
 * restores the collider, sprite, rotation and animator so the same coin can be collected again
 * after a level reset.
 */
using UnityEngine;
using System.Collections;

public class Coin : PowerUp {

	public float spinTime = 2;
	public bool isCredit;
	
	public Collider coinCollider;
	
	public SpriteRenderer spriteRenderer;
	
	/// <summary>
	/// Degrees turned per frame, not per second, while a credit is spinning.
	/// </summary>
	private float spinSpeed = 50;
	
	public Animator animator;
	/// <summary>
	/// Flipped on every reset, so the animator's "reset" bool changes value each time.
	/// </summary>
	private bool reset = false;
	
	private bool spinCredit;
	
	private TextMesh[] text;
	
	void Start()
	{
		if (text == null)
		{
			text = this.gameObject.GetComponentsInChildren<TextMesh>();
		}
		
		if (coinCollider == null)
		{
			coinCollider = this.gameObject.GetComponent<Collider>();
		}
	}
	
	void Update()
	{
		if (spinCredit)
		{
			this.transform.Rotate(Vector3.up * spinSpeed);
			
			if (text != null && text.Length > 0)
			{
				for (int i = 0; i < text.Length; i++)
				{
					// Alpha drops by 0.1 each frame, so text that starts fully opaque reaches zero
					// after ten frames; RGB is forced to white.
					text[i].color = new Color(1, 1, 1, text[i].color.a - 0.1f);
				}
			}
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.GetComponent("Pet") != null)
		{
			// Turning the collider off right away stops later trigger entries from adding the
			// score again.
			coinCollider.enabled = false;

			tempPet = (Pet) col.gameObject.GetComponent("Pet");
			tempPet.score += score;
			
			particle.enableEmission = true;
			particle.Play();
			
			StartCoroutine(DestroyCoin());
		}
	}
	
	public IEnumerator DestroyCoin()
	{
		if (isCredit)
		{
			spinCredit = true;
		}
		
		if (!audioSource.isPlaying)
		{
			audioSource.Play();
		}
		
		coinCollider.enabled = false;
		
		if (spriteRenderer != null)
			spriteRenderer.enabled = false;

		// The sprite stays hidden for two seconds before the second particle burst and
		// deactivation.
		yield return new WaitForSeconds(2);

		if (particle != null)
		{
			particle.enableEmission = true;
			particle.Play();
		}
		
		isActive = false;
		
		if (isCredit)
		{
            this.gameObject.SetActive(false);
		} 
	}
	
	
	public override void LevelReset()
	{
		base.LevelReset();

		if (coinCollider)
		{
			coinCollider.enabled = true;
		}
		
		if (particle)
		{
			particle.enableEmission = false;
		}
		
		this.transform.eulerAngles = Vector3.zero;
		spinCredit = false;
		
		if (spriteRenderer != null)
		{
			spriteRenderer.enabled = true;
			spriteRenderer.color = Color.white;
		}
		
		if (animator != null)
		{
			// Toggling rather than setting true makes each reset visible to the animator as a
			// change.
			reset = !reset;
			animator.SetBool("reset", reset);	
		}
	}

}
