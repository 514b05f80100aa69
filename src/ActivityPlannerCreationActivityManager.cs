using UnityEngine;
using System.Collections.Generic;
using System;

public class ActivityPlannerCreationActivityManager : ActivityManager 
{
	protected override void SaveProgress()
    {
        //We have to save it during OnActivityCompleted() instead of now, because we only want to save it to the 
        //ActivityPlannerSaveDataManager if the player completes the first chunk of mission steps, and opts
        //to 'Save and Finish Later', rather than complete all steps. If they decide to complete all steps, we
        //don't want them to be given the planner, because they will have completed the activity already.
    }

    protected override void OnActivityCompleted(bool shouldSave)
    {
        base.OnActivityCompleted(shouldSave);

        //At this point, we know we do want to save the plan to file (because they completed the first 
        //chunk of the activity and opted to save it for later, rather than complete all mission steps)
        SaveProgressToSaveDataManager();
    }

    private void SaveProgressToSaveDataManager()
    {
        Dictionary<string, object> screenResponseDictionary = new Dictionary<string, object>();

        //Add all the screen responses. We don't wrap it up in a "Keys" dict like we do for progress saving
        //this is because we are going to traverse it the same way as when we are loading it for review
        //in the ActivityPlannerReviewActivityManager.
        List<object> values = new List<object>();
        for (int i = 0; i < taskSets.Count; i++)
        {
            if (taskSets[i].shouldSave)
            {
                Dictionary<string, object> taskContent = new Dictionary<string, object>();
                taskContent.Add(taskSets[i].taskSetName, taskSets[i].screenResponsesInTaskSet);
                values.Add(taskContent);
            }
        }
        screenResponseDictionary.Add("Activity", values);

        //Append the title. We don't wrap it up in a "Keys" dict like we do for progress saving
        //this is because we are going to traverse it the same way as when we are loading it for review
        //in the ActivityPlannerReviewActivityManager.
        screenResponseDictionary.Add("TITLE", "Plan " + (SelectPlanScreen.selectedDataEntry + 1) + " " + DateTime.Now.ToString("dd/MM/yyyy"));

        //Now, save the activity screen responses to file
        SceneSingleton<ActivityPlannerSaveDataManager>.Instance.SaveData(SelectPlanScreen.selectedDataEntry, screenResponseDictionary); 

    }
}
