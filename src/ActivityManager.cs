/*
 * Runs an activity made of ordered task sets, where each input task's screen lives in a scene that
 * is loaded separately. InitializeActivityManager requests the scenes for the active set.
 * OnNewScreenLoaded binds each arriving screen to its task, and once every input task has a
 * screen, ProcessTask shows the first task. Screens report back through OnScreenComplete, which
 * stores the answers, saves them as JSON and advances. Past the last task the next set starts, and
 * after the last set CompleteActivity reports achievements, forwards thoughts, records the entry
 * and resets everything. currentTaskSetIndex and currentTaskIndex form the shared cursor that the
 * forward, back and reset paths all move.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityManager : MonoBehaviour
{
    /// <summary>
    /// Identifies this activity for saved progress
    /// </summary>
    public PlayerPrefKeys.ACTIVITY_ENUM activityTitle;

    // Serialize field so that I can see it updating currently
    [SerializeField]
    public List<ActivityTaskSet> taskSets;

    /// <summary>
    /// The set currently being played. It is reassigned by LoadScreensForNewTaskSet, OnEnable,
    /// OnPreviousButtonPressed and NewTaskSetAvailable, and read by the screen and task callbacks,
    /// so it must be set before any of them run.
    /// </summary>
    protected ActivityTaskSet activeTaskSet;

    /// <summary>
    /// Index of the active set in taskSets. NewTaskSetAvailable moves it forward,
    /// OnPreviousButtonPressed moves it back, and ResetActivity sets it to 0.
    /// </summary>
    public int currentTaskSetIndex;

    /// <summary>
    /// The input task most recently reached by ProcessTask; OnScreenInitialize reads its title and
    /// its task-specific data.
    /// </summary>
    protected UserInputActivityTask currentUserInputActivityTask;

    /// <summary>
    /// Set only by LoadScreens and cleared by ResetActivity. While it is false,
    /// InitializeActivityManager loads the active set and OnEnable creates a save for
    /// activityTitle.
    /// </summary>
    protected bool isInitialized;

    protected string activitySaveKey;

    /// <summary>
    /// -1 means no task of the active set has been shown yet. In that state ProcessTask skips
    /// deactivating anything, and OnEnable uses it to decide whether to start the set.
    /// </summary>
    protected int currentTaskIndex = -1;

    [SerializeField]
    private GameObject homeScreen;

    [SerializeField]
    private GameObject endScreen;

    /// <summary>
    /// The screen found by OnNewScreenEnabled. All screen setup, event subscription and data
    /// passing go through it.
    /// </summary>
    protected UserInputScreenBase currentScreen;

    [SerializeField]
    private Transform screenTransform;

    public List<OverlayController> overlayControllers;

    /// <summary>
    /// Achievement actions reported once each when the activity completes, in addition to each
    /// task's own completedId.
    /// </summary>
    [SerializeField]
    protected TaskID[] achievementCompletionTaskIDs;

    /// <summary>
    /// The screen bound to the set's first task, kept so HideLoadingScreen can show it again after
    /// OnNewScreenLoaded has hidden it.
    /// </summary>
    private GameObject firstGameObjectInTaskSet;

    void Start()
    {
    }

    /// <summary>
    ///     Called when game entered.
    ///     Loads all levels by storing each scene name when it is encountered
    ///     Flag variable: isInitialized stops these objects being loaded a second time
    /// </summary>
    public void LoadScreens()
    {
        if(!isInitialized)
        {
            // Requests the scene of every input task in every set in one pass; a scene named by
            // two tasks is requested twice, once per task. Non-input tasks have no scene and are
            // skipped.
            for(int i = 0; i < taskSets.Count; i++)
            {
                for(int j = 0; j < taskSets[i].Tasks.Count; j++)
                {
                    if(taskSets[i].Tasks[j] is UserInputActivityTask)
                    {
                        UserInputActivityTask task = (UserInputActivityTask)(taskSets[i].Tasks[j]);
                        Application.LoadLevelAdditive(task.sceneNameToOpen);
                    }
                }
            }
            isInitialized = true;
        }
    }
	
    /// <summary>
    /// Called whenever a task-pair is started; 
    /// </summary>
    public void LoadScreensForNewTaskSet()
    {
        activeTaskSet = taskSets[currentTaskSetIndex];
        // Cleared here so HideLoadingScreen only shows a screen that was bound while this set was
        // loading.
        firstGameObjectInTaskSet = null;
        List<string> levelsToLoad = new List<string>();
       
        // Only if the taskset hasn't already been opened
        if(!activeTaskSet.isInitialized)
        {
            for (int j = 0; j < activeTaskSet.Tasks.Count; j++)
            {
                if (activeTaskSet.Tasks[j] is UserInputActivityTask)
                {
                    UserInputActivityTask task = (UserInputActivityTask)(activeTaskSet.Tasks[j]);
                    levelsToLoad.Add(task.sceneNameToOpen);
                }
            }

            // A set with no input tasks has nothing to wait for, so its first task is shown at
            // once. Otherwise ProcessTask is left to OnNewScreenLoaded, which calls it when the
            // last screen arrives.
            if (levelsToLoad.Count > 0)
            {
                // This loads all succesive levels, meaning we can cycle between them quickly
                StartCoroutine(AppManager.LoadLevels(levelsToLoad.ToArray()));
            }
            else
            {
                ProcessTask();
            }
                
            // Marked as soon as the load is requested, before any scene arrives, so a repeated
            // call for this set does not request its scenes again.
            activeTaskSet.isInitialized = true;
        }

    }

    /// <summary>
    /// Called upon a new screen being loaded in 
    /// </summary>
    /// <param name="screen">New Screen</param>
    public void OnNewScreenLoaded(GameObject screen)
    {
        
        // Declared outside the loop so that after the search it holds the index of the task the
        // screen was bound to, or the task count when nothing matched; the i == 0 check below
        // depends on this.
        int i = 0;

        // Find and collect data about all new tasks
        for (i = 0; i < activeTaskSet.Tasks.Count; i++)
        {
            if (activeTaskSet.Tasks[i] is UserInputActivityTask)
            {
                UserInputActivityTask task = (UserInputActivityTask)(activeTaskSet.Tasks[i]);
                // The task matches the new screen if the names match and it has no screen yet
                if (screen.name == task.sceneNameToOpen && task.gameObjectUsedForScreen == null)
                {
                    // Because of the no-screen-yet check, two tasks naming the same scene take the
                    // loaded copies in task order.
                    task.gameObjectUsedForScreen = screen;
                    break;
                }
            }
        }

        // If all screens have been initialized then process the task given to us originally
        if (HaveAllScreensBeenInitializedForTaskSet())
        {
            ProcessTask();
            // Invoke calls HideLoadingScreen by name 0.2 seconds later, which is after
            // firstGameObjectInTaskSet has been set below.
            Invoke("HideLoadingScreen", 0.2f);
        }
        
        // Deactivate the new screen set in the taskset
        screen.SetActive(false);

        // When the first task's screen is the last to arrive, ProcessTask shows it and the
        // SetActive(false) above hides it again. It is therefore remembered here so that
        // HideLoadingScreen can re-activate it.
        if (i == 0)
        {
            firstGameObjectInTaskSet = screen;
        }
    }

    /// <summary>
    /// Hides the Loading Screen. Called 0.2 seconds after all screens are loaded.
    /// </summary>
    void HideLoadingScreen()  
    {
        AppManager.HideLoadingScreen();
        // Null when the set's first task is not an input task, or when its screen has not come
        // through OnNewScreenLoaded.
        if (firstGameObjectInTaskSet != null)
        {
            firstGameObjectInTaskSet.SetActive(true);
        }
    }

    /// <summary>
    /// Returns true if every input task in the active task set has a 'gameObjectUsedForScreen'.
    /// </summary>
    /// <returns></returns>
    bool HaveAllScreensBeenInitializedForTaskSet()
    {

        // Non-input tasks are ignored, so a set with no input tasks, or no tasks at all, counts as
        // fully loaded.
        for (int i = 0; i < activeTaskSet.Tasks.Count; i++)
        {
            if(activeTaskSet.Tasks[i] is UserInputActivityTask)
            {

                UserInputActivityTask task = (UserInputActivityTask)(activeTaskSet.Tasks[i]);
                if(task.gameObjectUsedForScreen == null)
                {
                    return false;
                }
            }
        }

        return true;
    }
   
    /// <summary>
    /// Runs on every enable. With currentTaskIndex at -1 it starts the active set if its screens
    /// are already bound; otherwise it only restores the background of the task in progress.
    /// </summary>
    protected virtual void OnEnable()
    {
        // This inits on the first task-pair if it's not been done already. Otherwise it carries on from where it left off.
        if(currentTaskIndex == -1)
        {
            activeTaskSet = taskSets[currentTaskSetIndex];

            // This is false while scenes are still loading; in that case OnNewScreenLoaded calls
            // ProcessTask when the last screen arrives.
            if (HaveAllScreensBeenInitializedForTaskSet())
            {
                ProcessTask();

                Invoke("HideLoadingScreen", 0.2f);
            }
        }
        else
        {
            SceneSingleton<Background>.Instance.SetBackground(activeTaskSet.Tasks[currentTaskIndex].activityScreenType);
        }

        // Hides the help overlays if this activity has been done before
        if(PlayerPrefsManager.HasPreviousEntry(activityTitle))
        {
            HideHelpFiles();
        }

        if(!isInitialized)
        {
            PlayerPrefsManager.CreateSave(activityTitle);
        }
    }

    /// <summary>
    /// Stops every overlay controller from showing by default, except the two whose object names
    /// are checked below.
    /// </summary>
    private void HideHelpFiles()
    {
        for (int i = 0; i < overlayControllers.Count; i++)
        {
            // This is dirty I know
            if(overlayControllers[i].gameObject.name == "PAT Additional Task" || overlayControllers[i].gameObject.name == "Spot Pat")
            {
                continue;
            }
            overlayControllers[i].shouldShowByDefault = false;
        }
    }

    protected virtual void OnDisable()
    {
        // The shared background is reset to NORMAL only when the Background singleton exists.
        if(SceneSingleton<Background>.Instance != null)
        {
            SceneSingleton<Background>.Instance.SetBackground(ActivityScreenTypes.NORMAL);
        }
    }

    /// <summary>
    /// Only removes the screen; unlike QuitActivity, it neither resets state nor touches the end
    /// screen.
    /// </summary>
    protected virtual void endActivity()
    {
        AppManager.RemoveScreen();
    }

    /// <summary>
    /// Starts the activity by requesting the active set's scenes. The first task is then shown from
    /// OnNewScreenLoaded, or directly when the set has no input tasks.
    /// </summary>
    public virtual void InitializeActivityManager()
    {
        if(!isInitialized)
        {
            LoadScreensForNewTaskSet();
        }
    }

    /// <summary>
    /// Moves on to the next task in the set
    /// </summary>
    bool ProcessTask()
    {
        // To get all tasks in sequence.
        // Ignore the first go as there's nothing to deactivate yet
        if(currentTaskIndex != -1)
        {

            // Deactivate task GO and gameplay screen
            if (activeTaskSet.Tasks[currentTaskIndex].gameObjectUsedForScreen != null)
            {
                // Only a task with a bound screen is hidden and has its completedId reported; a
                // task without a screen stays active. Going back and then forward again reports
                // the completedId again.
                activeTaskSet.Tasks[currentTaskIndex].gameObjectUsedForScreen.SetActive(false);
                activeTaskSet.Tasks[currentTaskIndex].gameObject.SetActive(false);

                if (activeTaskSet.Tasks[currentTaskIndex].completedId != TaskID.INVALID)
                {
                    AchievementManager.Instance.OnAchievementActionComplete(activeTaskSet.Tasks[currentTaskIndex].completedId);
                }
            }
        }
        // Example with three tasks: successive calls move the index from -1 to 0, 0 to 1 and 1 to
        // 2, each returning true. The next call moves it from 2 to 3 and returns false, leaving
        // the index at the count until NewTaskSetAvailable sets it to -1.
        currentTaskIndex++;
        if (currentTaskIndex < activeTaskSet.Tasks.Count)
        {
            // Activate Task Item
            activeTaskSet.Tasks[currentTaskIndex].gameObject.SetActive(true);

            if(activeTaskSet.Tasks[currentTaskIndex] is UserInputActivityTask)
            {
                currentUserInputActivityTask = (UserInputActivityTask)(activeTaskSet.Tasks[currentTaskIndex]);

                if (currentUserInputActivityTask.gameObjectUsedForScreen != null)
                {
                    currentUserInputActivityTask.gameObjectUsedForScreen.SetActive(true);
                 
                    OnNewScreenEnabled();
                }
            }
        }
        else
        {
            // All Tasks are complete
            return false;
        }
        return true;
    }

    public virtual void OnNewScreenEnabled()
    {
        // FindObjectOfType only returns active objects. This relies on ProcessTask and
        // OnPreviousButtonPressed deactivating the previous screen before activating the next;
        // with two screens active, either one could be returned.
        currentScreen = FindObjectOfType<UserInputScreenBase>();
        
        // Setting parents
        currentScreen.transform.parent = screenTransform;
        // OnScreenInitialize subscribes the completion handlers, so it runs only while the screen
        // reports that it is not initialized.
        if(!currentScreen.initialized)
        {
            OnScreenInitialize();
        }

        // Screens showing earlier answers get the active task set's saved answers
        string savedActivityDataJSON = PlayerPrefsManager.GetCurrentData();
        // Saved answers are passed only for sets marked shouldSave, and only when
        // PlayerPrefsManager returned non-empty data. The evidence screen takes an extra false
        // argument.
        if (activeTaskSet.shouldSave && savedActivityDataJSON != string.Empty)
        {
            if (currentScreen.GetType() == typeof(SplatThatHiveEvidenceScreen))
            {
                ((SplatThatHiveEvidenceScreen)currentScreen).Enabled(GetDataFromActiveTaskSet(savedActivityDataJSON), false);
            }
            else
            {
                currentScreen.Enabled(GetDataFromActiveTaskSet(savedActivityDataJSON));
            }
        }

        // Set background colour according to screen id.
        SceneSingleton<Background>.Instance.SetBackground(activeTaskSet.Tasks[currentTaskIndex].activityScreenType);
        
    }
   
    /// <summary>
    /// Picks the Initialize call by the screen's concrete type and subscribes a completion handler.
    /// Screens that produce answers use OnCompleteWithDictionary, which reaches the overload that
    /// stores and saves them; OnComplete only advances. The casts of currentUserInputActivityTask
    /// assume the task class that matches each screen, for example a GnatTrappingGnatInfoScreen
    /// needs a StungByGnatResponseTask.
    /// </summary>
    public virtual void OnScreenInitialize()
    {
        // GetType equality matches only these exact classes. The is check for
        // TextEntryScreenWithImages below also admits subclasses, which TextEntryWithSmileysScreen
        // must be to reach its branch.
        if (currentScreen.GetType() == typeof(SummaryScreen) || currentScreen.GetType() == typeof(SummaryScreenWithJar))
        {
            ((SummaryScreen)currentScreen).Initialize(currentUserInputActivityTask.screenTitle, OnPreviousButtonPressed);

            #region conditionalSave
            if (activeTaskSet.Tasks[currentTaskIndex] is SummaryTask)
            {
                SummaryTask task = (SummaryTask)(activeTaskSet.Tasks[currentTaskIndex]);
                // A summary task with shouldSave sends its data so it gets stored; otherwise the
                // summary only advances.
                if (task.shouldSave)
                {
                    currentScreen.OnCompleteWithDictionary += OnScreenComplete;
                }
                else
                {
                    currentScreen.OnComplete += OnScreenComplete;
                }
            }
            else
            {
                currentScreen.OnComplete += OnScreenComplete;
            }
            #endregion
        }
        else if (currentScreen is TextEntryScreenWithImages)
        {
            TextInputActivityTask task = (TextInputActivityTask)currentUserInputActivityTask;
            if (currentScreen.GetType() == typeof(TextEntryWithSmileysScreen))
            {
                ((TextEntryWithSmileysScreen)currentScreen).Initialize(currentUserInputActivityTask.screenTitle, OnPreviousButtonPressed, task.spriteCollectionData, task.spriteId, task.spriteScale, task.spriteOffset, ((UserInputActivityTask)activeTaskSet.Tasks[currentTaskIndex]).isPositive);
            }
            else
            {
                ((TextEntryScreenWithImages)currentScreen).Initialize(currentUserInputActivityTask.screenTitle, OnPreviousButtonPressed, task.spriteCollectionData, task.spriteId, task.spriteScale, task.spriteOffset);
            }
            currentScreen.OnCompleteWithDictionary += OnScreenComplete;
        }
        else if (currentScreen.GetType() == typeof(GnatTrappingGnatInfoScreen))
        {
            StungByGnatResponseTask task = (StungByGnatResponseTask)currentUserInputActivityTask;
            ((GnatTrappingGnatInfoScreen)currentScreen).Initialize(task.gNatName, task.gNatDescriptionParagraphOne,
                                                                   task.gNatDescriptionParagraphTwo, task.screenTitle,
                                                                   OnPreviousButtonPressed,
                                                                   task.gNatName, task.gnatPrefab, task.gNatAudio);
            currentScreen.OnCompleteWithDictionary += OnScreenComplete;

        }
        else if (currentScreen.GetType() == typeof(TextWithImageScreen))
        {
            ImageAndTextTask task = (ImageAndTextTask)currentUserInputActivityTask;
            ((TextWithImageScreen)currentScreen).Initialize(task.screenTitle, OnPreviousButtonPressed, task.text, task.texture, task.voiceOver);
            currentScreen.OnComplete += OnScreenComplete;
        }
        else if (currentScreen.GetType() == typeof(SplatThatHiveEvidenceScreen))
        {
            ((SplatThatHiveEvidenceScreen)currentScreen).Initialize(currentUserInputActivityTask.screenTitle, OnPreviousButtonPressed, CompleteActivity);
            currentScreen.OnCompleteWithDictionary += OnScreenComplete;
        }
        else
        {
            currentScreen.Initialize(currentUserInputActivityTask.screenTitle, OnPreviousButtonPressed);
            currentScreen.OnCompleteWithDictionary += OnScreenComplete;
        }

        // Runs after the type-specific setup; the slider receives the inverse of the task's
        // isPositive flag.
        if (currentScreen.GetType() == typeof(SliderScreen))
        {
            ((SliderScreen)currentScreen).AdditionalInitialization(!currentUserInputActivityTask.isPositive);
        }

        // An Example component on the task object pre-fills the screen's text fields with its
        // strings.
        Example example = currentUserInputActivityTask.gameObject.GetComponent<Example>();
        if (example != null)
        {
            currentScreen.PreFillTextMesh(example.textInTextFields, true);
        }

    }

    /// <summary>
    /// Parses JSON in the shape SaveProgress writes, e.g. {"Activity":[{"A":[...]},{"B":[...]}]}.
    /// For taskSetName B it returns the list stored under B, or null when no entry has that name.
    /// The casts throw if the JSON has a different shape.
    /// </summary>
    protected List<object> GetDataFromSpecifiedTaskSet(string savedActivityDataJSON, string taskSetName)
    {
        Dictionary<string, object> dataDictionary = (Dictionary<string, object>)MiniJSON.Json.Deserialize(savedActivityDataJSON);
        List<object> dataFromSavedActivityData = null;

        foreach (List<object> obj in dataDictionary.Values)
        {
            foreach (Dictionary<string, object> entry in obj)
            {
                if (entry.ContainsKey(taskSetName))
                {
                    dataFromSavedActivityData = (List<object>)entry[taskSetName];
                    // break leaves only the inner loop, so a matching entry under a later
                    // top-level key would replace this one.
                    break;
                }
            }
        }

        return dataFromSavedActivityData;
    }

    protected List<object> GetDataFromActiveTaskSet(string savedActivityDataJSON)
    {
        return GetDataFromSpecifiedTaskSet(savedActivityDataJSON, activeTaskSet.taskSetName);
    }

    /// <summary>
    /// Completion path for screens subscribed to OnComplete: nothing is stored and the task simply
    /// advances.
    /// </summary>
    public virtual void OnScreenComplete()
    {
        OnTaskComplete();
    } 

    #region TaskManagement
    /// <summary>
    /// Steps back one task, crossing into the previous set's last task when needed. From the first
    /// task of the first set it shows the home screen and leaves instead. The current task must
    /// have a bound screen object.
    /// </summary>
    public void OnPreviousButtonPressed()
    {
        // Deactivate current screens
        activeTaskSet.Tasks[currentTaskIndex].gameObjectUsedForScreen.SetActive(false);
        activeTaskSet.Tasks[currentTaskIndex].gameObject.SetActive(false);

        currentTaskIndex--;

        if(currentTaskIndex < 0)
        {
            // Alert that we should look at the previous card from the previous taskset - decrement taskset and currenttaskindex as a result
            currentTaskSetIndex--;

            // Example: in set 1 at task 0, back moves to set 0 and its last task, index Count - 1,
            // so 3 for four tasks. From set 0 it goes home with the set index restored to 0 and
            // the task index left at -1.
            if(currentTaskSetIndex < 0)
            {
                homeScreen.SetActive(true);
                AppManager.RemoveScreen();
                currentTaskSetIndex = 0;
                return;
            }

            // The earlier set keeps its bound screens and its isInitialized flag, so none of its
            // scenes are reloaded.
            activeTaskSet = taskSets[currentTaskSetIndex];
            currentTaskIndex = taskSets[currentTaskSetIndex].Tasks.Count - 1;
        }

        activeTaskSet.Tasks[currentTaskIndex].gameObject.SetActive(true);

        ActivityTask task = activeTaskSet.Tasks[currentTaskIndex];

        // Non-input tasks are only reactivated; they have no screen to enable.
        if (task is UserInputActivityTask)
        {
            task.gameObjectUsedForScreen.SetActive(true);
            OnNewScreenEnabled();
        }
    }

    /// <summary>
    /// Stores the screen's answers in the active set, unless this same dictionary instance is
    /// already stored. It then saves every saved set through SaveProgress and advances like the
    /// parameterless overload.
    /// </summary>
    public virtual void OnScreenComplete(Dictionary<string, object> dataFromScreen)
    {
        activeTaskSet.AddNewScreenResponse(dataFromScreen);
        SaveProgress();
        OnScreenComplete();
    }

    protected virtual void OnTaskComplete()
    {
        // Deactivate the current gameobjects of the current tasks and screens
        // Active the next tasks game object is there is one available.
        if (!ProcessTask())
        {
            // Change to Do another activity section w/ actvity selection screen
            if(NewTaskSetAvailable() == false)
            {
                // Reached only when the active set is finished and no set follows it. The activity
                // ends with the end screen shown and the entry recorded.
                CompleteActivity(true, true);
            }         
        }
    }

    protected virtual void CompleteActivity(bool showEndScreen,bool shouldSave)
    {
        // This deals with where we are going on the end screen.
        // We can call save progress at any point since we store it in a global dictionary that's untouched by resets.
        OnActivityCompleted(shouldSave);
        QuitActivity(showEndScreen);
    }

    protected virtual void QuitActivity(bool showEndScreen)
    {
        AppManager.RemoveScreen();

        endScreen.SetActive(showEndScreen);
        ResetActivity();
    }

    /// <summary>
    /// Returns the manager to its unstarted state, so the next InitializeActivityManager loads each
    /// set's scenes afresh.
    /// </summary>
    protected virtual void ResetActivity()
    {
        for(int i = 0; i < taskSets.Count; i++)
        {
            for(int j = 0; j < taskSets[i].Tasks.Count; j++)
            {
                // The task fields still reference the destroyed objects. Unity's null comparison
                // treats these as null once destruction completes, so later loads see the tasks as
                // unbound.
                Destroy(taskSets[i].Tasks[j].gameObjectUsedForScreen);
            }
        }
        for (int i = 0; i < taskSets.Count; i++)
        {
            taskSets[i].screenResponsesInTaskSet.Clear();
            taskSets[i].isInitialized = false;
        }
        currentTaskSetIndex = 0;
        currentTaskIndex = -1;
        isInitialized = false;
    }

    /// <summary>
    /// Advances to the next set and starts it. A set not yet loaded goes through
    /// LoadScreensForNewTaskSet; an already loaded one, for example after going back, shows its
    /// first task at once. When no set remains it returns false, leaving currentTaskSetIndex one
    /// past the end until ResetActivity sets it to 0.
    /// </summary>
    private bool NewTaskSetAvailable()
    {
        currentTaskSetIndex += 1;
        if(currentTaskSetIndex < taskSets.Count)
        {
            activeTaskSet = taskSets[currentTaskSetIndex];
            // -1 makes ProcessTask start at the first task without deactivating anything.
            currentTaskIndex = -1;

            if(!taskSets[currentTaskSetIndex].isInitialized)
            {
                LoadScreensForNewTaskSet();
            }
            else
            {
                ProcessTask();
            }
    
            return true;
        }
        return false;
    }
    #endregion
    #region savingCompletion
    /// <summary>
    /// Serializes the responses of every shouldSave set, not only the active one, as
    /// {"Activity":[{setName: responses}, ...]}, which is the shape GetDataFromSpecifiedTaskSet
    /// reads back.
    /// </summary>
    protected virtual void SaveProgress()
    {
        Debug.Log("Saving");
        Dictionary<string, object> screenResponseDictionary = new Dictionary<string, object>();

        List<object> values = new List<object>();
        for(int i = 0; i < taskSets.Count; i++)
        {

            if (taskSets[i].shouldSave)
            {
                Dictionary<string, object> taskContent = new Dictionary<string, object>();
                taskContent.Add(taskSets[i].taskSetName, taskSets[i].screenResponsesInTaskSet);
                
                values.Add(taskContent);
            }
            

        }
        screenResponseDictionary.Add("Activity", values);

        string data = MiniJSON.Json.Serialize(screenResponseDictionary);

        Debug.LogWarning(data);

       PlayerPrefsManager.SaveProgress(data);
    }
    /// <summary>
    /// Reports each achievementCompletionTaskIDs entry and forwards thoughts on every completion;
    /// the entry for activityTitle is added only when shouldSave is true.
    /// </summary>
    protected virtual void OnActivityCompleted(bool shouldSave)
    {
        for (int i = 0; i < achievementCompletionTaskIDs.Length; i++)
        {
            AchievementManager.Instance.OnAchievementActionComplete(achievementCompletionTaskIDs[i]);
        }
        SendAnyThoughtsToThoughtManager();
        if (shouldSave)
        {
            PlayerPrefsManager.AddNewEntry(activityTitle, true);
        }
    }
    #endregion
    #region New Jar Functionality

    /// <summary>
    /// Collects thought answers from sets not marked positive. A response qualifies when its page
    /// title contains Thought and not the other word checked below.
    /// </summary>
    protected void SendAnyThoughtsToThoughtManager()
    {
        for (int i = 0; i < taskSets.Count; i++)
        {
            if (!taskSets[i].isPositive)
            {
                foreach (Dictionary<string, object> taskSetResponse in taskSets[i].screenResponsesInTaskSet)
                {
                    string screenTitle = (string)taskSetResponse[DictionaryKeys.PAGE_TITLE];
                    if (screenTitle.Contains("Thought") && !screenTitle.Contains("Shona")) 
                    {
                        // Reads keys "0", "1", ... until one is missing. For example, a response
                        // with "0":"a" and "1":"b" adds a and b, then stops at "2".
                        for (int j = 0; taskSetResponse.ContainsKey(j.ToString()); j++)
                        {
                            ThoughtManager.Instance.AddThought((string)taskSetResponse[j.ToString()]);
                        }
                    }
                }
            }
        }
    }
    #endregion
}
