/*
 * Text entry screen with smiley dropdowns. Initialize tells every control whether the screen is
 * positive. Saving adds a list of sprite id and collection name records, one for each control that
 * has a collection chosen. PreFillTextMesh sets each control's smiley and disables its UI item, so
 * the choices are read-only whatever prohibitUserInput is.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextEntryWithSmileysScreen : TextEntryScreenWithImages
{
	// reference to all the smiley dropdown controls
	[SerializeField] SmileyValueHolder [] smileyControls;

	public void Initialize (string text, System.Action previousCallback, tk2dSpriteCollectionData spriteCollectionData, string sprite, Vector3 scale, Vector3 spriteOffset, bool isPositiveScreen)
	{
		base.Initialize (text, previousCallback, spriteCollectionData, sprite, scale, spriteOffset);

		for(int i = 0; i < smileyControls.Length; i ++)
		{
			smileyControls[i].Initialize(isPositiveScreen);
		}
	}

	protected override Dictionary<string, object> SaveInfoFromScreen ()
	{
		Dictionary<string, object> parameters = base.SaveInfoFromScreen ();

		Dictionary<string, object> element;

		List<object> smileys = new List<object>();

		for(int i = 0; i < smileyControls.Length; i ++)
		{
			// Controls with no chosen collection are left out. With three controls and one choice
			// the list has one element, and an empty list is still added when none are chosen.
			if(smileyControls[i].spriteCollectionData != null)
			{
				element = new Dictionary<string, object>();

				element.Add(DictionaryKeys.SPRITE_ID, smileyControls[i].smileySpriteId);
				element.Add(DictionaryKeys.SPRITE_COLLECTION_NAME, smileyControls[i].spriteCollectionData.spriteCollectionName);
				smileys.Add(element);
			}
		}
		parameters.Add(DictionaryKeys.SMILEYS, smileys);
		return parameters;
	}

	public void PreFillTextMesh(string[] textFields, string[] smileySpriteIds, tk2dSpriteCollectionData [] spriteCollectionData, bool prohibitUserInput)
	{
		base.PreFillTextMesh (textFields, prohibitUserInput);

		for(int i = 0; i < smileyControls.Length; i ++)
		{
			// The id and collection arrays are indexed per control, so each needs at least
			// smileyControls.Length entries.
			smileyControls[i].OnSmileySelected(smileySpriteIds[i], spriteCollectionData[i]);
			smileyControls[i].GetComponent<tk2dUIItem>().enabled = false;
		}
	}


}
