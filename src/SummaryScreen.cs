/*
 * Fills a read-only summary from task-set pages. Each page with numbered text entries becomes one
 * text box, and any smiley records turn on smiley sprites in turn. The text box index moves on
 * only for pages that have an entry "0", while the smiley index runs across all pages.
 * PreFillTextMesh here only locks the text inputs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SummaryScreen : UserInputScreenBase
{
	[SerializeField] tk2dUITextInputCustom[] textInputs;
	[SerializeField] tk2dUIScrollableArea[] scrollableAreas;
	[SerializeField] tk2dTextMesh[] titleTextMeshes;
	[SerializeField] tk2dSprite[] smileySprites;
	[SerializeField] tk2dSpriteCollectionData[] smileySpriteCollectionData;
	
	public override void Enabled (List<object> data)
	{
		GetInfoFromData (data);
	}
	
	private void GetInfoFromData(List<object> listForTaskSet)
	{
		int index = 0;
		int smileyIndex = 0;
		foreach(Dictionary<string, object> dictionary in listForTaskSet)
		{
			  string taskTitle = (string)dictionary[DictionaryKeys.PAGE_TITLE];
				
				string concatText = string.Empty;

				int currentIndex = 0;
				// A page with no entry "0" is skipped whole, smileys included, and does not use up
				// a text box.
				if(!dictionary.ContainsKey(currentIndex.ToString()))
				{
					continue;
				}
				// Joins consecutive entries until the first gap, each followed by a newline.
				// "0"="a" and "1"="b" give "a\nb\n".
				while(dictionary.ContainsKey(currentIndex.ToString()))
				{
					concatText += ((string)dictionary[currentIndex.ToString()] + System.Environment.NewLine);
					currentIndex ++;
				}

				textInputs[index].Text = concatText;
				// The scroll length is measured again after the text changes, so the box scrolls
				// over the new content.
				scrollableAreas[index].ContentLength = scrollableAreas[index].MeasureContentLength();
				index ++;

				if(dictionary.ContainsKey(DictionaryKeys.SMILEYS))
				{
					List<object> smileyList = (List<object>)dictionary[DictionaryKeys.SMILEYS];
					foreach(Dictionary<string, object> dict in smileyList)
					{
						var spriteIdValue = dict[DictionaryKeys.SPRITE_ID];
						Debug.Log(spriteIdValue == null ? null : spriteIdValue.GetType());
						string spriteId = (string)dict[DictionaryKeys.SPRITE_ID];
						string collectionName = (string)dict[DictionaryKeys.SPRITE_COLLECTION_NAME];

						// Null sprite ids are skipped and do not move smileyIndex, so shown
						// smileys stay packed from slot 0.
						if(spriteId != null)
						{
							// Every ". " sequence is removed from the id before the sprite is
							// looked up.
							spriteId = spriteId.Replace(". ", string.Empty);
							smileySprites[smileyIndex].SetSprite(GetSpriteCollectionFromName(collectionName), spriteId);
							smileySprites[smileyIndex ++].gameObject.SetActive(true);
						}
					}
				}
		}
	}


	public override void PreFillTextMesh (string[] textFields, bool prohibitUserInput)
	{
		for(int i = 0; i < textInputs.Length; i ++)
		{
			textInputs[i].enabled = false;
		}
	}

	/// <summary>
	/// Linear search by asset name. If nothing matches, it logs an error and returns null.
	/// </summary>
	private tk2dSpriteCollectionData GetSpriteCollectionFromName(string spriteCollectionName)
	{
		for (int i = 0; i < smileySpriteCollectionData.Length; i ++) 
		{
			if (smileySpriteCollectionData[i].name == spriteCollectionName) 
			{
				return smileySpriteCollectionData[i];
			}
		}

		Debug.LogError("Sprite Collection Not Found");
		return null;
	}
}
