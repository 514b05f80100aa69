/*
 * Replays a saved planner as a task set. It reads the entry chosen by
 * SelectPlanScreen.selectedDataEntry, builds one task per saved response that has non-empty "0"
 * text, and gives each enabled screen the saved response list. On completion it destroys the built
 * tasks and deletes the saved entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityPlannerReviewActivityManager : ActivityManager 
{
    [SerializeField]
    private UserInputActivityTask activityTaskPrefab;
    private List<object> data;

    public override void InitializeActivityManager()
    {

        // Reads activeTaskSet before reassigning it, so activeTaskSet must already be set, as
        // OnEnable does when currentTaskIndex is -1.
        if(!activeTaskSet.isInitialized)
        {
            // Store current progress screens here
            activeTaskSet = taskSets[currentTaskSetIndex];


            Dictionary<string, object> activityData = SceneSingleton<ActivityPlannerSaveDataManager>.Instance.GetData(SelectPlanScreen.selectedDataEntry);

            List<object> topLevelData = DataFromDictionary(activityData);
            
            CreateTasks(topLevelData);

            base.InitializeActivityManager();

        }
        else
        {
            
            return;
        }


    }

    /// <summary>
    /// Example: responses whose "0" texts are "a", "" and "c" give the prefab the first title and
    /// one clone with the third; the empty one is skipped.
    /// </summary>
    private void CreateTasks(List<object> topLevelData)
    {
        // Clears the previously existing tasks
        activeTaskSet.Tasks.Clear();
        
        // Processes the new tasks
        // Add some dummy data so that the first input card isn't overriden
        activeTaskSet.Tasks.Add(activityTaskPrefab);

        int i = 0;

        foreach (Dictionary<string, object> taskSet in topLevelData)
        {

            foreach (List<object> taskSetResponses in taskSet.Values)
            {
                // This contains all input for the day and the title.
                data = taskSetResponses;

                foreach (Dictionary<string, object> response in taskSetResponses)
                { 
                    // Data Values
                    string taskTitle = (string)response[DictionaryKeys.PAGE_TITLE];
                    if (response.ContainsKey("0"))
                    {
                        string text = (string)response["0"];
                        if (!string.IsNullOrEmpty(text))
                        {
                            if(i == 0)
                            {
                                // Dummy data
                                activityTaskPrefab.screenTitle = taskTitle;
                            }
                            else
                            {
                                UserInputActivityTask activityTask = (UserInputActivityTask)Instantiate(activityTaskPrefab);
                                activityTask.transform.parent = activeTaskSet.transform;
                                activityTask.screenTitle = taskTitle;

                                activeTaskSet.Tasks.Add(activityTask);
                            }
                            i += 1;
                        }
                    }
                }
            }
        }
    }

    protected override void OnActivityCompleted(bool shouldSave)
    {
        foreach(UserInputActivityTask task in activeTaskSet.Tasks)
        {
            // Destroy is deferred, so removing objects while iterating the task list is allowed
            // here.
            if(task.gameObject.name != "PrefabTask")
            {
                Destroy(task.gameObject);
            }
        }

        base.OnActivityCompleted(shouldSave);

        //Once we've reviewed a completed Activity Planner, we need to delete its data
        SceneSingleton<ActivityPlannerSaveDataManager>.Instance.RemoveData(SelectPlanScreen.selectedDataEntry); 
    }
    public override void OnNewScreenEnabled()
    {
        base.OnNewScreenEnabled();

        // Runs after the base setup, so this list follows any saved progress the base passed to
        // the screen.
        currentScreen.Enabled(data);
    }

    private List<object> DataFromDictionary(Dictionary<string, object> dictionary)
    {
        // Needs to be shown on screen
        return (List<object>)dictionary["Activity"];
    }
}
