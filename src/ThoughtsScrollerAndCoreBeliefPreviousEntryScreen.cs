/*
 * Shows the thought list as the base screen does, then puts a saved core belief name into a text
 * mesh. If several records hold a name, the last one is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThoughtsScrollerAndCoreBeliefPreviousEntryScreen : ThoughtScrollerAndCoreBeliefSelectionScreen {

	[SerializeField] tk2dTextMesh textMesh;

	public override void Enabled (List<object> data)
	{
		base.Enabled (data);
		
		foreach(Dictionary<string, object> dictionary in data)
		{
			if(dictionary.ContainsKey(DictionaryKeys.CORE_BELIEF_CHOSEN_NAME))
			{
				textMesh.text = (string) dictionary[DictionaryKeys.CORE_BELIEF_CHOSEN_NAME];
				textMesh.Commit();
			}
		}
	}
}
