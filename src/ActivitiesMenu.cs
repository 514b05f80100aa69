/*
 * Runs the activities menu. Each enable checks whether to show the one-time new-gnats overlay, and
 * activity buttons additively load the scene named by their SceneToLoad component. Closing an
 * overlay clears the unlock code, re-checks the gnats overlay and points the enter button back at
 * OnSessionUnlockCodeEntered.
 */
using UnityEngine;

public class ActivitiesMenu : MonoBehaviour {
	
	const string KEY_TO_SAVE_OVERLAY = "newGnatsOverlay";
	const int MINIMUM_SESSION_PROGRESSION_REQUIRED_TO_SHOW_GNATS = 2;
	#region Variables
	
	[SerializeField]
	private GameObject newGnatsOverlay;
	[SerializeField]
	private tk2dTextMesh unlockText;
	[SerializeField]
	private tk2dUITextInput codeTextInput;
	public tk2dTextMesh buttonText;
	public tk2dUIItem enterButton;
	
	public GameObject overlayWindow;
	#endregion

	
	#region Methods
	
	void CheckIfNewGnatsOverlayShouldBeDisplayed()
	{
		// The overlay shows at most once: the saved key's presence is the flag, and its encrypted
		// empty value is never read. It also needs session progression of at least 2; e.g. at
		// progression 1 nothing shows and the key stays unset, so a later check can still show it.
		if(!PlayerPrefs.HasKey(KEY_TO_SAVE_OVERLAY) && Singleton<SessionProgressionManager>.Instance.GetProgression() >= MINIMUM_SESSION_PROGRESSION_REQUIRED_TO_SHOW_GNATS )
		{
			newGnatsOverlay.SetActive(true);
			PlayerPrefsManager.SaveKey(KEY_TO_SAVE_OVERLAY, string.Empty);
		}
	}
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	void OnEnable()
	{
		CheckIfNewGnatsOverlayShouldBeDisplayed();
	}
	
	void CloseOverlay(tk2dUIItem overlay)
	{
		overlay.gameObject.SetActive(false);
		codeTextInput.Text = string.Empty; // Clear the text
		CheckIfNewGnatsOverlayShouldBeDisplayed();
		
		// Reset the button
		buttonText.text = "Enter";
		// The enter button calls its handler by method name through SendMessage, so resetting this
		// string restores the unlock handler.
		enterButton.SendMessageOnClickMethodName = "OnSessionUnlockCodeEntered";
	}
	
	
	public void OnActivityButtonClicked(tk2dUIItem activityButton)
	{
			SceneToLoad loadScript = activityButton.GetComponent<SceneToLoad>();
		if(loadScript != null)
		{
			// We load the current scene
			Application.LoadLevelAdditive(loadScript.sceneToLoad);
		}
	}
	#region SessionUnlocking
	
	// Method that is called when the user enters the session unlocking code
	void OnSessionUnlockCodeEntered()
	{
			unlockText.Commit();
	}
	
	
	#endregion
	
	#region PressingButtons
	
	void OnCloseWindow()
	{
		overlayWindow.gameObject.SetActive(false);
		codeTextInput.Text = string.Empty; // Clear the text
		CheckIfNewGnatsOverlayShouldBeDisplayed();
		
		// Reset the button
		buttonText.text = "Enter";
		enterButton.SendMessageOnClickMethodName = "OnSessionUnlockCodeEntered";
		
	}
	#endregion
	
	
	#endregion
}
