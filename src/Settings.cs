/*
 * Settings screen handlers. The volume scrollbars write their values to
 * AudioManager.sharedManager, and the unlock buttons set session progression on the
 * SessionProgressionManager singleton, then show a feedback pop-up that CloseOverlay hides.
 */
using UnityEngine;
using Util;

public class Settings : MonoBehaviour
{
	[SerializeField] private tk2dUIScrollbar voiceOverVolume;
	[SerializeField] private tk2dUIScrollbar fxVolume;
	[SerializeField] private tk2dUITextInput codeTextInput;
	[SerializeField] private GameObject unlockFeedbackPopUp;
	[SerializeField] private tk2dTextMesh unlockText;

	/// <summary>
	/// Reads the target session from the tapped item's SessionsUnlockedButton and forwards it to
	/// the int overload.
	/// </summary>
	void OnUnlockSessionButtonPressed( tk2dUIItem item )
	{
		SessionsUnlockedButton unlockButton = item.GetComponent<SessionsUnlockedButton>();
		OnUnlockSessionButtonPressed( unlockButton.sessionToUnlock );
	}

	private void OnVoiceOverScrollbarScrolled()
	{
		AudioManager.sharedManager.voiceOverVolume = voiceOverVolume.Value;
	}

	private void OnFXScrollbarScrolled()
	{
		AudioManager.sharedManager.fxVolume = fxVolume.Value;
	}

	private void OnUnlockSessionButtonPressed( int sessionNumber )
	{
		Singleton<SessionProgressionManager>.Instance.SetProgression( sessionNumber );
		unlockFeedbackPopUp.SetActive( true );
	}

	private void OnEnterButtonPressed()
	{
		int sessionNumber = -1;

		unlockText.Commit();
	}

	private void OnClearDataButtonPressed()
	{
		// Removes every stored key, including the PIN, attempt count and access code that the
		// login screen reads.
		PlayerPrefs.DeleteAll();
	}

	private void CloseOverlay()
	{
		unlockFeedbackPopUp.SetActive( false );
	}
}
