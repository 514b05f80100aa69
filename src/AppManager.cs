/*
 * Keeps the stack of open screens and the scene's title bar and loading screen. A new screen on top
 * hides the one below and the loading screen; removing it shows that one again with its title. Each scene that uses it
 * holds one AppManager, which starts an empty stack. The global back button shows while there is a screen to go back to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AppManager : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh titleBar;

	[SerializeField]
	private GameObject loadingScreen;

	private static AppManager instance;

	private static List<ScreenComponent> screenBank = new List<ScreenComponent>();

	void Awake()
	{
		instance = this;
		screenBank.Clear();
		ShowBackButtonWhileAScreenIsBelow();
	}

	// HideButton flips the button, so it is called only when the button's state differs
	static void ShowBackButtonWhileAScreenIsBelow()
	{
		BackButton button = BackButton.globalButton;
		if (button != null && button.collider.enabled != screenBank.Count > 1)
		{
			button.HideButton();
		}
	}

	public static void SetNewActiveScreen(ScreenComponent screen)
	{
		// A kept screen shown again registers again; it is on top already
		if (screenBank.Count == 0 || screenBank[screenBank.Count - 1] != screen)
		{
			if (screenBank.Count > 0)
			{
				screenBank[screenBank.Count - 1].gameObject.SetActive(false);
			}
			screenBank.Add(screen);
			ShowBackButtonWhileAScreenIsBelow();
		}
		SetScreenTitle(screen.screenTitle);
		HideLoadingScreen();
	}

	public static void RemoveScreen()
	{
		if (screenBank.Count == 0)
		{
			return;
		}

		ScreenComponent screen = screenBank[screenBank.Count - 1];
		screenBank.RemoveAt(screenBank.Count - 1);
		if (screen.shouldDestroy)
		{
			Destroy(screen.gameObject);
		}
		else
		{
			screen.gameObject.SetActive(false);
		}

		if (screenBank.Count > 0)
		{
			ScreenComponent below = screenBank[screenBank.Count - 1];
			SetScreenTitle(below.screenTitle);
			below.gameObject.SetActive(true);
		}
		ShowBackButtonWhileAScreenIsBelow();
	}

	// Forgets the screens that are gone; the open ones below stay
	public static void ClearScreenBank()
	{
		screenBank.RemoveAll(screen => screen == null);
	}

	public static void SetScreenTitle(string title)
	{
		instance.titleBar.text = title;
		instance.titleBar.Commit();
	}

	public static void ShowLoadingScreen()
	{
		instance.loadingScreen.SetActive(true);
	}

	public static void HideLoadingScreen()
	{
		instance.loadingScreen.SetActive(false);
	}

	// The loaded scene's screen, or the screens' manager once they are ready, hides the loading screen
	public static IEnumerator LoadLevels(string[] levels)
	{
		ShowLoadingScreen();
		for (int i = 0; i < levels.Length; i++)
		{
			// The load happens at the end of this frame
			Application.LoadLevelAdditive(levels[i]);
			yield return null;
		}
	}
}
