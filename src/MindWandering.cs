/*
 * Runs a timed noticing activity: the player sets a duration, taps thought bubbles while it runs,
 * and then sees how many times each was tapped. StartActivity dims the bubbles, wires the stop
 * button and starts a timer; taps count only while isRunning is true. Ending early swaps the title
 * text and rewires the stop button to open the results, while letting the timer run out opens the
 * results directly. Tap counts live in the ButtonContainer list and are cleared only by Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Util;

public class MindWandering : MonoBehaviour 
{
	const float MINIMUM_TIME = 60;
	const float MAXIMUM_TIME_TO_ADD = 120;

	const string START_OF_ACTIVITY_TITLE = "Let your mind wonder!";
	const string START_OF_ACTIVITY_DESCRIPTION = "When you notice something, tap it!";

	const string END_OF_ACTIVITY_TITLE = "Complete!";
	const string END_OF_ACTIVITY_DESCRIPTION = "";

	float timeToPlay;

	[SerializeField] private GameObject[] buttonGameObjects;
	[SerializeField] private GameObject startScreen;
	[SerializeField] private GameObject activityScreen;
	[SerializeField] private GameObject resultScreen;
	[SerializeField] private GameObject EndScreen;
	[SerializeField] private tk2dUIItem StopActivityButton;
	[SerializeField] private tk2dUIItem finishButton;
	[SerializeField] private ChilloutPage chilloutPage;

	[SerializeField] private tk2dTextMesh titleTextMesh;
	[SerializeField] private tk2dTextMesh descriptionTextMesh;

	bool isRunning;
	
	List<tk2dUIItem> selectedUIItems = new List<tk2dUIItem>();
	public List<ButtonContainer> buttonContainer = new List<ButtonContainer>();
	
	void Start () 
	{
		timeToPlay = MINIMUM_TIME;
	}

	void OnTimerScrollbarMovement( tk2dUIScrollbar scrollbar )
	{
		// Duration is 60 plus the rounded scrollbar value times 120, giving 60 to 180 seconds; a
		// value of 0.5 gives 120.
		timeToPlay = MINIMUM_TIME + (Mathf.Round( scrollbar.Value * ( MAXIMUM_TIME_TO_ADD ) ));
	}

	void StartActivity()
	{
		activityScreen.SetActive( true );
		startScreen.SetActive( false );
		
		OnInitallySetItems();

		// The stop button first ends the activity; OnActivityFinished later swaps this handler for
		// ShowResults.
		StopActivityButton.OnClick += OnActivityFinished;

		tk2dTextMesh mesh = titleTextMesh.GetComponent<tk2dTextMesh>();
		Color color = mesh.color;
		color.a = 1;
		mesh.color = color;

		mesh = descriptionTextMesh.GetComponent<tk2dTextMesh>();
		color = mesh.color;
		color.a = 1;
		mesh.color = color;

		isRunning = true;

		// Started by name so OnActivityFinished can cancel it with
		// StopCoroutine("ActivityCoroutine"), which only stops coroutines started by string.
		StartCoroutine( "ActivityCoroutine" );
	}

	void OnInitallySetItems()
	{
		for( int i = 0; i < buttonGameObjects.Length ; i++ )
		{
			// Includes inactive children. Only the first text mesh of each button is dimmed, so
			// each button needs at least one.
			tk2dSprite[] sprites = buttonGameObjects[i].GetComponentsInChildren<tk2dSprite>(true);
			tk2dTextMesh[] meshs = buttonGameObjects[i].GetComponentsInChildren<tk2dTextMesh>(true);
		
			for( int tempI = 0; tempI < sprites.Length; tempI++ )
			{
				UtilityFunctions.AlphaSprite( sprites[ tempI ], 0.7f );
			}

			UtilityFunctions.AlphaText( meshs[ 0 ], 0.7f );
		}
	}

	void OnSelectedItem( tk2dUIItem item )
	{
		if ( isRunning ) {
			// Only the first container whose item matches is counted; taps on unlisted items, or
			// after the activity stops, are ignored.
			foreach( ButtonContainer container in buttonContainer )
			{
				if( item == container.tk2dItem )
				{
					container.timesClicked ++;
					item.GetComponent<ThoughtBubbleFade>().BeginFade();
					break;
				}
			}
		}
	}

	IEnumerator ActivityCoroutine()
	{
		yield return new WaitForSeconds( timeToPlay );

		ShowResults();
	}
	
	void OnActivityFinished()
	{
		isRunning = false;

		tk2dTextMesh mesh = StopActivityButton.GetComponentInChildren<tk2dTextMesh>();
		mesh.text = "Results";
		mesh.Commit();

		// After rewiring, the next press of the same button opens the results instead of ending
		// the activity again.
		StopActivityButton.OnClick -= OnActivityFinished;
		StopActivityButton.OnClick += ShowResults;

		StopCoroutine( "ActivityCoroutine" );

		StartCoroutine( "SwitchText" );
	}
	
	IEnumerator SwitchText()
	{
		IEnumerator titleFader = UtilityFunctions.AlphaTextOverTime( titleTextMesh, 0, 1 );
		IEnumerator descriptionFader = UtilityFunctions.AlphaTextOverTime( descriptionTextMesh, 0, 1 );

		// The two faders are stepped by hand, one step per frame, with the first step taken before
		// the first yield. Only the title fader's Current is checked, so the description fader
		// gets the same number of steps.
		titleFader.MoveNext();
		descriptionFader.MoveNext();

		yield return 0;

		while( titleFader.Current != null )
		{
			titleFader.MoveNext();
			descriptionFader.MoveNext();
			yield return 0;
		}

		// The new title is set only after the fade-out finishes, so the swap is hidden.
		titleTextMesh.text = END_OF_ACTIVITY_TITLE;
		titleTextMesh.Commit();

		descriptionTextMesh.text = string.Empty;
		descriptionTextMesh.Commit();

		IEnumerator titleRevealer = UtilityFunctions.AlphaTextOverTime( titleTextMesh, 1, 1 );
		IEnumerator descriptionRevealer = UtilityFunctions.AlphaTextOverTime( descriptionTextMesh, 1, 1 );

		titleRevealer.MoveNext();
		descriptionRevealer.MoveNext();

		yield return 0;

		while( titleRevealer.Current != null )
		{
			titleRevealer.MoveNext();
			descriptionRevealer.MoveNext();
			yield return 0;
		}
	}

	void ShowResults()
	{
		isRunning = false;

		tk2dTextMesh mesh = StopActivityButton.GetComponentInChildren<tk2dTextMesh>();
		mesh.text = "Stop";
		mesh.Commit();
		
		// Both handlers are removed because this runs from either path; removing a handler that
		// isn't subscribed leaves the event unchanged.
		StopActivityButton.OnClick -= ShowResults;
		StopActivityButton.OnClick -= OnActivityFinished;

		activityScreen.SetActive( false );
		resultScreen.SetActive( true );

		foreach( ButtonContainer container in buttonContainer )
		{
			container.displayOutput.text = container.timesClicked.ToString();
		}
	}

	void CloseEndMessage()
	{
		Application.LoadLevelAdditive("EndNotes");

		ReturnToChillOut();

		EndScreen.SetActive(false);
	}
	
	void Finish()
	{
		// Counts build up over repeated runs until this clears them.
		foreach( ButtonContainer container in buttonContainer )
		{
			container.ResetCounters();
		}

		EndScreen.SetActive(true);
	}

	void ReturnToChillOut()
	{
		AppManager.RemoveScreen();
	}

	private void AlphaSprites( tk2dUIItem item, float alphaValue )
	{
		tk2dSprite[] sprites = item.GetComponentsInChildren<tk2dSprite>();
		for( int i = 0; i < sprites.Length ; i++ )
		{
			UtilityFunctions.AlphaSprite( sprites[ i ], alphaValue );
		}

		tk2dTextMesh mesh = item.GetComponentInChildren<tk2dTextMesh>();
		UtilityFunctions.AlphaText( mesh, alphaValue );
	}
}

/// <summary>
/// Pairs a tappable item with the text mesh that shows its count; serializable so the list can be
/// filled in the inspector.
/// </summary>
[System.Serializable]
public class ButtonContainer
{
	public tk2dUIItem tk2dItem;
	public tk2dTextMesh displayOutput;
	public int timesClicked;

	public void ResetCounters()
	{
		timesClicked = 0;
	}
}
