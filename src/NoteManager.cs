/*
 * Registers saved notes, and, placed on the notes list, shows one NotesToDisplay button for each
 * note saved for the current activity each time the list is shown.
 */
using UnityEngine;
using System.IO;
using System.Linq;

public class NoteManager : Singleton<NoteManager>
{
	[SerializeField] private NotesToDisplay noteButtonPrefab;
	[SerializeField] private Transform noteList;
	[SerializeField] private Vector3 startPointForInstantiationLocalPos;
	[SerializeField] private float distanceBetweenNotes = -100.0f;

	public static NoteManager instance
	{
		get { return Instance; }
	}

	public void SaveNote(string name)
	{
		PlayerPrefKeys.playerNotes.Add(name);
	}

	void OnEnable()
	{
		// A NoteManager made only to register notes has no list to fill
		if (noteList == null)
		{
			return;
		}

		foreach (Transform child in noteList)
		{
			Destroy(child.gameObject);
		}

		string activityName = GameManager.instance.GetActivityName();
		DirectoryInfo activityNotes = new DirectoryInfo(Application.persistentDataPath + "/" + activityName + "/");
		if (!activityNotes.Exists)
		{
			return;
		}

		Vector3 position = startPointForInstantiationLocalPos;
		foreach (FileInfo note in activityNotes.GetFiles().OrderBy(file => file.LastWriteTimeUtc))
		{
			NotesToDisplay button = (NotesToDisplay)Instantiate(noteButtonPrefab);
			button.name = note.Name;
			button.buttonText = note.Name;
			button.localFileName = activityName + "/" + note.Name;
			button.transform.parent = noteList;
			button.transform.localPosition = position;

			tk2dTextMesh textMesh = button.GetComponentInChildren<tk2dTextMesh>();
			textMesh.text = note.Name;
			textMesh.Commit();

			position.y += distanceBetweenNotes;
		}
	}
}
