/*
 * Drives the chill-out menu scene as a scene singleton. Left and right arrows page a two-page
 * option list by swapping page objects, updating the page label and enabling only the usable
 * arrow. Scene buttons store their name as the current activity and additively load the Options
 * scene. The intro overlay is disabled once the scene has been left at least once, tracked through
 * a Play Count PlayerPrefs value, and the settings and about screens open as screens on the stack,
 * which the global back button closes.
 */
using UnityEngine;
using System.Collections.Generic;


public class ChillOutManager : SceneSingleton<ChillOutManager> {

	public GameObject bodyScanLong;
	public GameObject bodyScanShort;
	public GameObject bodyScanBack;
	public GameObject aboutButton;
	public GameObject settingsButton;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject page1;
	public GameObject page2;
	public tk2dTextMesh PageNumber;
	
	private int playCount;
	[SerializeField]
	private string gongSound;
	[SerializeField]
	private OverlayController beachDudeIntro;
	private GameObject outro;
	private GameObject anchors;
	private GameObject backButton;
	private BackButton backButtonScript;
	[SerializeField] private GameObject aboutScreen;
	[SerializeField] private GameObject settingsScreen;
	[SerializeField] private GameObject mainMenu;
	private bool paused;

	private List<GameObject> objectsToToggle = new List<GameObject>();
	public bool showPreviousEnteriesButton = true;
	
	private VideoButton videoButton;
	private GameObject videoButtonGO;


	void Start () {
		
		// Reading Instance makes sure a Background singleton is found, and logs an error if the
		// scene has none.
		Background instance = SceneSingleton<Background>.Instance;
		


	}
	
	void OnEnable () {

		Resources.UnloadUnusedAssets();
		playCount = PlayerPrefs.GetInt("Play Count");
		
		
		Debug.Log("Enabled");
		// Play Count stays 0 until OnDisable first writes 1, so the intro runs on the first visit
		// and is turned off on every later enable.
		if(playCount == 1){
			beachDudeIntro.enabled = false;	
		}
		
		
		Debug.Log (playCount);

		
	}
	
	void OnDisable () {
		Debug.Log ("Disabled");
		playCount = 1;
		PlayerPrefs.SetInt("Play Count", playCount);
		Debug.Log (playCount);
	}
	
	void SettingsButtonPressed()
	{
		BackButton.globalButton.HideButton();
		
		settingsScreen.SetActive(true);	
		
	}
	
	void AboutButtonPressed()
	{
		
		BackButton.globalButton.HideButton();
		
		aboutScreen.SetActive(true);	
		
	}
	
	void OnApplicationPause (bool pauseState) {
				
		videoButtonGO = GameObject.Find("Replacewithname");
		
		if(videoButtonGO != null)
			videoButton = videoButtonGO.GetComponent<VideoButton>();
		
		bool isPlaying = false;
		
		if(videoButtonGO == null)
			isPlaying = false;
		else
			isPlaying = videoButton.isVideoPlaying;
		
		paused = pauseState;
	}
	
	// For the child buttons that appear in the help items list.
	void OnSceneButtonPressed(tk2dUIItem item) {

		// The item's GameObject name becomes GameManager's activity name, which
		// DisplayPreviousNotes uses as its save folder.
		GameManager.instance.activity = item.name;

		Application.LoadLevelAdditive("Options");
	}
	
	public void OnEnableOutro()
	{
		if(outro != null)
		{
			outro.SetActive(true);
			outro = null;
		}
	}

	void RightArrowPressed (tk2dUIItem item) {	
		// Acts only while page 1 is showing, so repeated presses do nothing. E.g. from page 1 it
		// shows page 2, sets "2/2", disables the right arrow and enables the left.
		if(page1.activeSelf) {
			page2.SetActive(true);
			page1.SetActive(false);
			PageNumber.text = "2/2";
			toggleArrow(rightArrow, false);
			toggleArrow(leftArrow, true);
	}
}
	void LeftArrowPressed (tk2dUIItem item) {
		if(page2.activeSelf) {
			page1.SetActive(true);
			page2.SetActive(false);
			PageNumber.text = "1/2";
			toggleArrow(leftArrow, false);
			toggleArrow(rightArrow, true);
		}
	}

	void toggleArrow(GameObject arrow, bool arrowEnabled)
	{
		// The collider controls whether the arrow can be tapped, and the child sprite is drawn at
		// half alpha while the arrow is disabled.
		arrow.collider.enabled = arrowEnabled;
		
		if(arrow.collider.enabled){
			arrow.GetComponentInChildren<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else 
			arrow.GetComponentInChildren<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
	}
	
}
