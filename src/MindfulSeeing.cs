/*
 * Swaps the main screen for the end screen when finish is pressed. Closing the end message then
 * additively loads the EndNotes scene and removes the current screen.
 */
using UnityEngine;

public class MindfulSeeing : MonoBehaviour
{
	[SerializeField] GameObject finishButton;
	
    [SerializeField] GameObject mainScreen;
	
    [SerializeField] GameObject endScreen;

	private void DisplayFinishButton()
	{
		finishButton.SetActive(true);
	}
	
	
	private void OnFinishPress()
	{
		mainScreen.SetActive(false);
		finishButton.SetActive(false);
		
		endScreen.SetActive(true);
	}
	
	private void OnEndMessageClose()
	{
		Application.LoadLevelAdditive("EndNotes");
		
		AppManager.RemoveScreen();
	}
}
