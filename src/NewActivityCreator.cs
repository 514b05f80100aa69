/*
 * When the activity text input reports lost focus, builds a Task from the entered text and the
 * drop-down's selected time and passes it to any OnNewActivityCreated subscriber. Start needs a
 * TextEntryFinishedListener on the input object.
 */
using UnityEngine;

public class NewActivityCreator : MonoBehaviour 
{
	public delegate void NewActivityCreated( Task task );
	public NewActivityCreated OnNewActivityCreated;

	public tk2dUIDropDownMenu timeDropDownMenu;
	public tk2dUITextInput activityTextInput;

	void Start()
	{
		TextEntryFinishedListener listener = activityTextInput.GetComponent<TextEntryFinishedListener>();
		listener.onFocusLost += OnActivityCreated;
	}

	void OnActivityCreated()
	{
		Task newTask = new Task();

		// Empty input gives no task and no callback, and the Task built above is discarded.
		if( activityTextInput.Text == string.Empty )
		{
			Debug.Log("No Text entered" );
			return;
		}
		
		newTask.activity = activityTextInput.Text;
		newTask.time = timeDropDownMenu.selectedTextMesh.text;
        
		if( OnNewActivityCreated != null )
		{
			Debug.Log("task being passed to manager");
			OnNewActivityCreated( newTask );
		}
	}
}
