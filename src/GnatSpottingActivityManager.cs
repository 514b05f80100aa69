// A gnat spotting activity (5 or 10 gnats); finishing it raises the gnat trapping progress.
using UnityEngine;

public class GnatSpottingActivityManager : ActivityManager
{
	[SerializeField]
	private PlayerPrefsManager.gnatTrappingProgress progressOnCompletion;

	protected override void OnActivityCompleted(bool shouldSave)
	{
		base.OnActivityCompleted(shouldSave);

		if (PlayerPrefsManager.GetGnatTrappingCurrentProgress() < progressOnCompletion)
		{
			PlayerPrefsManager.UpdateGnatTrappingProgress(progressOnCompletion);
		}
	}
}
