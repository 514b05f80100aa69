/*
 * Runs a sequence of screens. The start screen leads to either a selection screen or a food
 * screen; OnBeginSensoryScreens then shows the sensory screens one at a time, and each
 * ChangeScreen call hides the current one and shows the next. The taste screen appears only when
 * isTasteScreenEnabled is set, by OnFoodItemYes or by SelectItemScreen; otherwise the run jumps to
 * the end screen. Pressing end loads the "EndNotes" scene additively and removes this screen
 * through AppManager.
 */
using UnityEngine;

[System.Serializable]
public class SensoryScreenDefinition
{
    public GameObject screen;
    public AudioClip audioClipToPlay;
}

public class SensoryExploration : MonoBehaviour
{
    [SerializeField]
    SensoryScreenDefinition[] sensoryScreenDefinitions;
    [SerializeField]
    GameObject selectScreen;
    [SerializeField]
    GameObject startScreen;
    [SerializeField]
    GameObject endScreen;
    [SerializeField]
    GameObject FoodScreen;
    [SerializeField]
    GameObject sensoryScreenParent;
    [SerializeField]
    GameObject TasteScreen;

    [SerializeField]
    ChilloutPage chilloutPage;

    /// <summary>
    /// Index of the visible sensory screen, where -1 means none is shown yet; this class only ever
    /// increments it.
    /// </summary>
    int activeScreen = -1;

	public bool isTasteScreenEnabled;

    void OnSelectItemPressStartScreen()
    {
        startScreen.SetActive(false);
        selectScreen.SetActive(true);
		isTasteScreenEnabled = false;
    }
	
	void OnSlectOwnItemPress()
	{
		startScreen.SetActive(false);
        FoodScreen.SetActive(true);
		isTasteScreenEnabled = false;
	}
	
	void OnFoodItemYes()
	{
		isTasteScreenEnabled = true;
		OnBeginSensoryScreens();
	}

    void OnBeginSensoryScreens()
    {
        startScreen.SetActive(false);
        FoodScreen.SetActive(false);
        selectScreen.SetActive(false);

        sensoryScreenParent.SetActive(true);
		ChangeScreen();
    }

    void ChangeScreen()
    {
        if(activeScreen > -1)
        {
            sensoryScreenDefinitions[activeScreen].screen.SetActive(false);
        }
        
        activeScreen++;

        if(activeScreen < sensoryScreenDefinitions.Length)
        {
			// When taste is off, reaching the taste screen ends the sequence, so no screen listed
			// after it is shown.
			if(sensoryScreenDefinitions[activeScreen].screen == TasteScreen)
			{
				if(isTasteScreenEnabled)
				{
					sensoryScreenDefinitions[activeScreen].screen.SetActive(true);
				}
				else
				{
					EndScreen();
				}
			}
			else
			{
            	sensoryScreenDefinitions[activeScreen].screen.SetActive(true);
			}
        }
        else
        {
            EndScreen();
        }
    }

    void EndScreen()
    {
        for(int i = 0; i < sensoryScreenDefinitions.Length; i++)
        {
            sensoryScreenDefinitions[i].screen.SetActive(false);
        }

        sensoryScreenParent.SetActive(false);
        endScreen.SetActive(true);
    }
    
    void OnEndPressed()
    {
        Application.LoadLevelAdditive("EndNotes");
        AppManager.RemoveScreen();
    }
}
