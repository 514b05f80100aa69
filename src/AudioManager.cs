// Plays named sound effects at fxVolume; voiceOverVolume is the volume of the help and narration
// clips, which play through tk2dUIAudioManager.
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
	[SerializeField] private AudioClip[] fxClips = new AudioClip[0];

	public float fxVolume = 1.0f;

	private AudioSource fxSource;

	public static AudioManager sharedManager
	{
		get { return Instance; }
	}

	public float voiceOverVolume
	{
		get { return tk2dUIAudioManager.Instance.audio.volume; }
		set { tk2dUIAudioManager.Instance.audio.volume = value; }
	}

	public override void Init()
	{
		DontDestroyOnLoad(gameObject);
		fxSource = gameObject.AddComponent<AudioSource>();
	}

	public void playFX(string name)
	{
		for (int i = 0; i < fxClips.Length; i++)
		{
			if (fxClips[i].name == name)
			{
				fxSource.clip = fxClips[i];
				fxSource.volume = fxVolume;
				fxSource.Play();
				return;
			}
		}
	}
}
