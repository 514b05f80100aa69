/*
 * Edits one note saved with Easy Save at activity/button, both names taken from GameManager.
 * OnEnable loads the note into the text input, and OnSaveNote replaces the file only when the text
 * is non-empty. OnDeleteNote removes the file and the button name from PlayerPrefKeys.playerNotes,
 * and both handlers then close the screen through AppManager.
 */
using UnityEngine;
using System.IO;

public class DisplayPreviousNotes : MonoBehaviour {

	public tk2dUITextInputCustom textInput;

	private string buttonPressed;
	private string currentNote;
	private ScreenComponent screenComponent;
	private string activityName;

	// Use this for initialization
	void OnEnable () {
		screenComponent = GetComponent<ScreenComponent>();
		activityName = GameManager.instance.activity;
		buttonPressed = GameManager.instance.GetButtonName();
		currentNote = ES2.Load<string>(activityName + "/" + buttonPressed);
		textInput.Text = currentNote;
	}
	
	void OnSaveNote () {
		currentNote = textInput.Text;
		// An emptied text box leaves the existing note in place instead of deleting it.
		if(currentNote != string.Empty)
		{
			File.Delete(Application.persistentDataPath+"/"+activityName+ "/" +buttonPressed);
			ES2.Save(currentNote, activityName + "/" + buttonPressed);
		}
		AppManager.RemoveScreen(); 

	}

	void OnDeleteNote () {
		File.Delete(Application.persistentDataPath+"/"+activityName+ "/" +buttonPressed);
		for(int i = 0; i < PlayerPrefKeys.playerNotes.Count; i++)
		{
			if(buttonPressed == PlayerPrefKeys.playerNotes[i]){
				PlayerPrefKeys.playerNotes.Remove(PlayerPrefKeys.playerNotes[i]);
			}
		}
		AppManager.RemoveScreen(); 

	}
}
