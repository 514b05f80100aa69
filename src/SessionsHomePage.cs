/*
 * Turns a tapped session button into its array index, creates a SessionSelection carrier holding
 * the matching SessionPageInfo, and additively loads the SessionPage scene that reads it.
 */
using UnityEngine;

public class SessionsHomePage : MonoBehaviour 
{
	[SerializeField] private SessionPageInfo[] sessionPages;
	[SerializeField] private tk2dUIItem[] sessionButtons;
	[SerializeField] private SessionSelection sessionInfoHolder;

	// Use this for initialization
	void Start () 
	{
	}

	void OnSessionButtonSelected( tk2dUIItem selectedSession )
	{
		int sessionToLoad = -1;
		for( int i = 0; i < sessionButtons.Length; i++ )
		{
			if( selectedSession == sessionButtons[ i ] )
			{
				sessionToLoad = i;
			}
		}

		SessionSelection selection = (SessionSelection)Instantiate( sessionInfoHolder );
		selection.sessionPageInfo = sessionPages[ sessionToLoad ];
		// The number is the zero-based index, so the first button's page shows "Session 0".
		selection.sessionPageInfo.sessionNumber = sessionToLoad;


		Application.LoadLevelAdditive( "SessionPage" );
	}
}
