/*
 * Handles the main menu. It publishes itself through the static menuInstance, opens the settings
 * and about overlays, and loads a scene named by the tapped item's SceneToLoad component through
 * AppManager.LoadLevels. Unused assets are unloaded each time the menu is enabled. When the app is
 * paused, the PIN login overlay is turned on unless one of two video objects exists in the scene.
 */
using UnityEngine;
using Util;

public class MainMenu : MonoBehaviour 
{
	//Determines the game played on main menu
	public static MainMenu menuInstance;
	public int currentGamePref;
	
	private bool paused = false;
	[SerializeField] private GameObject aboutScreen;
	[SerializeField] private GameObject settingsScreen;
	[SerializeField] private GameObject memoryGameobject;
	[SerializeField] private GameObject reclaimGameObject;
	[SerializeField] private GameObject activityMenuGameObject;

	[SerializeField] private GameObject loginSoftClose;

	private VideoButton videoButton;

	private GameObject videoButtonGO;
	private GameObject soundVideoGO;
	
	//these are for the video tutorial
	public GameObject trappingOneStar;
	public bool removeTrappingStar = false;

	public bool showPreviousEnteriesButton = true;

	void OnEnable()
	{
		Resources.UnloadUnusedAssets();

	}

	void Start ()
	{ 
		Background bg = Background.Instance;
		menuInstance = this;
	}

	
	private void OnSceneButtonPressedUseLoader( tk2dUIItem item )
	{
		string sceneToLoad = item.GetComponent<SceneToLoad>().sceneToLoad;

		string[] scenes = new string[]{ sceneToLoad };
		StartCoroutine( AppManager.LoadLevels( scenes ) );
	}

	private void SettingsButtonPressed()
	{
		settingsScreen.SetActive( true );
	}

	private void AboutButtonPressed()
	{
		aboutScreen.SetActive( true );
	}

	void OnApplicationPause(bool pauseState)
	{
		videoButtonGO = GameObject.Find ("LeavesOnAStream");
		soundVideoGO = GameObject.Find ("MindfullnessOfSound");
		
		paused = pauseState;
		if( paused )
		{
			// Both objects are looked up by name on every pause, so pausing during either video
			// skips the PIN screen.
			if ( videoButtonGO == null && soundVideoGO == null ) {
				loginSoftClose.SetActive( true );
			}
		}
	}
}
