/*
 * An ordered list of tasks with its save settings and the answers collected from its screens.
 * ActivityManager reads its isInitialized flag to avoid reloading the set's scenes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityTaskSet : MonoBehaviour
{
    public string taskSetName;
    public List<ActivityTask> Tasks;
    public bool shouldSave;
    public bool isPositive;

    [HideInInspector]
    public bool isInitialized;
    public List<object> screenResponsesInTaskSet = new List<object>();

    // Pat Shield bolt on
    [SerializeField]
    ActivityTask patTask;
    MainMenu mainMenu;

    private void Awake()
    {
        mainMenu = ((MainMenu)GameObject.Find("MainMenu").GetComponent(typeof(MainMenu)));
        
        
    }

    protected void OnEnable()
    {
        // Add Pat Tasks (2 or 7 in length are the pat taskers)
        if (patTask != null && (Tasks.Count == 7 || Tasks.Count == 2))
        {
            if (!mainMenu.showPreviousEnteriesButton)
            {
                Tasks.Add(patTask);
            }
        }
    }

    /// <summary>
    /// Adds a screen response unless it is already stored
    /// </summary>
    /// <param name="newItem"></param>
    public void AddNewScreenResponse(object newItem)
    {
        for (int i = 0; i < screenResponsesInTaskSet.Count; i++)
        {
            // Reference comparison: an equal but distinct dictionary is still added.
            if (screenResponsesInTaskSet[i] == newItem)
            {
                return;
            }
        }

        screenResponsesInTaskSet.Add(newItem);
    }

    public void RemoveHiveScreens()
    {
        // Trims the list to its first three tasks.
        while(Tasks.Count > 3)
        {
            Tasks.RemoveAt(Tasks.Count - 1);
        }

        
    }

}
