/*
 * Records an achievement as earned by saving 1 under a key built from the task ID.
 */
using UnityEngine;

public class AchievementManager : Singleton<AchievementManager>
{
	const string ACHIEVEMENT_KEY = "ACHIEVEMENT_";

	public void OnAchievementActionComplete(TaskID taskId)
	{
		PlayerPrefs.SetInt(ACHIEVEMENT_KEY + taskId.ToString(), 1);
	}
}
