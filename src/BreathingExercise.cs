/*
 * Drives a paced breathing exercise. The player picks an exercise length in minutes, then a breath
 * pace in seconds, and StartBreathing runs Expand, Wait and Contract coroutines in a chain, each
 * starting the next by name. One cycle grows the circle from zero to its starting scale, holds it,
 * then shrinks it over two extra seconds, moving to the next head at each phase. After the
 * computed number of cycles the end screen is shown and the chill-out page is told the activity
 * finished.
 */
using UnityEngine;
using System.Collections;
using Util;

public class BreathingExercise : MonoBehaviour 
{
	const float MINIMUM_TIME = 2;
	const float MAXIMUM_TIME = 8;
	const float TIME_TO_WAIT = 3;

	const float EXCERSISE_MAXIMUM_TIME = 9;
	const float EXCERSISE_MINIMUM_TIME = 1;

	float timeToPlay;

	[SerializeField] private GameObject[] heads;
	[SerializeField] private GameObject lengthOfBreathingMenu;
	[SerializeField] private GameObject lengthOfExerciseMenu;
	[SerializeField] private GameObject exerciseMenu;
	[SerializeField] private GameObject breathingCircle;
	[SerializeField] private tk2dTextMesh timerTextMesh;
	[SerializeField] private tk2dTextMesh lengthTextMesh;
	[SerializeField] private tk2dTextMesh paceTextMesh;
	[SerializeField] private ChilloutPage chilloutPage;
	[SerializeField] private GameObject EndScreen;
	[SerializeField] private GameObject BreathingScreen;

	Vector3 startingScale;

	int headIndex;

	float lengthOfExercise;

	float time;

	int timesToLoop;
	int timesLooped;

	void Start ()
	{
		timeToPlay = MINIMUM_TIME;
		lengthOfExercise = EXCERSISE_MINIMUM_TIME;
		startingScale = breathingCircle.transform.localScale;
	}

	void OnBreathingScrollbarChange( tk2dUIScrollbar scrollbar )
	{
		// Pace is 2 plus the rounded scrollbar value times 8, so it runs from 2 to 10 seconds; a
		// value of 0.5 gives 2 + 4 = 6.
		timeToPlay = MINIMUM_TIME + (Mathf.Round( scrollbar.Value * ( MAXIMUM_TIME ) ));
		paceTextMesh.text = timeToPlay.ToString() + " Seconds";
		paceTextMesh.Commit();
	}

	void OnExcersiseScrollbarChange( tk2dUIScrollbar scrollbar )
	{
		// Length runs from 1 to 9 minutes; a value of 0.25 gives 1 + round(2) = 3. The singular
		// label is used only for exactly 1.
		lengthOfExercise = EXCERSISE_MINIMUM_TIME + (Mathf.Round( scrollbar.Value * ( EXCERSISE_MAXIMUM_TIME - EXCERSISE_MINIMUM_TIME ) ));

		if( lengthOfExercise == 1 )
		{
			lengthTextMesh.text = lengthOfExercise.ToString() + " Minute";
		}
		else
		{
			lengthTextMesh.text = lengthOfExercise.ToString() + " Minutes";	
		}

		lengthTextMesh.Commit();
	}

	void StartBreathing()
	{
		// One cycle lasts timeToPlay (expand) + timeToPlay (hold) + timeToPlay + 2 (contract)
		// seconds, so cycles = ceil(minutes × 60 / (3 × pace + 2)); 1 minute at a 2-second pace
		// gives ceil(60 / 8) = 8.
		timesToLoop = Mathf.CeilToInt(lengthOfExercise*60 / (timeToPlay*3 + 2));
		print(timesToLoop);
		timerTextMesh.gameObject.SetActive( true );
		StartCoroutine( "Expand" );
	}

	IEnumerator Expand()
	{
		lengthOfBreathingMenu.SetActive( false );
		exerciseMenu.SetActive( true );

		// Forcing index 1 makes every Expand begin from the same head: ChangeHead moves on to
		// index 2, or wraps to 0 if heads has only two entries.
		heads[ headIndex ].SetActive( false );
		headIndex = 1;
		ChangeHead( false );

		Vector3 currentScale = new Vector3(0,0,1);
		breathingCircle.transform.localScale = currentScale;

		float timeToScale = timeToPlay;
		float timer = 0;
		float currentScaleFloat = 0;

		while( timer < timeToScale )
		{
			yield return 0;
			// Elapsed time comes from frame time, so the circle reaches full scale after
			// timeToPlay seconds at any frame rate.
			timer += Time.deltaTime;
			currentScaleFloat = (timer / timeToScale)*1;
			currentScale.Set( startingScale.x * currentScaleFloat, startingScale.y * currentScaleFloat, 1 );
			breathingCircle.transform.localScale = currentScale;
			SetTimer( timer );
		}

		StartCoroutine( "Wait" );
	}

	IEnumerator Wait()
	{
		ChangeHead( false );

		float timeToScale = timeToPlay;
		float timer = 0;

		while( timer < timeToScale )
		{
			yield return 0;
			timer += Time.deltaTime;
			SetTimer(timer);
		}

		StartCoroutine( "Contract" );
	}

	void ChangeHead( bool reset )
	{
		heads[ headIndex ].SetActive( false );
		headIndex++;
		// Wraps to the first head past the end of the array, or whenever reset is true; with three
		// heads, index 2 becomes 0.
		if( headIndex >= heads.Length || reset )
		{
			headIndex = 0;
		}
		heads[ headIndex ].SetActive( true );
	}

	void SetTimer( float timer )
	{
		timerTextMesh.text = timer.ToString( "f1" );
	}
	
	IEnumerator Contract()
	{
		ChangeHead( false );

		Vector3 currentScale = breathingCircle.transform.localScale;
		breathingCircle.transform.localScale = currentScale;

		// Contract lasts two seconds longer than the other phases, matching the + 2 in the cycle
		// count.
		float timeToScale = timeToPlay + 2;
		float timer = 0;
		float currentScaleFloat = 0;

		while( timer < timeToScale )
		{
			yield return 0;
			timer += Time.deltaTime;
			currentScaleFloat = (1 - timer / timeToScale);
			currentScale.Set( startingScale.x * currentScaleFloat, startingScale.y * currentScaleFloat, 1 );
			breathingCircle.transform.localScale = currentScale;
			SetTimer( timer );
		}

		timesLooped++;
		if (timesLooped >= timesToLoop) 
		{
			// The counter is cleared before the end screen so a later run counts from zero again.
			timesLooped = 0;
			LoadEndScreen();
			chilloutPage.OnFinishActivity();
		} 
		else 
		{
			StartCoroutine("Expand");
		}
	}
	
	void LoadEndScreen()
	{
		BackButton.globalButton.HideButton();
		StopAllCoroutines();
		BreathingScreen.SetActive(false);
		Application.LoadLevelAdditive("EndNotes");
		exerciseMenu.SetActive( false );
		EndScreen.SetActive(true);
	}

	void EndActivity()
	{
		AppManager.RemoveScreen();
	}

	/// <summary>
	/// The first setup step: once a length is chosen, the pace menu replaces the length menu.
	/// </summary>
	void OnExcersiseLengthSelect()
	{
		ChangeHead( false );
		lengthOfExerciseMenu.SetActive( false );
		lengthOfBreathingMenu.SetActive( true );
	}
}
