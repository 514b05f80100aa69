/*
 * Steps a body-scan animation through a list of narration clips. Each NewItemFocused call advances
 * the shared clip index, plays that clip and disables the Animator for the clip's length, so the
 * animation waits for the narration. OnEnable also advances the index when the long body scan is
 * active. Finishing resets the index, and OnEndOfAnimation hands over to the end screen.
 */
using UnityEngine;
using System.Collections;
using Util;

public class BodyScan : MonoBehaviour 
{
	[SerializeField] private string[] stringList;
	[SerializeField] private AudioSource audioSource;
	[SerializeField] private AudioClip[] audioList;
	[SerializeField] private Animator bodyScanAnimation;
	[SerializeField] private BodyScanStartScreen bodyScanScreen;
	[SerializeField] private ChilloutPage chillOutPage;
	/// <summary>
	/// Starts at -1 so the first increment plays clip 0.
	/// </summary>
	int activeNumber = -1;

	void OnEnable()
	{
		if(GameManager.instance.activity == "Body ScanLong"){
			activeNumber++;
			audioSource.clip = audioList[activeNumber];
			audioSource.Play();
		}
	}

	void NewItemFocused()
	{
		activeNumber++;

		if( activeNumber < audioList.Length )
		{
			audioSource.clip = audioList[ activeNumber ];
			audioSource.Play();

			StartCoroutine( "PauseAnimation", audioList[ activeNumber ].length );
		}
		
	}
	
	IEnumerator PauseAnimation( float waitTime )
	{
		bodyScanAnimation.enabled = false;
		yield return new WaitForSeconds( waitTime );
		bodyScanAnimation.enabled = true;
	}

	public void OnFinishButtonPressed()
	{
		activeNumber = -1;

		chillOutPage.OnFinishButtonPressed();
	}

	public void OnEndOfAnimation()
	{
		bodyScanScreen.endScreen.SetActive( true );
		gameObject.SetActive( false );
	}
}
