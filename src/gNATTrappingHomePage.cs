/*
 * Home screen for the gnat activities. Each enable shows the overlay, reads saved progress from
 * PlayerPrefsManager and, only when that progress has changed, updates the first overlay
 * controller. It then disables the trap button while progress sits at the spotting-complete stage.
 * The spot button starts the 5-gnat or 10-gnat spotting activity depending on progress and session
 * progression.
 */
using UnityEngine;

public class gNATTrappingHomePage : MonoBehaviour 
{
	[SerializeField]
	tk2dUIItem spotAGnatButton;
	
	[SerializeField]
	tk2dUIItem trapAGnatButton;

	[SerializeField]
	OverlayController[] overlayControllers;

	[SerializeField]
	GameObject overlayGameObject;

	[SerializeField]
	GameObject gnatTrappingSubMenu;

	[SerializeField]
	GnatSpottingActivityManager gnatSpottingManager5Gnats;
		
	[SerializeField]
	GnatSpottingActivityManager gnatSpottingManager10Gnats;

	[SerializeField]
	GnatTrappingPreviousEntryScreen previousEntryScreen;

	/// <summary>
	/// Starts at INVALID, so the first enable sees a change unless saved progress is also INVALID.
	/// </summary>
	PlayerPrefsManager.gnatTrappingProgress currentProgress = PlayerPrefsManager.gnatTrappingProgress.INVALID;

	void OnEnable()
	{
		overlayGameObject.SetActive(true);
		
		PlayerPrefsManager.gnatTrappingProgress nextProgress = PlayerPrefsManager.GetGnatTrappingCurrentProgress();

		// The overlay is touched only when progress moves. Stages not named in the switch change
		// nothing but are still recorded.
		if( nextProgress != currentProgress )
		{
			if( nextProgress != PlayerPrefsManager.gnatTrappingProgress.INVALID )
			{
				switch ( nextProgress )
				{
				case PlayerPrefsManager.gnatTrappingProgress.SPOT_A_GNAT_COMPLETED_5_GNATS:
				{
					overlayControllers[0].enabled = true;
				}
					break;

				case PlayerPrefsManager.gnatTrappingProgress.TRAP_A_GNAT_COMPLETED_5_GNATS:
				{
					// Overlay 0 is switched off only once session progression exceeds 1; otherwise
					// it keeps its earlier state.
					if( Singleton<SessionProgressionManager>.Instance.GetProgression() > 1 )
					{
						overlayControllers[0].enabled = false;
					}
				}
					break;
				}
			}

			currentProgress = nextProgress;
		}
		
		// The trap button's tk2dUIItem is disabled only at SPOT_A_GNAT_COMPLETED_5_GNATS, and
		// every other stage, INVALID included, re-enables it.
		if( currentProgress == PlayerPrefsManager.gnatTrappingProgress.SPOT_A_GNAT_COMPLETED_5_GNATS )
		{
			trapAGnatButton.enabled = false;
			StartCoroutine(UtilityFunctions.fadeAllElementsOverTimeFromGameObject(trapAGnatButton.gameObject, 0.5f, 2.0f));
		}
		else
		{
			trapAGnatButton.enabled = true;
			StartCoroutine(UtilityFunctions.fadeAllElementsOverTimeFromGameObject(trapAGnatButton.gameObject, 1.0f, 2.0f));
		}
	}

	void OnSpotAGnatbuttonClicked()
	{
		ActivityManager activityMan = null;

		// This compares enum values: any stage at or above TRAP_A_GNAT_COMPLETED_5_GNATS, together
		// with progression above 1, picks the 10-gnat manager, and every other case uses the
		// 5-gnat one.
		if( currentProgress >= PlayerPrefsManager.gnatTrappingProgress.TRAP_A_GNAT_COMPLETED_5_GNATS 
		   && Singleton<SessionProgressionManager>.Instance.GetProgression() > 1 )
		{
			activityMan = gnatSpottingManager10Gnats;
		}
		else
		{
			activityMan = gnatSpottingManager5Gnats;
		}
		
		activityMan.gameObject.SetActive( true );
		activityMan.InitializeActivityManager();
		// The overlay is hidden once the activity starts and shown again by the next OnEnable.
		overlayGameObject.SetActive(false);
	}

	void GnatTrappingButtonPressed()
	{
		gnatTrappingSubMenu.SetActive( true );
	}

	void OnPreviousEntriesButtonPressed()
	{
		previousEntryScreen.gameObject.SetActive( true );
		previousEntryScreen.Initialize();
	}

	void Update () 
	{
	}

	void OnDestroy()
	{
		AppManager.ClearScreenBank();
	}
}
