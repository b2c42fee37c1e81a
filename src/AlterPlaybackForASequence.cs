using UnityEngine;

/// <summary>
/// This script works in conjunction with the BasicCharacterExample.
/// 
/// For its first 5 secceonds, it reduces the playback speed of its sequence by 1 second.
/// 
/// It isn't very useful, other than to demonstrate that set playback speed are possible. 
/// </summary>
public class AlterPlaybackForASequence : MonoBehaviour {
	
	public USSequencer sequence;
	
	float runningTime = 0f;
	
	private void Update(){
		runningTime += Time.deltaTime;
		
		if(!sequence || runningTime> 5f )
			return;
		
		// Lowers PlaybackRate by 1 per second, about 5 in all before the check above stops it.
		sequence.PlaybackRate -= Time.deltaTime * 1f;
	}
}
