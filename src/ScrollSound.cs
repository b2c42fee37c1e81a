using UnityEngine;

public class ScrollSound : MonoBehaviour {
	public float delta = 0.0f;
	public int distance = 0;
	public AudioClip audioClip;
	public AudioSource audioSource;
	public UIScrollView scrollView;
	
	float previousPosition = 0;
	
	void Start () {
		if (!audioSource)
		{
			// An AudioSource already on this object is reused before a new one is added.
			audioSource = GetComponent<AudioSource>();
			if (!audioSource)
			{
				audioSource = gameObject.AddComponent<AudioSource>();
			}
		}
		
		if (scrollView)
		{
			previousPosition = scrollView.transform.localPosition.x;
		}
	}
	
	void Update()
	{
		if (scrollView && audioSource && audioClip)
		{
			// Plays once per frame while the horizontal move since the last frame is more than
			// delta, so a still view stays silent.
			if (Mathf.Abs(previousPosition - scrollView.transform.localPosition.x) > delta)
			{
				// Sound while scrolling
				audioSource.PlayOneShot(audioClip);
			}
			
			previousPosition = scrollView.transform.localPosition.x;
		}
	}
}
