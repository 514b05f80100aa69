// Keeps the negative thoughts of finished activities, saved encrypted as one JSON list.
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class ThoughtManager : Singleton<ThoughtManager>
{
	const string NEGATIVE_THOUGHTS_KEY = "NEGATIVETHOUGHTS";

	/// <summary>
	/// Each read decodes the saved list into a new list, so changing the returned list saves
	/// nothing unless it is written back as AddThought does.
	/// </summary>
	public List<string> NegativeThoughts
	{
		get
		{
			List<string> thoughts = new List<string>();
			if (PlayerPrefs.HasKey(NEGATIVE_THOUGHTS_KEY))
			{
				foreach (object thought in (List<object>)Json.Deserialize(PlayerPrefsManager.GetStringDataFromKey(NEGATIVE_THOUGHTS_KEY)))
				{
					thoughts.Add((string)thought);
				}
			}
			return thoughts;
		}
	}

	public void AddThought(string thought)
	{
		if (thought == string.Empty)
		{
			return;
		}
		// Reads the whole list, appends and rewrites it, so thoughts stay in call order and
		// duplicates are kept.
		List<string> thoughts = NegativeThoughts;
		thoughts.Add(thought);
		PlayerPrefsManager.SaveKey(NEGATIVE_THOUGHTS_KEY, Json.Serialize(thoughts));
	}
}
