/*
 * Plays short sound effects by type, picking a random child audio source per play without repeats
 * until each has played, and can ask the music ducker to lower music while certain sounds play.
 * Awake copies inspector settings into static fields so the static play methods can read them.
 * Start then scans for a child named after each sound type plus "Audio" that carries a
 * MasterAudioGroup, and registers its child AudioSources with their starting volumes. Play calls
 * return false until Start has finished, for the None type, for unregistered types, and when the
 * chosen source is still too early in its clip to be restarted. Final volume multiplies the
 * source's starting volume, the caller's percentage, the group volume and the master volume.
 */
using UnityEngine;
using System.Collections.Generic;


public class MasterAudio : MonoBehaviour
{
    #region Public properties

    /// <summary>
    /// Fraction of a played clip's length for which music is ducked; a 3 second clip ducks music
    /// for about 2.01 seconds.
    /// </summary>
    public const float DuckTimePercentage = .67f;
    public bool LogSounds; // (inspector)

    /// <summary>
    /// Sound types that start music ducking when played, provided ducking is enabled.
    /// </summary>
    public List<SoundType> musicDuckingSounds; // (inspector)

    #endregion

    /// <summary>
    /// Each value other than None maps to a child node named after it plus "Audio", such as
    /// "ArrowAudio".
    /// </summary>
    public enum SoundType
    {
        None = 0,
        Arrow = 1, 
        Scream = 2,
        Blast = 3
    }


    #region Private properties

    // the root of our heirarchy of MasterAudio
    private Transform trans;


    // true to show basic debug commands (not too helpful, but fun to glance at)
    private static bool statShowSoundLog;
    /// <summary>
    /// Stays false from Awake until Start has registered the groups it found; the play methods
    /// check it first.
    /// </summary>
    private static bool soundsLoaded = false;
    private static List<SoundType> statDuckSounds;

    /// <summary>
    /// Registered groups by type; a type whose node, group component or sources are missing gets no
    /// entry.
    /// </summary>
    private static Dictionary<SoundType, AudioGroupInfo> audioSourcesBySoundType = new Dictionary<SoundType, AudioGroupInfo>();


    /// <summary>
    /// Per type, the indices of sources not yet played in the current cycle; only types with two or
    /// more sources get an entry.
    /// </summary>
    private static Dictionary<SoundType, List<int>> randomizer = new Dictionary<SoundType, List<int>>();

    public float masterAudioVolume = 1f; // (inspector)
    private static float statMasterAudioVolume;

    // allow retriggering a sound only after this percentage through the sound
    public int allowRetriggerAfterPercentage = 50; // (inspector)
    /// <summary>
    /// Static copy of the retrigger threshold, in percent of the clip's length.
    /// </summary>
    private static int statAllowRetriggerPercentage;

    // are we even playing music?
    public bool EnableMusicDucking = true; // (inspector)
    private static bool shallMusicDuck;

    #endregion

    #region Unity overrides

    /// <summary>
    /// Copies inspector values into statics and empties the registry, so a new instance starts from
    /// its own settings before Start rebuilds the lookup.
    /// </summary>
    void Awake()
    {
        useGUILayout = false;

        trans = transform;
        soundsLoaded = false;

        statShowSoundLog = LogSounds;
        statDuckSounds = musicDuckingSounds;
        statAllowRetriggerPercentage = allowRetriggerAfterPercentage;
        statMasterAudioVolume = masterAudioVolume;
        shallMusicDuck = EnableMusicDucking;

        audioSourcesBySoundType.Clear();
    }

    void Start()
    {
        List<int> sourceIndices = new List<int>();
        randomizer = new Dictionary<SoundType, List<int>>();

        foreach (SoundType type in System.Enum.GetValues(typeof(SoundType)))
        {
            if (type == SoundType.None)
            {
                continue;
            }

            // A fresh list per type keeps the randomizer entries from sharing one list.
            sourceIndices = new List<int>();
            string typeName = System.Enum.GetName(typeof(SoundType), type);
            string groupName = typeName + "Audio";
            // Looks up the child named, for example, "BlastAudio".
            Transform soundAudio = trans.FindChild(groupName);

            List<AudioInfo> sources = new List<AudioInfo>();

            if (soundAudio == null)
            {
                Debug.LogWarning("MasterAudio could not find node named: " + groupName);
                continue;
            }

				
            MasterAudioGroup maGroup = soundAudio.GetComponent<MasterAudioGroup>();

            if (maGroup == null)
            {
                Debug.LogWarning("MasterAudio could not find 'MasterAudioGroup' script for group '" + typeName + "'. Skipping this group.");
                continue;
            }

            // could have multiple audio source children!
            for (int c = 0; c < soundAudio.childCount; c++)
            {
                // Each child of the group node is expected to carry an AudioSource; its current
                // volume is kept as the base that the play methods scale.
                AudioSource source = soundAudio.GetChild(c).audio;

                sources.Add(new AudioInfo(source, source.volume));
            }

            // A group with no sources is not registered, so playing it only logs that it can't.
            if (sources.Count == 0)
            {
                continue;
            }

            // The group volume comes from the node's MasterAudioGroup.
            AudioGroupInfo info = new AudioGroupInfo(sources, maGroup.groupMasterVolume);

            audioSourcesBySoundType.Add(type, info);

            // create randomizer lists!
            if (sources.Count > 1)
            {
                // Fills indices 0 to count-1; a group of three sources starts with [0, 1, 2].
                for (int q = 0; q < sources.Count; q++)
                {
                    sourceIndices.Add(q);
                }
				
                randomizer.Add(type, sourceIndices);
            }
        }

        soundsLoaded = true;
    }


    #endregion

    #region Public static methods

    /// <summary>
    /// Writes through Debug.LogError so the messages stand out, prefixed with the current time; the
    /// sType argument is not used in the text.
    /// </summary>
    static void LogIfLoggingEnabled(string message, SoundType sType) 
    {
        if (!statShowSoundLog) return;

        Debug.LogError("T: " + Time.time + " - MasterAudio " + message);
    }

    public static bool PlaySound(SoundType sType)
    {
        return PlaySound(sType, null);
    }

    /// <summary>
    /// sourceTrans, when given, sets where the source plays; null leaves it at its group's origin.
    /// </summary>
    public static bool PlaySound(SoundType sType, Transform sourceTrans)
    {
        if (!soundsLoaded)
        {
            Debug.LogError("MasterAudio not finished initializing sounds. Cannot play: " + sType);
            return false;
        }
		
        return PlaySoundAtVolume(sType, 1f, sourceTrans);
    }

    /// <summary>
    /// Chooses a source for the type, tries to play it, and on success starts music ducking if this
    /// type is listed for it.
    /// </summary>
    private static bool PlaySoundAtVolume(SoundType sType, float volumePercentage, Transform sourceTrans)
    {
        if (!soundsLoaded || sType == SoundType.None)
        {
            return false;
        }

        if (!audioSourcesBySoundType.ContainsKey(sType))
        {
            Debug.LogError("MasterAudio could not play sound: " + sType);
            return false;
        }

        AudioGroupInfo info = audioSourcesBySoundType[sType];

        List<AudioInfo> sources = info._sources;
        AudioInfo toUse;

        if (sources.Count == 1)
        {
            // only child
            toUse = sources[0];
            LogIfLoggingEnabled("cueing only child of " + sType, sType);
        }
        else
        {
            // Draws a random remaining index and removes it, so each source plays once before any
            // repeats; with three sources, drawing 1 then 2 leaves [0], and once 0 is drawn the
            // list refills to [0, 1, 2].
            List<int> randList = randomizer[sType];
            int r = Random.Range(0, randList.Count);
            toUse = sources[randList[r]];
			
            LogIfLoggingEnabled("cueing child {" + randList[r] + "} of " + sType, sType);

            randList.RemoveAt(r);

            // Refilling as soon as the list empties keeps the next Random.Range call from getting
            // an empty range.
            if (randList.Count == 0)
            {
                LogIfLoggingEnabled("reloading sound: " + sType, sType);
                for (int q = 0; q < sources.Count; q++)
                {
                    randList.Add(q);
                }
            }
        }

        // The chosen source has already left the cycle even if it turns out to be busy and does
        // not play.
        if (PlaySoundIfAvailable(toUse, info._groupVolume, volumePercentage, sourceTrans))
        {
            // dynamically duck!
            if (shallMusicDuck && statDuckSounds.Contains(sType))
            {
                // Duck length comes from the chosen clip, scaled by DuckTimePercentage.
                MusicDucker.DuckMusicForTime(toUse.source.audio.clip.length * DuckTimePercentage);
            }
            return true;
        }
        else
        {
            LogIfLoggingEnabled("chosen child of " + sType + " was busy. Will not play this sound for this instance.", sType);
            return false;
        }
    }

    public static bool PlaySoundVariable(SoundType sType, float volumePercentage)
    {
        return PlaySoundVariable(sType, volumePercentage, null);
    }

    /// <summary>
    /// Same as PlaySound but with a caller-chosen scale on the source's base volume, such as 0.5
    /// for half.
    /// </summary>
    public static bool PlaySoundVariable(SoundType sType, float volumePercentage, Transform sourceTrans)
    {
        if (!soundsLoaded)
        {
            return false;
        }

        return PlaySoundAtVolume(sType, volumePercentage, sourceTrans);
    }

    /// <summary>
    /// Declines while the source is below the retrigger threshold in its clip; a 2 second clip at
    /// 0.8 seconds is 40 percent in, so with the default 50 it is left alone, while at 1.2 seconds
    /// it is stopped and replayed.
    /// </summary>
    private static bool PlaySoundIfAvailable(AudioInfo info, float volumePercentage, float groupVolume, Transform sourceTrans)
    {
        if (info.source == null)
        {
            return false;
        }

        // allow retriggering
        if (info.source.audio.isPlaying) 
        {
            // how far back is it
            float percentageIn = (info.source.audio.time / info.source.audio.clip.length) * 100f;
			
            if (percentageIn < statAllowRetriggerPercentage ) {
                return false;
            }
        }

        // Stopping first makes the clip restart from the beginning.
        info.source.audio.Stop();

        // The source moves to the transform's world position. Without one, the source sits at its
        // group's origin.
        if (sourceTrans != null)
        {
            info.source.transform.position = sourceTrans.position;
        }
        else
        {
            info.source.transform.localPosition = Vector3.zero;
        }

        // For example a base of 0.8, percentage 0.5, group 1 and master 1 give 0.4.
        float volumeToUse = info.originalVolume * volumePercentage * groupVolume * statMasterAudioVolume;

        info.source.audio.volume = volumeToUse;
        info.source.audio.Play();

        return true;
    }

    /// <summary>
    /// Emits the given count of particles from a ParticleSystem on trans; nothing happens if trans
    /// has none.
    /// </summary>
    public static void TriggerParticleEmission(Transform trans, int particleCount)
    {
        ParticleSystem ps = trans.GetComponent<ParticleSystem>();

        if (ps == null)
        {
            return;
        }

        ps.Emit(particleCount);
    }

    /// <summary>
    /// Stops every source of a registered type, not just the last one chosen; the type needs an
    /// entry made by Start.
    /// </summary>
    public static void StopAllOfSound(SoundType sType)
    {
        List<AudioInfo> sources = audioSourcesBySoundType[sType]._sources; // could have multiple audio source children!

        foreach (AudioInfo info in sources)
        {
            info.source.Stop();
        }
    }

    /// <summary>
    /// Lets callers wait until Start has registered the groups.
    /// </summary>
    public static bool SoundsReady { get { return soundsLoaded; } }

    #endregion

    // surfaces the AudioSource that is actually queued for sound along with its original volume
    // due to the nature of Audio Banks and clips, the base volume of an AudioSource cannot be changed
    // we are instead using re-scaling the relative AudioSource.volume (0-1) based on the percentage 
    // passed to the PlaySound method. The factor is the originalVolume.
    private struct AudioInfo
    {
        public AudioSource source;

        public float originalVolume;
		
        public AudioInfo(AudioSource _source, float _origVol)
        {
            source = _source;
            originalVolume = _origVol;
        }
    }

    /// <summary>
    /// Pairs a type's sources with the volume its MasterAudioGroup set.
    /// </summary>
    private struct AudioGroupInfo
    {
        public List<AudioInfo> _sources;
        public float _groupVolume;

        public AudioGroupInfo(List<AudioInfo> sources, float groupVolume)
        {
            _sources = sources;
            _groupVolume = groupVolume;
        }
    }
}
