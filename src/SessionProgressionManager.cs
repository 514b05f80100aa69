/*
 * Stores one int, the session progression, in PlayerPrefs under a fixed key; reading before any
 * save gives 0.
 */
using UnityEngine;

public class SessionProgressionManager : Singleton<SessionProgressionManager>
{
	const string SESSION_PROGRESSION_KEY = "SESSIONPROGRESSION";

	public int GetProgression()
	{
		return PlayerPrefs.GetInt(SESSION_PROGRESSION_KEY);
	}

	public void SetProgression(int progression)
	{
		PlayerPrefs.SetInt(SESSION_PROGRESSION_KEY, progression);
	}
}
