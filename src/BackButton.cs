/*
 * Keeps one back button alive across scene loads, destroying any earlier instance so the newest
 * one wins. Pressing back toggles the button's collider and child image, unloads unused assets,
 * saves PlayerPrefs, and then removes screens from AppManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackButton : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> monkeyOverlay;

    [SerializeField]
    private tk2dTextMesh titleBar;

    [SerializeField]
    private tk2dSprite childImage;

    [SerializeField]
    private int layersToGoBack = 1;

	static public BackButton globalButton = null;

	void Awake()
	{
		if(globalButton != null && globalButton != this) {
			Debug.LogWarning("Found a second audio manager - this will be destroyed");
			Destroy(globalButton.gameObject);
		}

		globalButton = this;
		DontDestroyOnLoad(gameObject);
	}

    public void HideButton()
    {
        if (gameObject.collider.enabled)
        {
            gameObject.collider.enabled = false;

            childImage.renderer.enabled = false;
        }
        else
        {
            gameObject.collider.enabled = true;

            childImage.renderer.enabled = true;
        }
    }

	private void OnBackPressed()
	{
        HideButton();
        Resources.UnloadUnusedAssets();

		// Save out the game state on the way out
		PlayerPrefs.Save();

        // With layersToGoBack at 2, RemoveScreen runs twice and two screens are popped; zero or a
        // negative count pops none.
        for (int i = 0; i < layersToGoBack; i++)
        {
            AppManager.RemoveScreen();
        }

	}
}
