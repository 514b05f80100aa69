// Stand-in for Easy Save 2: ES2.Save / Load keep a value as JSON in the file persistentDataPath/path (that exact name).
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	public static void Save<T>(T value, string path)
	{
		string file = Path.Combine(Application.persistentDataPath, path);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, JsonSerializer.Serialize(value));
	}

	public static T Load<T>(string path)
	{
		return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(Application.persistentDataPath, path)));
	}
}
