/*
 * Fills the session page from the SessionSelection object carried over from the home page. Start
 * copies the number, name and description into the text meshes, sets the activity button's scene,
 * and stores the video path.
 */
using UnityEngine;

public class SessionPage : MonoBehaviour 
{
	[SerializeField] tk2dTextMesh sessionNumberTitle;
	[SerializeField] tk2dTextMesh titleTextMesh;
	[SerializeField] tk2dTextMesh descriptionTextMesh;
	[SerializeField] SceneToLoad activityButtonSceneToLoad;

	string videoToLoad;
	
	// Use this for initialization
	void Start()
	{
		SessionSelection sessionSelection = FindObjectOfType<SessionSelection>();
		SessionPageInfo sessionPageInfo = sessionSelection.sessionPageInfo;

		if( sessionPageInfo != null )
		{
			sessionNumberTitle.text = "Session " + sessionPageInfo.sessionNumber.ToString();
			sessionNumberTitle.Commit();

			titleTextMesh.text = sessionPageInfo.sessionName;
			titleTextMesh.Commit();

			descriptionTextMesh.text = sessionPageInfo.sessionDescription;
			descriptionTextMesh.Commit();

			activityButtonSceneToLoad.sceneToLoad = sessionPageInfo.sessionActivitySceneName;
			videoToLoad = sessionPageInfo.sessionVideoPath;
		}

		// The carrier is destroyed even when it held no info, so the next selection starts with a
		// fresh one.
		Destroy( sessionSelection.gameObject );
	}

}
