/*
 * Opens a Twitter profile, first through the app's URL scheme, and then through the web page if
 * the app did not take over.
 */
using UnityEngine;
using System.Collections;

public class SocialMedia : MonoBehaviour
{
    bool hasLeftApp = false;
    bool sharePet = false;

    public void FollowQuavivo ()
    {
        StartCoroutine(OpenTwitter("dev_account_one"));
    }

    public void FollowTorbetro ()
    {
        StartCoroutine(OpenTwitter("dev_account_two"));
    }

    public void FollowSkyPets ()
    {
        StartCoroutine(OpenTwitter("game_account"));
    }

    /// <summary>
    /// Any pause callback counts, whatever the value of inIsPause.
    /// </summary>
    void OnApplicationPause (bool inIsPause)
    {
        hasLeftApp = true;
    }

    IEnumerator OpenTwitter (string _username)
    {
        if (_username == null) yield break;
        // Only a pause after this follow counts.
        hasLeftApp = false;
        Application.OpenURL("twitter:///user?screen_name=" + _username);
        yield return new WaitForSeconds(1);
        // A pause within the one second wait means the app opened, so the web fallback is skipped.
        if (hasLeftApp == true)
        {
            hasLeftApp = false;
        }
        else
        {
            Application.OpenURL("http://www.twitter.com/" + _username);
        }
    }
}
