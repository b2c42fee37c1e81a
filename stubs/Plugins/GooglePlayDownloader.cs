// Stand-in for the Google Play expansion-file downloader: the expansion folder is "obb" under
// persistentDataPath; the main and patch files are whatever "main.*.obb" and "patch.*.obb" it holds.
// Fetching is only logged: there is no download server here.
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid() { return Application.platform == RuntimePlatform.Android; }

	public static string GetExpansionFilePath()
	{
		string path = Path.Combine(Application.persistentDataPath, "obb");
		Directory.CreateDirectory(path);
		return path;
	}

	public static string GetMainOBBPath(string expansionFilePath) { return Find(expansionFilePath, "main.*.obb"); }
	public static string GetPatchOBBPath(string expansionFilePath) { return Find(expansionFilePath, "patch.*.obb"); }

	static string Find(string folder, string pattern)
	{
		return folder != null && Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).OrderBy(f => f).FirstOrDefault() : null;
	}

	public static void FetchOBB() { Debug.Log("GooglePlayDownloader: fetching the expansion file (no server here)"); }
}
