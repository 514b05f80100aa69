/*
 * Adds a jar overlay to the summary screen, and when saving stores the overlay's gnat name under
 * the GNAT key on top of the base data.
 */
using UnityEngine;
using System.Collections.Generic;

public class SummaryScreenWithJar : SummaryScreen 
{
	[SerializeField] JarOverlay jarOverlay;

	public void EnableJarOverlay(string spriteName, string stickerSpriteID)
	{
		jarOverlay.Initialize(spriteName, stickerSpriteID);
	}

	protected override Dictionary<string, object> SaveInfoFromScreen()
	{
		Dictionary<string, object> parameters = base.SaveInfoFromScreen();
		parameters.Add(DictionaryKeys.GNAT, jarOverlay.GetGnatName());
		return parameters;
	}
}
