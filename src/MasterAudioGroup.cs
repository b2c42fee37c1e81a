/*
 * Marks a sound group and holds its volume factor for MasterAudio.
 */
using UnityEngine;


public class MasterAudioGroup : MonoBehaviour
{
    #region Public properties
    
    public float groupMasterVolume = 1f; // (inspector)
    
    #endregion
    
    #region Unity overrides
    #endregion
}
