/*
 * Base of a task's screen. Initialize shows the title and keeps the callback for the previous
 * button; the next button sends SaveInfoFromScreen() through OnComplete and OnCompleteWithDictionary.
 * Once loaded, the screen tells the activity manager waiting for it, or else the example manager,
 * that it has arrived.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserInputScreenBase : MonoBehaviour
{
	[HideInInspector]
	public bool initialized;

	public event System.Action OnComplete;
	public event System.Action<Dictionary<string, object>> OnCompleteWithDictionary;

	protected string title;
	private System.Action previousCallback;
	// The screen's one response, refilled on each Next, so the task set stores it once
	private Dictionary<string, object> response = new Dictionary<string, object>();

	protected void Start()
	{
		foreach (ActivityManager activityManager in FindObjectsOfType(typeof(ActivityManager)))
		{
			if (IsAwaitedBy(activityManager))
			{
				activityManager.OnNewScreenLoaded(gameObject);
				return;
			}
		}

		ExampleManager exampleManager = (ExampleManager)FindObjectOfType(typeof(ExampleManager));
		if (exampleManager != null)
		{
			exampleManager.OnNewScreenLoaded();
		}
	}

	// True when the manager's current task set has a task for this screen's scene still without a screen
	private bool IsAwaitedBy(ActivityManager activityManager)
	{
		foreach (ActivityTask task in activityManager.taskSets[activityManager.currentTaskSetIndex].Tasks)
		{
			UserInputActivityTask inputTask = task as UserInputActivityTask;
			if (inputTask != null && inputTask.sceneNameToOpen == name && inputTask.gameObjectUsedForScreen == null)
			{
				return true;
			}
		}
		return false;
	}

	public virtual void Initialize(string title, System.Action previousCallback)
	{
		this.title = title;
		this.previousCallback = previousCallback;
		AppManager.SetScreenTitle(title);
		initialized = true;
	}

	public virtual void OnEnable()
	{
		// Coming back to a screen shows its title again
		if (initialized)
		{
			AppManager.SetScreenTitle(title);
		}
	}

	public virtual void Enabled(List<object> data)
	{
	}

	public virtual void PreFillTextMesh(string[] textFields, bool prohibitUserInput)
	{
	}

	protected virtual Dictionary<string, object> SaveInfoFromScreen()
	{
		response.Clear();
		response.Add(DictionaryKeys.PAGE_TITLE, title);
		response.Add(DictionaryKeys.SCREEN_TYPE, name);
		return response;
	}

	protected void SendData(Dictionary<string, object> data)
	{
		if (OnCompleteWithDictionary != null)
		{
			OnCompleteWithDictionary(data);
		}
		if (OnComplete != null)
		{
			OnComplete();
		}
	}

	protected virtual void OnNextButtonPressed()
	{
		SendData(SaveInfoFromScreen());
	}

	protected void OnPreviousButtonPressed()
	{
		if (previousCallback != null)
		{
			previousCallback();
		}
	}
}
