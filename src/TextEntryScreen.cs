/*
 * Saves each text input's text under its index as a string key ("0", "1", and so on), and can
 * prefill the inputs and lock them.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextEntryScreen : UserInputScreenBase
{
	[SerializeField] tk2dUITextInputCustom[] textInputs;
	
	protected override Dictionary<string, object> SaveInfoFromScreen ()
	{
		Dictionary<string, object> parameters = base.SaveInfoFromScreen ();

		for (int i = 0; i < textInputs.Length; i ++) 
		{
			parameters.Add(i.ToString(), textInputs[i].Text);
		}

		return parameters;
	}

	public override void PreFillTextMesh (string[] textFields, bool prohibitUserInput)
	{
		base.PreFillTextMesh (textFields, prohibitUserInput);
		// Loops over the given fields, so textFields must be no longer than textInputs. Inputs
		// past its length keep their text.
		for(int i = 0; i < textFields.Length; i ++)
		{
			textInputs[i].Text = textFields[i];
			textInputs[i].enabled = prohibitUserInput ? false : true;
		}
	}
}
