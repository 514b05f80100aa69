/*
 * Shows one Task's time and activity in two text meshes and reports its delete toggle state,
 * together with that task, to onDeleteCheckboxToggled. Initialize must run before any toggle so
 * that taskToRepresent is set.
 */
using UnityEngine;

public class PlannedTaskControl : MonoBehaviour 
{
	public Task taskToRepresent;

	[SerializeField]
	tk2dTextMesh timeTextMesh;

	[SerializeField]
	tk2dTextMesh activityTextMesh;

	[SerializeField]
	tk2dUIToggleButton deleteToggleButton;

	public delegate void OnDeleteCheckboxToggled( Task task, bool isOn);
	public OnDeleteCheckboxToggled onDeleteCheckboxToggled;

	public void Initialize( Task task )
	{
		taskToRepresent = task;
		timeTextMesh.text = task.time;
		timeTextMesh.Commit();

		activityTextMesh.text = task.activity;
		activityTextMesh.Commit();
	}

	void DeletePressed( tk2dUIToggleButton toggleButton )
	{
		if( onDeleteCheckboxToggled != null )
		{
			onDeleteCheckboxToggled( taskToRepresent, toggleButton.IsOn );
		}
	}

	public void DisplayDeleteCheckboxes( bool display )
	{
		deleteToggleButton.gameObject.SetActive( display );
		// Each show or hide resets the checkbox to off.
		deleteToggleButton.IsOn = false;
	}
}
