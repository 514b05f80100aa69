/*
 * Lists every negative thought from ThoughtManager as a toggle row. It tracks the rows that are
 * switched on, shows the next button only while at least one is on, and saves their texts under
 * THOUGHTS_CHOSEN in the order they were switched on.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThoughtScrollerScreen : UserInputScreenBase 
{
	const float DISTANCE_BETWEEN_THOUGHTS = -450.0f;

	[SerializeField] GameObject thoughtPrefab;
	[SerializeField] Vector3 startPointForInstantiationLocalPos;
	[SerializeField] Transform scrollableAreaContent;
	[SerializeField] tk2dUIScrollableArea scrollableArea;
	private List<tk2dUIToggleButton> onToggleButtons;
	[SerializeField] GameObject nextButton;

	public override void Initialize(string text, System.Action previousCallback)
	{
		base.Initialize(text, previousCallback);
		
		nextButton.SetActive(false);
		LoadThoughts();
	}
	
	private void LoadThoughts()
	{
		onToggleButtons = new List<tk2dUIToggleButton>();
		List<string> thoughts = Singleton<ThoughtManager>.Instance.NegativeThoughts;
		for(int i = 0; i < thoughts.Count; i ++)
		{
			GameObject newThought = (GameObject) Instantiate(thoughtPrefab);
			newThought.transform.parent = scrollableAreaContent;
			newThought.transform.localPosition = startPointForInstantiationLocalPos;

			tk2dTextMesh tm = newThought.GetComponentInChildren<tk2dTextMesh>();
			tm.text = thoughts[i];
			tm.Commit();

			// The serialized start point itself moves down one row spacing for each thought.
			startPointForInstantiationLocalPos.y += DISTANCE_BETWEEN_THOUGHTS;

			tk2dUIToggleButton tktb = newThought.GetComponentInChildren<tk2dUIToggleButton>();
			tktb.OnToggle += OnToggleButtonClicked;
		}

		// Three thoughts from y 0 leave the point at -1350, giving a content length of 1350 - 225
		// = 1125.
		scrollableArea.ContentLength = -startPointForInstantiationLocalPos.y + -225.0f;
	}
	
	private void OnToggleButtonClicked(tk2dUIToggleButton button)
	{
		// Each switch-on adds the button and each switch-off removes it, so the list holds the
		// rows that are on. When it empties, Next is hidden.
		if(button.IsOn)
		{
			onToggleButtons.Add(button);
			nextButton.SetActive(true);
		}
		else
		{
			onToggleButtons.Remove(button);
			if(onToggleButtons.Count == 0)
			{
				nextButton.SetActive(false);
			}
		}
	}

	protected override Dictionary<string, object> SaveInfoFromScreen ()
	{
		Dictionary<string, object> dictionary = base.SaveInfoFromScreen ();
		List<string> selectedThoughts = new List<string>();
		for(int i = 0; i < onToggleButtons.Count; i ++)
		{
			// IsOn is checked again at save time, so only rows still switched on are saved.
			if(onToggleButtons[i].IsOn)
			{
				tk2dTextMesh tm = onToggleButtons[i].GetComponentInChildren<tk2dTextMesh>();
				selectedThoughts.Add(tm.text);
			}
		}
		dictionary.Add(DictionaryKeys.THOUGHTS_CHOSEN, selectedThoughts);
		return dictionary;
	}
}
