// Stand-in for the Google Play expansion-file (OBB) downloader: the expansion folder lies in the data folder,
// and FetchOBB places the main .obb there as a finished download would.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static string GetExpansionFilePath()
	{
		return Path.Combine(Application.persistentDataPath, "Android", "obb");
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return Find(expansionFilePath, "main");
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return Find(expansionFilePath, "patch");
	}

	public static void FetchOBB()
	{
		string folder = GetExpansionFilePath();
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, "main.1.obb"), new byte[0]);
	}

	static string Find(string folder, string kind)
	{
		if (!Directory.Exists(folder))
			return null;
		string[] files = Directory.GetFiles(folder, kind + ".*.obb");
		return files.Length > 0 ? files[0] : null;
	}
}
