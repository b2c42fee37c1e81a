/*
 * While the left button is held, emits particles where the mouse ray hits a collider, and can move
 * a control object to that point.
 */
using UnityEngine;
using ParticlePlayground;

public class PlaygroundInk : MonoBehaviour {

	public Transform controlTransform;

	private PlaygroundParticlesC particles;

	void Start () {
		particles = GetComponent<PlaygroundParticlesC>();
	}

	void Update () {
		if(Input.GetMouseButton(0)){
			// Ray from mouse position
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// Raycast out
			RaycastHit hit = new RaycastHit();
			if(Physics.Raycast(ray, out hit, 1000)){
				// The count scales with frame time, about 4000 per second. For example, 4000 ×
				// 0.0167 s rounds to 67 particles at 60 fps.
				particles.Emit(Mathf.RoundToInt(4000 * Time.deltaTime), hit.point - new Vector3(0.2F, 0.2F, 0.2F), hit.point + new Vector3(0.2F, 0.2F, 0.2F), new Vector3(-1, -1, -1), new Vector3(1, 1, 1), Color.white);
				
				// Optional; with no control transform set, only the emission happens.
				if(controlTransform != null){
					controlTransform.position = hit.point;
				}
			}
		}
	}
}
