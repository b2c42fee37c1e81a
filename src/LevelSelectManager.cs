/*
 * Runs the world-select menu. On load it fills the diamond, score and star-threshold labels, saves
 * any world unlocks the star count has reached, and sets up worlds and level buttons from the
 * saved flags. Each world handler stops running fades, crossfades from the main music and noises
 * to that world's clip and noise group over half a second, swaps the skybox and shows only that
 * world's grid; BackPressed fades back. Awake must record every noise source's starting volume
 * before any fade, since SetNoiseVolume scales against it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LevelSelectManager : MonoBehaviour
{
    /// <summary>
    /// Ceiling for both music sources; fades scale between 0 and this value, so at the midpoint of
    /// a fade each source sits at half of it.
    /// </summary>
    public float maxVolume = 0.35f;

    public Material skyMat = null;

    public  Texture2D plainsSky = null;
    public  Texture2D desertSky = null;
    public  Texture2D iceSky = null;
    public  Texture2D fireSky = null;

    public  GameObject plainsGrid = null;
    public  GameObject desertGrid = null;
    public  GameObject iceGrid = null;
    public  GameObject fireGrid = null;
    public GameObject settingsGrid = null;

    public  UILabel plainsDiamonds = null;
    public  UILabel desertDiamonds = null;
    public  UILabel iceDiamonds = null;
    public  UILabel fireDiamonds = null;
    public  UILabel totalScoreLabel = null;

    public  UI2DSprite desertPortrait = null;
    public  UI2DSprite icePortrait = null;
    public  UI2DSprite firePortrait = null;

    public  UILabel desertCloudLabel = null;
    public  UILabel iceCloudLabel = null;
    public  UILabel fireCloudLabel = null;

    public  GameObject desertLock = null;
    public  GameObject iceLock = null;
    public  GameObject fireLock = null;

    public  BoxCollider desertButtonCollider = null;
    public  BoxCollider iceButtonCollider = null;
    public  BoxCollider fireButtonCollider = null;

    public  List<LevelButton> plainsButtons;
    public  List<LevelButton> desertButtons;
    public  List<LevelButton> iceButtons;
    public  List<LevelButton> fireButtons;

    /// <summary>
    /// Static, so once a world reads as unlocked it stays so across scene reloads in the session,
    /// and UnlockWorldsAndLevels stops asking MenuPrefs about it.
    /// </summary>
    private static bool desertUnlocked = false;
    private static bool iceUnlocked = false;
    private static bool fireUnlocked = false;

    public  AudioClip plainsMusic = null;
    public  AudioClip desertMusic = null;
    public  AudioClip iceMusic = null;
    public  AudioClip fireMusic = null;

    public  AudioSource mainMusic = null;
    public  AudioSource levelsMusic = null;

    //World Transforms
    public Transform plainsWorld = null;
    public  Transform desertWorld = null;
    public  Transform iceWorld = null;
    public  Transform fireWorld = null;

    public  Animator desertAnimator = null;
    public  Animator iceAnimator = null;
    public  Animator fireAnimator = null;

    public  UICenterOnChild child = null;

    public  GameObject mainNoises = null;
    public  GameObject plainsNoises = null;
    public  GameObject desertNoises = null;
    public  GameObject iceNoises = null;
    public  GameObject fireNoises = null;

    public GameObject androidHighScoreLogin = null;

    /// <summary>
    /// The noise group currently faded in; CrossfadeMusic sets it to the chosen world's group and
    /// MusicToWorld fades it out and resets it to mainNoises.
    /// </summary>
    private GameObject activeNoises = null;

    public void Awake()
    {
        int plainsDiamondCount = MenuPrefs.GetWorldDiamonds("plains");
        int desertDiamondCount = MenuPrefs.GetWorldDiamonds("desert");
        int iceDiamondCount = MenuPrefs.GetWorldDiamonds("ice");
        int fireDiamondCount = MenuPrefs.GetWorldDiamonds("fire");
        int creditsDiamondCount = MenuPrefs.GetWorldDiamonds("credits");
        int totalDiamondCount = plainsDiamondCount + desertDiamondCount + iceDiamondCount +
                                fireDiamondCount + creditsDiamondCount;

        int totalScore = HighScore.Singleton.GetTotalScore();
    	int totalStars = MenuPrefs.GetStarCount();

        plainsDiamonds.text = "" + plainsDiamondCount;
        desertDiamonds.text = "" + desertDiamondCount;
        iceDiamonds.text = "" + iceDiamondCount;
        fireDiamonds.text = "" + fireDiamondCount;

        // N0 formats with group separators and no decimals, for example 12345 becomes 12,345 under
        // an English culture.
        totalScoreLabel.text = totalScore.ToString("N0");

        // The clouds over the three locked worlds show the star totals needed, 9, 18 and 27.
        desertCloudLabel.text = "" + desertUnlockCount;
        iceCloudLabel.text = "" + iceUnlockCount;
        fireCloudLabel.text = "" + fireUnlockCount;

        // Unlocks are saved here, before UnlockWorldsAndLevels runs at the end of Awake, so a
        // world reached in the last level opens on this load. Example: 20 stars unlocks desert and
        // ice but not fire.
        if (totalStars >= desertUnlockCount)
            MenuPrefs.SetWorldUnlock("desert");
        if (totalStars >= iceUnlockCount)
            MenuPrefs.SetWorldUnlock("ice");
        if (totalStars >= fireUnlockCount)
            MenuPrefs.SetWorldUnlock("fire");

        //GET NOISE VOLUMES
        foreach (var audioSource in GetAllNoiseAudioSources())
        {
            // Keyed by instance ID and taken before the SetNoiseVolume calls below zero most
            // groups, so the stored value is the volume each source starts with, which every later
            // fade scales.
            noiseVolumes[audioSource.GetInstanceID()] = audioSource.volume;
            Debug.Log(audioSource.name + " initially " + audioSource.volume);
        }

        activeNoises = mainNoises;
        SetNoiseVolume(mainNoises, 1);
        SetNoiseVolume(plainsNoises, 0);
        SetNoiseVolume(desertNoises, 0);
        SetNoiseVolume(iceNoises, 0);
        SetNoiseVolume(fireNoises, 0);

        //Unlock Worlds
        UnlockWorldsAndLevels();
    }

    /// <summary>
    /// Lazily yields every AudioSource under the five noise groups, main first; Awake walks it once
    /// to record starting volumes.
    /// </summary>
    private IEnumerable<AudioSource> GetAllNoiseAudioSources()
    {
        foreach (var audioSource in mainNoises.GetComponentsInChildren<AudioSource>())
            yield return audioSource;

        foreach (var audioSource in plainsNoises.GetComponentsInChildren<AudioSource>())
            yield return audioSource;

        foreach (var audioSource in desertNoises.GetComponentsInChildren<AudioSource>())
            yield return audioSource;

        foreach (var audioSource in iceNoises.GetComponentsInChildren<AudioSource>())
            yield return audioSource;

        foreach (var audioSource in fireNoises.GetComponentsInChildren<AudioSource>())
            yield return audioSource;
    }

    public void PlainsPressed()
    {
        // Stops any fade still running so two coroutines do not write the music and noise volumes
        // in the same frames.
        StopAllCoroutines();

        StartCoroutine(CrossfadeMusic(plainsMusic, plainsNoises));
        SetSkybox(plainsSky);
        ActivateGrid(plainsGrid);
    }

    public void DesertPressed()
    {
        StopAllCoroutines();

        StartCoroutine(CrossfadeMusic(desertMusic, desertNoises));
        SetSkybox(desertSky);
        ActivateGrid(desertGrid);
    }

    public void IcePressed()
    {
        StopAllCoroutines();

        StartCoroutine(CrossfadeMusic(iceMusic, iceNoises));
        SetSkybox(iceSky);
        ActivateGrid(iceGrid);
    }

    public void FirePressed()
    {
        StopAllCoroutines();

        StartCoroutine(CrossfadeMusic(fireMusic, fireNoises));
        SetSkybox(fireSky);
        ActivateGrid(fireGrid);
    }

    public void SettingsPressed()
    {
        StopAllCoroutines();

        // Settings reuses the plains music, noises and sky but shows its own grid.
        StartCoroutine(CrossfadeMusic(plainsMusic, plainsNoises));
        SetSkybox(plainsSky);
        ActivateGrid(settingsGrid);
    }

    public void BackPressed()
    {
        StopAllCoroutines();

        StartCoroutine(MusicToWorld());
    }

    private void ActivateGrid(GameObject _grid)
    {
        // A null grid leaves every grid as it was; otherwise exactly the matching grid is shown
        // and the other four hidden.
        if (_grid == null)
            return;

        plainsGrid.SetActive(_grid.Equals(plainsGrid));
        desertGrid.SetActive(_grid.Equals(desertGrid));
        iceGrid.SetActive(_grid.Equals(iceGrid));
        fireGrid.SetActive(_grid.Equals(fireGrid));
        settingsGrid.SetActive(_grid.Equals(settingsGrid));
    }

    /// <summary>
    /// Reads saved world flags into the static fields, then sets up level buttons; plains buttons
    /// always, the other worlds only once unlocked.
    /// </summary>
    private void UnlockWorldsAndLevels()
    {
        //The Desert
        if (!desertUnlocked)
            desertUnlocked = MenuPrefs.GetWorldUnlock("desert");

        //The Ice
        if (!iceUnlocked)
            iceUnlocked = MenuPrefs.GetWorldUnlock("ice");

        //The Fire
        if (!fireUnlocked)
            fireUnlocked = MenuPrefs.GetWorldUnlock("fire");

        //The Plains
        bool[] plainsUnlocks = MenuPrefs.GetLevelsUnlock("plains");

        // Button 0 is always passed true whatever its stored flag; buttons from 1 take their
        // stored flags. The loop stops at the shorter of the flag array and button list, so with
        // 12 flags and 10 buttons only indices 1 to 9 are set.
        if (plainsUnlocks.Length > 0)
        {
            plainsButtons[0].SetLocked(true);

            for (int i = 1; i < plainsUnlocks.Length; i++)
            {
                if (i >= plainsButtons.Count)
                    break;

                if (plainsButtons[i] != null)
                    plainsButtons[i].SetLocked(plainsUnlocks[i]);
            }
        }

        //The Desert
        if (desertUnlocked)
        {
            // An unlocked world's portrait is tinted white, its button made clickable in the
            // Normal state and its unlock animator object hidden.
            desertPortrait.color = Color.white;
            desertButtonCollider.enabled = true;
            desertButtonCollider.gameObject.GetComponent<UIButton>().state = UIButtonColor.State.Normal;
            desertAnimator.gameObject.SetActive(false);

            bool[] desertUnlocks = MenuPrefs.GetLevelsUnlock("desert");

            if (desertUnlocks.Length > 0)
            {
                desertButtons[0].SetLocked(true);

                for (int i = 1; i < desertUnlocks.Length; i++)
                {
                    if (i >= desertButtons.Count)
                        break;

                    desertButtons[i].SetLocked(desertUnlocks[i]);
                }
            }
        }

        //The Ice
        if (iceUnlocked)
        {
            icePortrait.color = Color.white;
            iceButtonCollider.enabled = true;
            iceButtonCollider.gameObject.GetComponent<UIButton>().state = UIButtonColor.State.Normal;
            iceAnimator.gameObject.SetActive(false);

            bool[] iceUnlocks = MenuPrefs.GetLevelsUnlock("ice");

            if (iceUnlocks.Length > 0)
            {
                iceButtons[0].SetLocked(true);

                for (int i = 1; i < iceUnlocks.Length; i++)
                {
                    if (i >= iceButtons.Count)
                        break;

                    iceButtons[i].SetLocked(iceUnlocks[i]);
                }
            }
        }

        //The Fire
        if (fireUnlocked)
        {
            firePortrait.color = Color.white;
            fireButtonCollider.enabled = true;
            fireButtonCollider.gameObject.GetComponent<UIButton>().state = UIButtonColor.State.Normal;
            fireAnimator.gameObject.SetActive(false);

            bool[] fireUnlocks = MenuPrefs.GetLevelsUnlock("fire");

            if (fireUnlocks.Length > 0)
            {
                fireButtons[0].enabled = true;

                for (int i = 1; i < fireUnlocks.Length; i++)
                {
                    if (i >= fireButtons.Count)
                        break;

                    fireButtons[i].SetLocked(fireUnlocks[i]);
                }
            }
        }
    }

    /// <summary>
    /// Shows the animator object of each world still below its threshold at both the saved previous
    /// count and the current count, then plays at most one Unlock animation, for the first
    /// threshold crossed since the previous count. Returns true when one played.
    /// </summary>
    private bool UnlockAnimation()
    {
        bool unlocked = false;
        int stars = MenuPrefs.GetStarCount();
        int previousStars = MenuPrefs.GetPreviousStarCount();

        desertAnimator.gameObject.SetActive(stars < desertUnlockCount && previousStars < desertUnlockCount);
        iceAnimator.gameObject.SetActive(stars < iceUnlockCount && previousStars < iceUnlockCount);
        fireAnimator.gameObject.SetActive(stars < fireUnlockCount && previousStars < fireUnlockCount);

        //This means that stars have been unlocked
        if (stars != previousStars)
        {
            // Example with thresholds 9, 18 and 27: previous 5 and now 20 plays desert only and
            // saves 9; the next call sees previous 9 and now 20, plays ice and saves 18. The
            // else-if chain limits each call to one animation.
            if (previousStars < desertUnlockCount && stars >= desertUnlockCount)
            {
                desertAnimator.gameObject.SetActive(true);
                unlocked = true;

                // The camera centres on the world being unlocked, which is why
                // GoToCurrentWorldItem skips its own centring when this method returns true.
                child.CenterOn(desertWorld);
                desertAnimator.enabled = true;
                desertAnimator.Play("Unlock");
                previousStars = desertUnlockCount;
            }

            else if (previousStars < iceUnlockCount && stars >= iceUnlockCount)
            {
                iceAnimator.gameObject.SetActive(true);
                unlocked = true;

                child.CenterOn(iceWorld);
                iceAnimator.enabled = true;
                iceAnimator.Play("Unlock");
                previousStars = iceUnlockCount;
            }

            else if (previousStars < fireUnlockCount && stars >= fireUnlockCount)
            {
                fireAnimator.gameObject.SetActive(true);
                unlocked = true;

                child.CenterOn(fireWorld);
                fireAnimator.enabled = true;
                fireAnimator.Play("Unlock");
                // For fire the saved value is the current count rather than the threshold.
                previousStars = stars;
            }

            // The previous count is saved only when something animated, as the threshold just
            // crossed, so a change that crosses no further threshold is compared again next time.
            if (unlocked)
                MenuPrefs.SetPreviousStarCount(previousStars);
        }

        return unlocked;
    }

    /// <summary>
    /// Puts the same texture on all six faces of the skybox material and installs it; a null
    /// texture or material leaves the sky unchanged.
    /// </summary>
    private void SetSkybox(Texture2D _texture)
    {
        if (_texture == null || skyMat == null)
            return;

        // The shader is looked up by name on every call.
        skyMat.shader = Shader.Find("RenderFX/Skybox");
        skyMat.SetTexture("_FrontTex", _texture);
        skyMat.SetTexture("_LeftTex", _texture);
        skyMat.SetTexture("_RightTex", _texture);
        skyMat.SetTexture("_UpTex", _texture);
        skyMat.SetTexture("_BackTex", _texture);
        skyMat.SetTexture("_DownTex", _texture);

        RenderSettings.skybox = skyMat;
    }

    public void GoToCurrentWorldItem(string _currentWorld)
    {
        // A null or empty name returns before UnlockAnimation runs, so no unlock plays in that
        // case.
        if (string.IsNullOrEmpty(_currentWorld))
            return;

        //If there is an Unlock Animation, dont move the camera
        if (UnlockAnimation())
            return;

        // ToLower makes the match case-insensitive; any unknown name centres on the plains.
        switch (_currentWorld.ToLower())
        {
            case "plains":
                {
                    child.CenterOn(plainsWorld);
                    break;
                }
            case "desert":
                {
                    child.CenterOn(desertWorld);
                    break;
                }
            case "ice":
                {
                    child.CenterOn(iceWorld);
                    break;
                }
            case "fire":
                {
                    child.CenterOn(fireWorld);
                    break;
                }
            default:
                {
                    child.CenterOn(plainsWorld);
                    break;
                }
        }
    }

    public void SetCurrentWorld(string _currentWorld)
    {
        if (string.IsNullOrEmpty(_currentWorld))
            return;

        // Unknown names fall back to the plains handler, as in GoToCurrentWorldItem.
        switch (_currentWorld.ToLower())
        {
            case "plains":
                {
                    PlainsPressed();
                    break;
                }
            case "desert":
                {
                    DesertPressed();
                    break;
                }
            case "ice":
                {
                    IcePressed();
                    break;
                }
            case "fire":
                {
                    FirePressed();
                    break;
                }
            default:
                {
                    PlainsPressed();
                    break;
                }
        }
    }

    public void ShowHighScores()
    {
        // Without a login the login panel is shown; AndroidLogin then asks HighScore to log in,
        // and nothing here hides the panel again.
        if (HighScore.Singleton.IsLoggedIn())
            HighScore.Singleton.ShowLeaderboard();

        else
            ShowAndroidLogin();
    }

    private void ShowAndroidLogin()
    {
        androidHighScoreLogin.SetActive(true);
    }

    private void HideAndroidLogin()
    {
        androidHighScoreLogin.SetActive(false);
    }

    public void AndroidLogin()
    {
        HighScore.Singleton.Login();
    }

    /// <summary>
    /// Sets each source under the group to percentage times its volume recorded in Awake, for
    /// example 0.5 of a recorded 0.8 gives 0.4. A source with no entry in noiseVolumes makes the
    /// dictionary indexer throw, so every source must exist when Awake runs.
    /// </summary>
    private void SetNoiseVolume(GameObject noises, float percentage)
    {
        foreach (var noise in noises.GetComponentsInChildren<AudioSource>())
        {
            //If the sound is audible and not playing, start playing the sound
            if (percentage > 0.01f && !noise.isPlaying && !noise.GetComponent<AmbientNoise>())
                noise.Play();

            noise.volume = percentage * noiseVolumes[noise.GetInstanceID()];
            Debug.Log(noise.name + " -> " + noise.volume);
        }
    }

    /// <summary>
    /// Half-second fade from the world music back to the main music, driven by Time.deltaTime so it
    /// lasts the same real time at any frame rate.
    /// </summary>
    private IEnumerator MusicToWorld()
    {
        float time = 0f;

        while (time < 0.5f)
        {
            // Example: at time 0.1 normalized is 0.2, so with maxVolume 0.35 the world music is at
            // 0.28 and the main music at 0.07.
            float normalized = time / 0.5f;
            levelsMusic.volume = (1f - normalized) * maxVolume;
            mainMusic.volume = normalized * maxVolume;

            // Noises that are already the main ones are left as they are.
            if (activeNoises != mainNoises)
            {
                SetNoiseVolume(mainNoises, normalized);
                SetNoiseVolume(activeNoises, 1 - normalized);
            }

            time += Time.deltaTime;
            yield return null;
        }

        // End values are set after the loop because the last frame usually stops short of
        // normalized 1. Main is set last, so it ends at full volume even when activeNoises was
        // already mainNoises.
        SetNoiseVolume(activeNoises, 0);
        SetNoiseVolume(mainNoises, 1);

        levelsMusic.volume = 0;
        mainMusic.volume = maxVolume;

        activeNoises = mainNoises;
    }

    /// <summary>
    /// Instance ID to the starting volume of each noise source; filled only in Awake.
    /// </summary>
    private Dictionary<int, float> noiseVolumes = new Dictionary<int, float>();

    /// <summary>
    /// Total stars needed to unlock desert, ice and fire, checked in Awake and UnlockAnimation.
    /// </summary>
    int desertUnlockCount = 9;
    int iceUnlockCount = 18;
    int fireUnlockCount = 27;

    /// <summary>
    /// Starts the new clip on levelsMusic from the beginning and fades it up while the main music
    /// and main noises fade down over half a second. A null clip ends at once with volumes and
    /// activeNoises unchanged, though the caller still swaps sky and grid.
    /// </summary>
    private IEnumerator CrossfadeMusic(AudioClip _clip, GameObject newNoises)
    {
        if (_clip == null)
            yield break;

        levelsMusic.clip = _clip;
        levelsMusic.Play();
        // Set before the fade, so a BackPressed that interrupts it still fades this group out.
        activeNoises = newNoises;

        float time = 0f;
        while (time < 0.5f)
        {
            float normalized = time / 0.5f;
            levelsMusic.volume = normalized * maxVolume;
            mainMusic.volume = (1f - normalized) * maxVolume;

            SetNoiseVolume(mainNoises, 1 - normalized);
            SetNoiseVolume(newNoises, normalized);

            time += Time.deltaTime;
            yield return null;
        }

        // Snap to end values, since the loop exits before normalized reaches 1.
        SetNoiseVolume(mainNoises, 0f);
        SetNoiseVolume(newNoises, 1);
        
        levelsMusic.volume = maxVolume;
        mainMusic.volume = 0f;
    }
}
