using UnityEngine;

public class Relaxation : MonoBehaviour
{
	// Can be assigned an external audio clips
	[SerializeField] AudioClip clipToPlay;
	
	[SerializeField] GameObject mainScreen;
	
    [SerializeField] GameObject endScreen;
	
	[SerializeField] GameObject finishButton;
	
	bool isPlaying = false;
	
	[SerializeField] ChilloutPage chilloutPage;
	
	// Update is called once per frame
	void Update ()
	{
		if (isPlaying == false && Time.timeScale != 0)
		{
			if (clipToPlay)
			{
				tk2dUIAudioManager.Instance.audio.clip = clipToPlay;
				tk2dUIAudioManager.Instance.audio.Play();
				isPlaying = true;
			}
			
			else
			{
				Debug.LogWarning("No audio clip to play");
			}
		}
		
		else if (isPlaying == true)
		{
			if (tk2dUIAudioManager.Instance.audio.isPlaying == false)
			{
				finishButton.SetActive(true);
			}
		}
	}
	
	
	void OnDisable()
	{
		// if user pressed back mid-playback, then stop playback and reset bool
		tk2dUIAudioManager.Instance.audio.Stop();
		isPlaying = false;
	}
	
	
	private void OnFinishPress()
	{
		BackButton.globalButton.HideButton();
		
		mainScreen.SetActive(false);
		
		finishButton.SetActive(false);
		
		endScreen.SetActive(true);
	}
	
	private void OnEndMessageClose()
	{
		Application.LoadLevelAdditive("EndNotes");
		AppManager.RemoveScreen();
	}
}
