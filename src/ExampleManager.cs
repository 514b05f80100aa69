/*
 * Plays an example from its button's ExampleDefinition. LoadExample resets the page index and
 * loads the first scene additively; when the screen arrives, OnNewScreenLoaded fills a
 * SummaryScreen with the page's title and JSON data, and subscribes LoadPage to its completion.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExampleManager : MonoBehaviour
{
    TextAsset[] dataToUse;
    private string []scenesToLoadForExample;
    private string[] screenTitles;
    int currentIndex;
    UserInputScreenBase currentScreen;

    void OnExampleButtonClicked(tk2dUIItem buttonClicked)
    {
        ExampleDefinition exampleDefinition = buttonClicked.GetComponent<ExampleDefinition>();

        if (exampleDefinition != null)
        {
            LoadExample(exampleDefinition);
        }
        else
        {
            Debug.LogError("No Example Definition found");
        }

    }

    void LoadExample(ExampleDefinition exampleDefinition)
    {
        currentIndex = 0;
        dataToUse = exampleDefinition.textAssets;
        scenesToLoadForExample = exampleDefinition.scenesToLoad;
        screenTitles = exampleDefinition.screenTitles;
        LoadPage();
    }

    void LoadPage()
    {
        // The page count comes from the text asset array; the scene and title arrays must be at
        // least as long.
        if(currentIndex<dataToUse.Length)
        {
            Application.LoadLevelAdditive(scenesToLoadForExample[currentIndex]);
        }

    }

    List<object> GetDataForSummaryScreen(string savedActivityDataJSON)
    {
        Dictionary<string, object> dataDictionary = (Dictionary<string, object>)MiniJSON.Json.Deserialize(savedActivityDataJSON);

        foreach (List<object> obj in dataDictionary.Values)
        {
            foreach (Dictionary<string, object> entry in obj)
            {
               // Returns the first list of the first entry, ignoring the set names.
               foreach(List<object> array in entry.Values)
               {
                   return array;
               }               
            }
        }

        //Should never get to here!
        Debug.LogError("Should not return null");
        return null;
    }

    public void OnNewScreenLoaded()
    {
        currentScreen= FindObjectOfType<UserInputScreenBase>();
        if(currentScreen.GetType() == typeof(SummaryScreen))
        {
            ((SummaryScreen)currentScreen).Initialize(screenTitles[currentIndex], null);
            ((SummaryScreen)currentScreen).Enabled(GetDataForSummaryScreen(dataToUse[currentIndex].text));
            currentScreen.OnComplete += LoadPage;
        }
        // Incremented after loading, so LoadPage next loads the following page. With two pages,
        // the second completion finds the index at 2 and loads nothing.
        currentIndex++;
    }
}
