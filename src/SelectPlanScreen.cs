/*
 * Shows one button per save slot, labelled with that slot's saved title, and sends a click to the
 * create or review activity for that slot. ActivityPlannerManager.isSaving picks the mode, and the
 * clicked index is kept in the public static selectedDataEntry.
 */
using UnityEngine;

public class SelectPlanScreen : MonoBehaviour 
{
	private const string PLAN_TO_EDIT = "Select Plan To Edit";
	private const string PLAN_TO_VIEW = "Select Plan To View";

	[SerializeField]
	GameObject[] reviewPlanActivities;
	
	[SerializeField]
	GameObject[] createPlanActivities;
	
	[SerializeField]
	tk2dUIItem[] items;

	[SerializeField]
	tk2dTextMesh titleTextMesh;

    /// <summary>
    /// Holds the position of the last clicked button in items and doubles as the save slot number.
    /// </summary>
    public static int selectedDataEntry;

	void OnEnable()
	{
		SetButtonsUp( ActivityPlannerManager.isSaving );

		if( ActivityPlannerManager.isSaving )
		{
			titleTextMesh.text = PLAN_TO_EDIT;
		}
		else
		{
			titleTextMesh.text = PLAN_TO_VIEW;
		}

        titleTextMesh.Commit();

	}

	/// <summary>
	/// Button i shows slot i's title from the save manager, so items must be ordered like the save
	/// slots. In create mode only untitled slots stay clickable, and in review mode only titled
	/// ones do; the rest drop to half alpha with their collider off.
	/// </summary>
	void SetButtonsUp( bool isCreatingPlan )
	{
		for( int i = 0; i < items.Length; i++ )
		{
			tk2dTextMesh textMesh = items[i].GetComponentInChildren<tk2dTextMesh>();
			UtilityFunctions.AlphaText( textMesh, 1.0f );

			tk2dBaseSprite sprite = items[i].GetComponentInChildren<tk2dBaseSprite>();
			UtilityFunctions.AlphaSprite( sprite, 1.0f );
			
			string text = SceneSingleton<ActivityPlannerSaveDataManager>.Instance.GetTitle( i );

			// Each button is first reset to clickable and full alpha, because the mode may differ
			// from the previous enable.
			items[i].GetComponent<Collider>().enabled = true;

			if( string.IsNullOrEmpty( text ) )
			{
				// An untitled slot gets a 1-based label, so slot 0 shows "Plan 1".
				text = "Plan " + ( i + 1 ).ToString();

				if( !isCreatingPlan )
				{
					items[i].GetComponent<Collider>().enabled = false;
					
					UtilityFunctions.AlphaText( textMesh, 0.5f );
					UtilityFunctions.AlphaSprite( sprite, 0.5f );
				}
			}
			else if( isCreatingPlan )
			{
				items[i].GetComponent<Collider>().enabled = false;
				
				UtilityFunctions.AlphaText( textMesh, 0.5f );
				UtilityFunctions.AlphaSprite( sprite, 0.5f );
			}
			textMesh.text = text;
            
			// data committed
			textMesh.Commit();
		}

	}

    
	/// <summary>
	/// The activity arrays are indexed by the button's position, so both must match items in order
	/// and length.
	/// </summary>
	void OnPlanClicked( tk2dUIItem item )
	{
		GetSelectedButton( item );

		if( ActivityPlannerManager.isSaving )
		{
			createPlanActivities[ selectedDataEntry ].SetActive( true );
			StartActivity( createPlanActivities[ selectedDataEntry ].GetComponent<ActivityManager>() );
		}
		else
		{
			reviewPlanActivities[ selectedDataEntry ].SetActive( true );
			StartActivity( reviewPlanActivities[ selectedDataEntry ].GetComponent<ActivityManager>() );
		}
	}

	void StartActivity( ActivityManager activityManager )
	{
		activityManager.InitializeActivityManager();
	}

	/// <summary>
	/// If item is not in items, selectedDataEntry keeps its previous value.
	/// </summary>
	void GetSelectedButton( tk2dUIItem item )
	{
		for( int i = 0; i < items.Length; i++ )
		{
			if( items[i] == item ) 
			{
				selectedDataEntry = i;
				break;
			}
		}
	}
}
