/*
 * One planner page with a text field. The page can be prefilled and reports its title and typed
 * text as a dictionary. When disabled, it credits its task achievement if the field has text, then
 * moves back under the stored parent transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthyLifePlannerSubScreen : MonoBehaviour
{

	[SerializeField]
	private tk2dUITextInputCustom textInput;

	[HideInInspector]
	public Transform parent;

	public tk2dTextMesh titleTextMesh;

	[SerializeField]
	private TaskID taskId;


	public void InitializeScreenWithPreviousData(string textForTextMesh)
	{
		textInput.Text = textForTextMesh;
	}

	void OnDisable()
	{
		// Runs on every disable, so the achievement call repeats each time a filled page is
		// hidden.
		if (textInput.Text != string.Empty)
		{
			AchievementManager.Instance.OnAchievementActionComplete(taskId);
		}
		// parent is assigned by other code; a null value makes the page a root object.
		transform.parent = parent;
	}

    public Dictionary<string,object> getDataFromScreen()
    {
        Dictionary<string, object> rDict = new Dictionary<string, object>();
        rDict.Add(DictionaryKeys.HEALTH_LIFE_PLANNER_SUBSCREEN_TITLE, titleTextMesh.text);
        rDict.Add(DictionaryKeys.HEALTH_LIFE_PLANNER_SUBSCREEN_VALUE, textInput.Text);
        return rDict;
    }

    /// <summary>
    /// Any non-empty text counts, including spaces only.
    /// </summary>
    public bool HasPagedBeenFilled()
    {
        if (textInput.Text != string.Empty)
        {
            return true;
        }
        return false;
    }

	private void OkButtonPressed()
	{
		AppManager.RemoveScreen();
	}

	
}
