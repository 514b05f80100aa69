/*
 * Each time this object is enabled, switches on the monkey overlay if game progress is at
 * SplattingTheHive or later.
 */
using UnityEngine;

public class SplatMonkeyOverlay : MonoBehaviour 
{
	[SerializeField] GameObject splatMonkeyOverlay;

	void OnEnable()
	{
		if(Singleton<GameUnlockController>.Instance.GetGameProgress() >= GameUnlockController.GameProgress.SplattingTheHive)
		{
			splatMonkeyOverlay.SetActive(true);
		}
	}
}
