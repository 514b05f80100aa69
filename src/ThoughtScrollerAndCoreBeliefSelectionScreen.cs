/*
 * Lists the chosen thoughts as read-only rows and lets the user fill a text input with a core
 * belief picked from a table. The input text is saved under CORE_BELIEF_CHOSEN_NAME. The table
 * screen is moved to the scene root on enable and put back under this screen when Next is pressed.
 * The table is created the first time it is opened and reused after that. Update shows the next
 * button only while the input holds text.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThoughtScrollerAndCoreBeliefSelectionScreen : UserInputScreenBase 
{
	const float DISTANCE_BETWEEN_THOUGHTS = -450.0f;
	
	[SerializeField] GameObject thoughtPrefabWithoutCheckbox;
	[SerializeField] Vector3 startPointForInstantiationLocalPos;
	[SerializeField] Transform scrollableAreaContent;
	[SerializeField] tk2dUIScrollableArea scrollableArea;
	[SerializeField] GameObject nextButton;

	[SerializeField] protected tk2dUITextInputCustom textInput;

	[SerializeField] private GameObject coreBeliefTableScreen;
	[SerializeField] Table coreBeliefsTablePrefab;
	private Table coreBeliefsTable;

	public void Initialize(string text, System.Action previousCallback)
	{
		base.Initialize(text, previousCallback);
		
		// Null-checked here and in Update, so this screen can be set up without a next button.
		if(nextButton != null)
		{
			nextButton.SetActive(false);
		}
	}

	public override void OnEnable ()
	{
		coreBeliefTableScreen.transform.parent = null;
		base.OnEnable ();
	}

	public override void Enabled (List<object> data)
	{
		LoadThoughts(data);
	}
	
	private void LoadThoughts(List<object> data)
	{
		// destroy all children
		foreach(Transform child in scrollableAreaContent)
		{
			// Rows from an earlier load are destroyed before new rows are built.
			Destroy(child.gameObject);
		}
		
		// Works on a copy, so the serialized start point is unchanged and every load starts at the
		// same place.
		Vector3 startPoint = startPointForInstantiationLocalPos;
		
		// iterate through all dictionaries in a list
		foreach(Dictionary<string, object> dict in data)
		{
			// only take the list from the dictionary that has this key
			if(dict.ContainsKey(DictionaryKeys.THOUGHTS_CHOSEN))
			{

				// Every dictionary with this key adds rows, and they carry on downward from the
				// previous ones.
				List<object> listOfSelectedStrings = (List<object>)dict[DictionaryKeys.THOUGHTS_CHOSEN];
				for(int i = 0; i < listOfSelectedStrings.Count; i ++)
				{
					GameObject newThought = (GameObject) Instantiate(thoughtPrefabWithoutCheckbox);
					newThought.transform.parent = scrollableAreaContent;
					newThought.transform.localPosition = startPoint;
					
					tk2dTextMesh tm = (tk2dTextMesh) newThought.GetComponentInChildren(typeof(tk2dTextMesh));
					if(tm == null)
					{
						Debug.Log("Could not get textmesh!");
					}
					tm.text = (string)listOfSelectedStrings[i];
					tm.Commit();
					
					startPoint.y += DISTANCE_BETWEEN_THOUGHTS;
				}
			}
		}
		// Two thoughts from start y 0 end at -900, so the content length is 900.
		scrollableArea.ContentLength = -startPoint.y;
	}

	private void OnTableButtonPressed(tk2dUIItem button, tk2dSpriteCollectionData data, bool isSelected)
	{
		tk2dTextMesh text = button.GetComponentInChildren<tk2dTextMesh>();
		textInput.Text = text.text;

		// Calls AppManager.RemoveScreen after copying the tapped row's text, then shows the next
		// button.
		AppManager.RemoveScreen();
		nextButton.SetActive(true);
	}


	void Update()
	{
		if(nextButton != null)
		{
			// Evaluated every frame, so clearing the input hides Next again.
			if(textInput.Text == string.Empty)
			{
				nextButton.SetActive(false);
			}
			else
			{
				nextButton.SetActive(true);
			}
		}
	}

	protected override void OnNextButtonPressed ()
	{
		base.OnNextButtonPressed ();
		// Puts the table screen back under this screen after the base Next handling.
		coreBeliefTableScreen.transform.parent = transform;
	}

	private void OpenCoreBeliefsTable()
	{
		if(coreBeliefsTable == null)
		{
			// Created and subscribed only once, so the handler is never attached twice.
			coreBeliefsTable = (Table) Instantiate(coreBeliefsTablePrefab);
			coreBeliefsTable.onButtonPressed += OnTableButtonPressed;
		}
		coreBeliefsTable.transform.parent = coreBeliefTableScreen.transform;
		coreBeliefTableScreen.SetActive(true);
	}

	protected override Dictionary<string, object> SaveInfoFromScreen ()
	{
		Dictionary<string, object> dictionary = base.SaveInfoFromScreen();
		dictionary.Add(DictionaryKeys.CORE_BELIEF_CHOSEN_NAME, textInput.Text);
		return dictionary;
	}
}
