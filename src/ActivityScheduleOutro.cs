/*
 * On finish, plays the configured sound if one is set, removes layersToGoBack screens through
 * AppManager, then activates the outro object.
 */
using UnityEngine;

public class ActivityScheduleOutro : MonoBehaviour 
{
	[SerializeField]
	GameObject outroObject;

	[SerializeField]
	string soundToPlayWhenFinished = string.Empty;

	[SerializeField]
	int layersToGoBack = 1;

	public void OnFinishButtonPressed()
	{
		if( soundToPlayWhenFinished != string.Empty )
		{
			AudioManager.sharedManager.playFX( soundToPlayWhenFinished );
		}

		for( int i = 0; i < layersToGoBack; i++ )
		{
			AppManager.RemoveScreen();
		}

		outroObject.SetActive( true );
	}
}
