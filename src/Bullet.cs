/*
 * Moves a pooled cannonball in a straight line from its start point, then plays an explode
 * animation and returns the ball to the start, free for reuse. Cannon hands out bullets whose
 * canFire is true and calls Fire. Update moves them, and KillBullet ends the flight on leaving
 * range or on a collision.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour
{
	public SpriteRenderer spriteRenderer;
	public SphereCollider sphereCollider;
    public Animator animator;
    [HideInInspector]
    public bool canFire = true;
    
    private Vector3 originalPosition = Vector3.zero;
    private bool isKilling;
    private float speed;
	private float distance;
	private float angle;
	
	private Vector3 deltaPosition;

	void Update ()
	{
		if(!canFire)
		{
			// Speed is in world units per second, since deltaPosition has length one.
			if(!isKilling)transform.position += deltaPosition * speed * Time.deltaTime;
			if(Vector3.Distance(originalPosition, transform.position) > distance && !isKilling) StartCoroutine(KillBullet());	
		}
		else
		{
			transform.position = originalPosition;
		}
	}

	public void Fire (Vector3 _originalPosition, float _speed, float _distance, float _angle)
	{
        isKilling = false;
        animator.Play("CannonBallIdle");
        spriteRenderer.enabled = true;
        sphereCollider.enabled = true;
        
		canFire = false;
		speed = _speed;
		distance = _distance;
		angle = _angle;
		originalPosition = _originalPosition;
		
		// Unit direction from an angle in radians: 0 points right and pi/2 points up.
		deltaPosition = Vector3.up * Mathf.Sin(angle) + Vector3.right * Mathf.Cos(angle);
	}
	
	IEnumerator KillBullet ()
	{
        if (!this.animator.GetCurrentAnimatorStateInfo(0).IsName("CannonBallExplode") && !isKilling)
            animator.Play("CannonBallExplode");
        
        isKilling = true;

        // The animator switches to the explode state on its next update, so its length is read
        // a frame after Play.
        yield return null;

        float explodeTime = animator.GetCurrentAnimatorStateInfo(0).length;
        sphereCollider.enabled = false;

        // With a 1.2 second clip the sprite hides after 0.7 seconds, and the bullet resets 0.1
        // seconds later.
        yield return new WaitForSeconds(explodeTime - 0.5f);
        
        spriteRenderer.enabled = false;

        yield return new WaitForSeconds(0.1f);
        
        this.animator.Play("CannonBallIdle");
        transform.position = originalPosition;
        canFire = true;
	}

	void OnCollisionEnter (Collision _collision)
	{
		if(_collision.gameObject.CompareTag("Pet"))
		{
			Pet pet = _collision.gameObject.GetComponent<Pet>();
			// Only objects tagged Pet get the splat state, but any collision still explodes the
			// bullet.
			pet.currentState = Pet.CurrentState.Splat;
		}

		StartCoroutine(KillBullet());
    }
    
}
