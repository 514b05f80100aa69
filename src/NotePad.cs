/*
 * Saves the typed note text through Easy Save 2 under the current activity, naming it from the
 * current time, and registers that name with NoteManager. OnEnable resets the inputs and reads the
 * activity name, which OnSaveNotes later uses as the save folder.
 */
using UnityEngine;
using System;
using System.IO;

public class NotePad : MonoBehaviour {

    public tk2dTextMesh textInput;
    public tk2dUITextInputCustom textRemove;
    string notes;
    string noteName;
    int noteCount = 0;
    string activityName;

    void OnEnable()
    {
        // Both input fields are cleared so each opening starts with an empty note.
        textRemove.Text = string.Empty;
        textInput.text = string.Empty;
        notes = string.Empty;
        noteCount = 0;

        // Get Activity Name
        activityName = GameManager.instance.GetActivityName();
    }

    void OnDisable()
    {
        textInput.text = string.Empty;
        textInput.Commit();
    }

    void OnSaveNotes()
    {
        DirectoryInfo currentActivity = new DirectoryInfo(Application.persistentDataPath + "/" + activityName + "/");
        if (currentActivity.Exists)
        {
            FileInfo[] info = currentActivity.GetFiles();

            notes = textInput.text;
            // The name has minute precision, so two saves in the same minute produce the same
            // name.
            noteName = (DateTime.Now.ToString("hh-mm tt dd-MM-yyyy"));

            foreach (FileInfo file in info)
            {
                // On a name match, a counter kept in PlayerPrefs is raised and appended to the
                // name, so a stored count of 0 gives the suffix "_1". The count is kept from save
                // to save, so each clash gets a new suffix.
                if (file.Name == noteName)
                {
                    noteCount = PlayerPrefs.GetInt("noteCount");
                    noteCount++;
                    PlayerPrefs.SetInt("noteCount", noteCount);
                    noteName = (DateTime.Now.ToString("hh-mm tt dd-MM-yyyy")) + "_" + noteCount.ToString();
                }
            }
        }
        else
        {
            notes = textInput.text;
            noteName = (DateTime.Now.ToString("hh-mm tt dd-MM-yyyy"));
        }

        // Empty text is not saved, but the screen is removed either way.
        if (notes != string.Empty)
        {
            ES2.Save(notes, activityName + "/" + noteName);
            NoteManager.instance.SaveNote(noteName);
        }   
        AppManager.RemoveScreen();
    }
}
