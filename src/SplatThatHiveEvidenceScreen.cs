/*
 * Shows the evidence for and against a thought in two text inputs and swaps between the evidence
 * panel and the response panels as buttons are pressed. Enabled fills the inputs either from the
 * current activity's pages, matched by words in their titles, or from a saved record keyed
 * Positive/Negative, which also locks the inputs. It then passes on to the base. The response
 * buttons set a therapist flag that is saved with both texts. The back button removes the screen
 * and then calls the close-early callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplatThatHiveEvidenceScreen : UserInputScreenBase 
{
	const string POSITIVE = "Positive";
	const string NEGATIVE = "Negative";

	[SerializeField] tk2dUITextInputCustom positiveTextInput;
	[SerializeField] tk2dUITextInputCustom negativeTextInput;
	[SerializeField] GameObject evidenceScreen;
	[SerializeField] GameObject negativeResponseScreen;
	[SerializeField] GameObject stillResponseScreen;
	[SerializeField] GameObject notSureResponseScreen;
	[SerializeField] tk2dUIItem [] buttons;
	private bool therapistButtonPressed;
	[SerializeField] tk2dUIItem backToActivitiesButton;
	
	System.Action<bool, bool> closeEarlyAction = null;

	public void Initialize(string text, System.Action previousCallback, System.Action<bool, bool> closeEarlyAction)
	{
		this.closeEarlyAction = closeEarlyAction;

		base.Initialize (text, previousCallback);

		// Each call to Initialize adds one more subscription of the back handler.
		backToActivitiesButton.OnClick += OnBackToHomePageButtonPressed;
	}

	public void Enabled(List<object> data, bool fromPreviouslySavedData)
	{
		if(!fromPreviouslySavedData)
		{
			LoadDataFromCurrentActivity(data);
		}
		else
		{
			LoadDataFromPreviouslySavedCoreBelief(data);
		}

		base.Enabled(data);
	}

	public void HideButtons()
	{
		for(int i = 0; i < buttons.Length; i ++)
		{
			buttons[i].gameObject.SetActive(false);
		}
	}
	
	public void LoadDataFromPreviouslySavedCoreBelief(List<object> data)
	{
		foreach(Dictionary<string, object> dictionary in data)
		{
			if(dictionary.ContainsKey(POSITIVE))
			{
				positiveTextInput.Text = (string)dictionary[POSITIVE];
			}
			if(dictionary.ContainsKey(NEGATIVE))
			{
				negativeTextInput.Text = (string)dictionary[NEGATIVE];
			}
		}

		// Turning off the input components keeps saved evidence read-only.
		positiveTextInput.enabled = false;
		negativeTextInput.enabled = false;
	}

	public void LoadDataFromCurrentActivity(List<object> data)
	{
		foreach(Dictionary<string, object> dictionary in data)
		{
			string taskTitle = (string) dictionary[DictionaryKeys.PAGE_TITLE];
			// "For" is checked before "Against", so a title holding both words fills the positive
			// input. Only entry "0" of a page is read.
			if(taskTitle.Contains("For") || taskTitle.Contains(POSITIVE))
			{
				positiveTextInput.Text = (string)dictionary["0"];
			}
			else if (taskTitle.Contains("Against") || taskTitle.Contains(NEGATIVE))
			{
				negativeTextInput.Text = (string)dictionary["0"];
			}
		}
	}


	protected override Dictionary<string, object> SaveInfoFromScreen ()
	{
		Dictionary<string, object> parameters = base.SaveInfoFromScreen ();

		parameters.Add(POSITIVE, positiveTextInput.Text);
		parameters.Add(NEGATIVE, negativeTextInput.Text);

		// Readers of this record must use exactly this key string.
		parameters.Add("ThreapistButton", therapistButtonPressed);

		return parameters;
	}

	void OnSplatThatHiveButtonPressed()
	{
		therapistButtonPressed = false;
		OnNextButtonPressed ();
	}

	/// <summary>
	/// Returns to the evidence panel from either the "not sure" or the "still true" panel.
	/// </summary>
	void OnOkButtonPressed()
	{
		notSureResponseScreen.SetActive(false);
		stillResponseScreen.SetActive(false);

		evidenceScreen.SetActive(true);
	}

	void OnBackToHomePageButtonPressed()
	{
		AppManager.RemoveScreen();
		if(closeEarlyAction != null)
		{
			// Both callback arguments are false on this path.
			closeEarlyAction(false, false);
		}
	}

	void NotSureButton()
	{
		therapistButtonPressed = false;

		notSureResponseScreen.SetActive(true);
		evidenceScreen.SetActive(false);
	}
	
	void SpeakToTherapistButton()
	{
		therapistButtonPressed = true;

		negativeResponseScreen.SetActive(true);
		// Moves the panel to the scene root. OnEnable below puts it back under this screen.
		negativeResponseScreen.transform.parent = null;
	}
	
	void StillTrue()
	{
		therapistButtonPressed = true;

		stillResponseScreen.SetActive(true);
		evidenceScreen.SetActive(false);
	}

	public override void OnEnable()
	{	
		negativeResponseScreen.transform.parent = transform;

		base.OnEnable ();
	}
}
