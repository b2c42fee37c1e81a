/*
 * Groups UIPlaySound components with one clip, which is kept out of the inspector.
 */
using UnityEngine;

public class UIPlaySoundGroup : MonoBehaviour
{
    [HideInInspector]
    public AudioClip clip;

    public UIPlaySound[] uiSounds;
}
