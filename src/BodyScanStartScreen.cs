/*
 * Runs the screens around a body scan. StartBodyScan swaps the intro for the start screen, then
 * after timeToWait seconds swaps to the activity screen. endScreen is public because BodyScan
 * turns it on when its animation ends, and CloseEndMessage adds the EndNotes scene and removes the
 * current screen.
 */
using UnityEngine;
using System.Collections;
using Util;

public class BodyScanStartScreen : MonoBehaviour 
{
	[SerializeField] private GameObject activityScreen;
	[SerializeField] private GameObject startScreen;
	[SerializeField] private GameObject introScreen;
	public GameObject endScreen;
	[SerializeField] float timeToWait;

	void OnEnabled()
	{

	}

	void CloseEndMessage()
	{
		Application.LoadLevelAdditive("EndNotes");
		AppManager.RemoveScreen();
	}

	void StartBodyScan()
	{
		introScreen.SetActive( false );
		startScreen.SetActive( true );

		StartCoroutine( OnStartScreenFinished() );
	}

	IEnumerator OnStartScreenFinished()
	{
		yield return new WaitForSeconds( timeToWait );
		startScreen.SetActive( false );
		activityScreen.SetActive( true );
	}
}
