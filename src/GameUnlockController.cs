/*
 * Reads the saved game progress stage; with no saved key the value reads as 0, which is None.
 */
using UnityEngine;

public class GameUnlockController : Singleton<GameUnlockController>
{
	const string GAME_PROGRESS_KEY = "GAMEPROGRESS";

	public enum GameProgress
	{
		None,
		TrappingTheThoughts,
		TFBHiveTrapped,
		SplattingTheHive,
	}

	public GameProgress GetGameProgress()
	{
		return (GameProgress)PlayerPrefs.GetInt(GAME_PROGRESS_KEY);
	}
}
