// Stand-in for the SmoothMoves plugin: a bone animation that remembers the clip asked for (by name
// or by index in its clip list).
using UnityEngine;

namespace SmoothMoves
{
	public class TextureFunctionMonoBehaviour : MonoBehaviour { }

	public class BoneAnimation : MonoBehaviour
	{
		public string[] clipNames = new string[0];
		public string currentClip;

		public void Play(string clipName) { currentClip = clipName; }
		public void Play(int clipIndex) { if (clipIndex >= 0 && clipIndex < clipNames.Length) currentClip = clipNames[clipIndex]; }
		public void CrossFade(string clipName) { currentClip = clipName; }
		public bool IsPlaying(string clipName) { return currentClip == clipName; }
	}
}
