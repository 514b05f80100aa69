/*
 * When enabled, shows the first monkey overlay once progress reaches TrappingTheThoughts. The
 * second is shown only if progress has also reached TFBHiveTrapped. The second check sits inside
 * the first, so this script shows the second overlay only together with the first.
 */
using UnityEngine;

public class TrappingMonkeyOverlay : MonoBehaviour {

	[SerializeField] GameObject trappingMonkeyOverlay1;
	[SerializeField] GameObject trappingMonkeyOverlay2;

	void OnEnable()
	{
		if(Singleton<GameUnlockController>.Instance.GetGameProgress() >= GameUnlockController.GameProgress.TrappingTheThoughts)
		{
			trappingMonkeyOverlay1.SetActive(true);
			if(Singleton<GameUnlockController>.Instance.GetGameProgress() >= GameUnlockController.GameProgress.TFBHiveTrapped)
			{
				trappingMonkeyOverlay2.SetActive(true);
			}
		}
	}
}
