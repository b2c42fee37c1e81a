/*
 * On Android, checks every frame for the main expansion (OBB) file, fetches it if it is absent,
 * and moves to the main menu once it is loaded. When the file is missing, it calls FetchOBB and
 * starts loadLevel. That coroutine polls every half second until the main path exists, then loads
 * it through WWW and changes scene. The downloadStarted flag makes sure only one coroutine does
 * the load, even though both branches in Update can start one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DownloadObbExample : MonoBehaviour
{
	private string expPath;
	private bool alreadyLogged = false;

	private bool downloadStarted = false;

	private bool isLoading;
	
	private string nextScene = "MainMenu";

	public UILabel label;

	void Update()
	{
		// Off Android the component does nothing at all.
		if (!GooglePlayDownloader.RunningOnAndroid())
			return;

		expPath = GooglePlayDownloader.GetExpansionFilePath();

		if (expPath == null)
		{
			label.gameObject.SetActive(true);
			label.text = "External storage is not available!";
		}
		else
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

			// alreadyLogged makes this branch start the coroutine at most once, even though Update
			// keeps running.
			if (!alreadyLogged)
			{
				if (mainPath != null)
				{
					Debug.Log("LOAD LEVEL");
					alreadyLogged = true;
					StartCoroutine(loadLevel());
				}
			}

			// isLoading keeps FetchOBB and the polling coroutine to a single start.
			if (mainPath == null && !isLoading)
			{
				Debug.Log("FETCH OBB");
				GooglePlayDownloader.FetchOBB();
				StartCoroutine(loadLevel());
				isLoading = true;
			}
		}
	}

	protected IEnumerator loadLevel()
	{
		string mainPath;
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			Debug.Log("IN LOAD LEVEL WHILE LOOP");
			if (mainPath != null)
			{
				break;
			}
		}
	
		// A second running coroutine reaches this point too, but skips the load because the flag
		// is already set.
		if (!downloadStarted)
		{
			downloadStarted = true;
			label.gameObject.SetActive(true);

			string url = "file://" + mainPath;
			// Version 0 is passed as the cache version for this file URL.
			WWW www = WWW.LoadFromCacheOrDownload(url, 0);

			Debug.Log("LOADING FROM CACHE");

			yield return www;
			if (www.error != null)
			{
				Debug.LogError("www error " + www.error);
			}
			else
			{
				Debug.Log("LOADING TO MAIN MENU");
				Application.LoadLevel(nextScene);
			}
		}
	}

}
