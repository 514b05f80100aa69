/*
 * Every frame, shows nextButton when at least one watched object has non-empty text in a
 * tk2dUITextInput or tk2dUITextInputCustom, or a chosen smiley sprite id in a SmileyValueHolder;
 * otherwise hides it.
 */
using UnityEngine;

public class ActivateNextButtonOnTextEntry : MonoBehaviour 
{
	public GameObject nextButton;
	public GameObject[] textFieldsToWatch;

	void Start()
	{
	}
	
	void Update()
	{
		// We check to see if any of the text fields have text entered
		bool textIsEntered = false;
		
		// One filled field is enough, and an empty textFieldsToWatch array keeps the button
		// hidden. A field can carry several of these components, and each one is checked.
		foreach(GameObject textField in textFieldsToWatch)
		{
			// For each text field, we check to see if they are a text box or has smilies
			tk2dUITextInput inputScript = (tk2dUITextInput)textField.GetComponent (typeof(tk2dUITextInput));
			if(inputScript != null)
			{
				if(inputScript.Text != string.Empty)
				{
					textIsEntered = true;
				}
			}

		
			tk2dUITextInputCustom inputScriptCustom = (tk2dUITextInputCustom)textField.GetComponent (typeof(tk2dUITextInputCustom));
			if(inputScriptCustom != null)
			{
				if(inputScriptCustom.Text != string.Empty)
				{
					textIsEntered = true;
				}
			}
			
			SmileyValueHolder valueHolder = (SmileyValueHolder)textField.GetComponent (typeof(SmileyValueHolder));
			if(valueHolder != null)
			{
				if(valueHolder.smileySpriteId != string.Empty)
				{
					textIsEntered = true;
				}
			}

			
			
		}
		
		// Check to see if text is entered
		if(textIsEntered)
		{
			nextButton.SetActive (true);
		}
		else
		{
			nextButton.SetActive (false);
		}
	}
}
