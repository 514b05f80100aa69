// The ending shared by the chill-out activities.
using UnityEngine;

public class ChilloutPage : MonoBehaviour
{
	[SerializeField] private string soundToPlayWhenFinished = string.Empty;

	public void OnFinishButtonPressed()
	{
		// The end notes scene loads at the end of this frame, after this screen has already left
		// the stack.
		Application.LoadLevelAdditive("EndNotes");
		AppManager.RemoveScreen();
	}

	public void OnFinishActivity()
	{
		// An empty name plays no sound.
		if (soundToPlayWhenFinished != string.Empty)
		{
			AudioManager.sharedManager.playFX(soundToPlayWhenFinished);
		}
	}
}
