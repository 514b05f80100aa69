// Keeps the chill-out activity chosen and the note button pressed, across the scenes that read them.
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
	public string activity;

	private string buttonName;

	public static GameManager instance
	{
		get { return Instance; }
	}

	public override void Init()
	{
		DontDestroyOnLoad(gameObject);
	}

	public string GetActivityName()
	{
		return activity;
	}

	public void SetButtonName(string name)
	{
		buttonName = name;
	}

	public string GetButtonName()
	{
		return buttonName;
	}
}
