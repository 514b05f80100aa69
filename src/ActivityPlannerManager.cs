/*
 * Make and review buttons set the static isSaving flag before showing the plan selection screen,
 * whose OnEnable reads it.
 */
using UnityEngine;

public class ActivityPlannerManager : MonoBehaviour 
{
	public static bool isSaving = false;

	[SerializeField]
	GameObject startScreen;

	[SerializeField]
	GameObject selectPlanScreen;

	void OnMakeMyPlanButtonPressed()
	{
		isSaving = true;
		selectPlanScreen.SetActive( true );
	}

	void OnReviewMyPlanButtonPressed()
	{
		isSaving = false;
		selectPlanScreen.SetActive( true );
	}
}
