// A tap plays clipToPlay as help audio.
using UnityEngine;

public class PlayAudioButton : MonoBehaviour
{
	public AudioClip clipToPlay;

	void Awake()
	{
		GetComponent<tk2dUIItem>().OnClick += PlayClip;
	}

	private void PlayClip()
	{
		tk2dUIAudioManager.Instance.PlayHelpAudio(clipToPlay);
	}
}
