/*
 * Plays one looping music track at a time through a single persistent AudioSource, with fade-out
 * and fade-then-switch transitions driven each frame by a small state machine. PlayMusic starts a
 * track immediately, while StopMusicWithFade and PlayMusicWithFadeOut set a countdown that Update
 * uses to scale the volume down. When the countdown reaches zero, Update either plays the cached
 * next track or stops. The volume set on the source is the SoundManager music volume times a
 * per-track level. Init must run before any playback because it creates the clip lookup and the
 * AudioSource, and a music flag read from PlayerPrefs turns most calls into no-ops when it is off.
 */
using UnityEngine;

namespace RALNEDEX.Audio
{
	public class MusicManager : Singleton<MusicManager>
	{
		public MusicManager()
		{
		}
		//-----------------------------------------------------------------
		public bool IsMusicEnabled { get { return m_bIsMusicEnabled; } }
		private bool m_bIsMusicEnabled = true;
		
		//-----------------------------------------------------------------
		public void EnableMusic( bool bEnabled )
		{
			// The early return keeps a repeated enable from touching state; disabling stops
			// playback at once rather than fading.
			if ( m_bIsMusicEnabled == bEnabled )
				return;
			
			m_bIsMusicEnabled = bEnabled;
			if (!m_bIsMusicEnabled)
			{
				StopMusic();
			}
		} // End EnableMusic()
		
		//-----------------------------------------------------------------
		
		private const float DEFAULT_FADE_OUT_DELAY = 3f;
		
		//-----------------------------------------------------------------
		public EMusicId CurrentMusicId { get { return m_eCurrentMusicId; } }
		private EMusicId m_eCurrentMusicId;
		/// <summary>
		/// Track queued to start once the current fade finishes; None means the fade ends in
		/// silence.
		/// </summary>
		private EMusicId m_eCachedMusicId;
		
		//-----------------------------------------------------------------
		
		private static GameObject mAudioSourceGO;
		private static AudioSource mAudioSource;
		
		/// <summary>
		/// Reciprocal of the fade length; multiplied by the remaining time it falls linearly from 1
		/// to 0, e.g. a 3 second fade with 1.5 s left gives 0.5.
		/// </summary>
		private float m_fFadeOutDelayFactor;
		private float m_fFadeOutTimer;
		
		MusicEvents mMusicEvents;
		
		//-----------------------------------------------------------------
		
		//-----------------------------------------------------------------
		public float MusicVolume
		{
			get 
			{
				return Singleton<SoundManager>.Instance.MusicVolume;
			}
			set
			{
				Singleton<SoundManager>.Instance.MusicVolume = value;
			}

		}// End MusicVolume (get,set)
		
		//-----------------------------------------------------------------
		public override void Init()
		{
			DontDestroyOnLoad( gameObject );
			
			InitMusicEvents();
			
			InitAudioSource();
			
			// A missing key defaults to enabled; any stored value other than 1 disables music.
			m_bIsMusicEnabled = PlayerPrefs.GetInt( "Music", 1 ) == 1;
			
			m_eCurrentMusicId = EMusicId.None;
			
		} // End Init()
		
		private void InitMusicEvents()
		{
			// Needs a prefab named _MusicEvents under Resources carrying a MusicEvents component,
			// through which PlayMusic looks up clips.
			GameObject musicEvents = Instantiate( Resources.Load( "_MusicEvents" ) ) as GameObject;
			musicEvents.name = "_MusicEvents";
			musicEvents.transform.parent = gameObject.transform;
			
			mMusicEvents = musicEvents.GetComponent<MusicEvents>();
		} // End InitMusicEvents()
		
		private void InitAudioSource()
		{
			mAudioSourceGO = new GameObject();
			mAudioSourceGO.name = "MusicAudioSource";
			mAudioSourceGO.transform.parent = gameObject.transform;
			// Kept across scene loads like the manager. Loop is on so a track repeats until
			// stopped, and ignoreListenerVolume keeps the global listener volume from scaling the
			// music.
			DontDestroyOnLoad( mAudioSourceGO );
			
			mAudioSource = mAudioSourceGO.AddComponent<AudioSource>();
			mAudioSource.loop = true;
			mAudioSource.ignoreListenerVolume = true;
			
		} // End InitAudioSource()
		
		void Start()
		{
		} // End Start()
		
		//---------------------------------------------
		public override void Reset()
		{
		} // End Reset()
		//---------------------------------------------
		private enum EMusicState
		{
			Idle,
			Playing,
			FadeToPlay,
			FadeOut,
			Max,
		}
		private EMusicState m_eState;
		
		// The current track's gameplay volume: full for the minigame
		private float TrackVolume { get { return m_eCurrentMusicId == EMusicId.Minigame ? 1f : 0.6f; } }
		
		
		void Update()
		{
			// While music is disabled the volume is left untouched and fades do not advance.
			if ( !m_bIsMusicEnabled )
				return;
			
			float fAudioSourceVolume = TrackVolume;
			
			if ( m_eState == EMusicState.FadeOut || m_eState == EMusicState.FadeToPlay )
			{
				m_fFadeOutTimer -= Time.deltaTime;
				if ( m_fFadeOutTimer <= 0 )
				{
					m_fFadeOutTimer = 0;
					// Example: PlayMusicWithFadeOut(B) while A plays sets FadeToPlay with B
					// cached, and when the countdown ends B starts. With nothing cached, or in a
					// plain FadeOut, the track stops instead.
					if ( m_eState == EMusicState.FadeToPlay && m_eCachedMusicId != EMusicId.None )
					{
						EMusicId eMusicId = m_eCachedMusicId;
						m_eCachedMusicId = EMusicId.None;
						PlayMusic( eMusicId );
					}
					else
					{
						StopMusic();
					}
					// Restores the unfaded volume after the switch or stop, and returns so the
					// fade factor below is not applied.
					mAudioSource.volume = Singleton<SoundManager>.Instance.MusicVolume * TrackVolume;
					return;
				}
				else
				{
					// E.g. a track level of 0.6 with 1 s left of a 2 s fade gives 0.6 × 1 × 0.5 =
					// 0.3, before the SoundManager music volume is applied.
					fAudioSourceVolume *= m_fFadeOutTimer * m_fFadeOutDelayFactor;
				}
			}
			
			mAudioSource.volume = Singleton<SoundManager>.Instance.MusicVolume * fAudioSourceVolume;
			
		} // End Update()
		
		//----------------------------------------------		
		public void PlayMusic( EMusicId eMusicId )
		{
			if ( !m_bIsMusicEnabled )
				return;
			
			// debug
			Debug.Log("MusicManager.Play()");

			// if this music ID is already playing then do nothing
			if ( m_eState == EMusicState.Playing && m_eCurrentMusicId == eMusicId )
				return;

			// validate the requested music ID
			if ( eMusicId >= EMusicId.Max )
			{
				Debug.Log("Invalid Music ID");
				return;
			}
			
			AudioClip audioClip = null;
			// A failed lookup leaves the current state and track untouched.
			if ( !mMusicEvents.GetAudioClip( eMusicId, out audioClip ) )
			{
				Debug.Log("Invalid Music ID " + eMusicId.ToString() );
				return;
			}

			// Any fade in progress is abandoned by switching straight to Playing.
			m_eState = EMusicState.Playing;		
			m_eCurrentMusicId = eMusicId;
			
			if ( mAudioSource.isPlaying )
				mAudioSource.Stop();
			
			mAudioSource.clip = audioClip;
			
			float musicVolume = TrackVolume; // setting to this since this is for gameplay only
			mAudioSource.volume = musicVolume * MusicVolume;
			mAudioSource.pitch = 1;
			mAudioSource.Play();
			
		} // End PlayMusic()
		
		//-------------------------
		
		public void StopMusicWithFade( float fDelay = DEFAULT_FADE_OUT_DELAY )
		{
			if ( !m_bIsMusicEnabled )
				return;
			
			switch( m_eState )
			{
			// Idle has nothing to fade. FadeToPlay drops its queued track, so the fade ends by
			// stopping while keeping its remaining time.
			case EMusicState.Idle:
				break;
			case EMusicState.Playing:
				m_eState = EMusicState.FadeOut;
				m_fFadeOutDelayFactor = (1f / fDelay);
				m_fFadeOutTimer = fDelay;
				break;
			
			case EMusicState.FadeToPlay:
				m_eCachedMusicId = EMusicId.None;
				break;
				
			case EMusicState.FadeOut:
				// Continue fading out;
				break;
			
			default:
				Debug.LogError("Unexpected music state " + m_eState );
				break;
			}
			
		} // End StopMusicWithFade()
		
		public void StopMusic()
		{
			// if already stopped then do nothing
			if ( m_eState == EMusicState.Idle )
				return;
			
			// Clearing the cache and timer ensures a later fade cannot resume and start a queued
			// track.
			if ( m_eState == EMusicState.FadeOut || m_eState == EMusicState.FadeToPlay )
			{
				m_eCachedMusicId = EMusicId.None;
				m_fFadeOutTimer = 0f;
			}
			
			m_eCurrentMusicId = EMusicId.None;
			m_eState = EMusicState.Idle;
			mAudioSource.Stop();
			
		} // End StopMusic()

		public void SlowDownTime()
		{
			if ( !m_bIsMusicEnabled )
				return;
			
			mAudioSource.pitch = 0.5f;
		}

		public void SpeedUpTime()
		{
			if ( !m_bIsMusicEnabled )
				return;
			
			mAudioSource.pitch = 1f;
		}

		public void PlayMusicWithFadeOut( EMusicId eMusicId, float fDelay = DEFAULT_FADE_OUT_DELAY )
		{
			if ( !m_bIsMusicEnabled )
				return;
			
			// debug
			Debug.Log("MusicManager.PlayMusicWithFadeOut()");
			
			if ( eMusicId >= EMusicId.Max )
			{
				Debug.Log("Invalid Music ID");
				return;
			}
			
			// With nothing current there is nothing to fade out, so the track starts immediately.
			if (m_eCurrentMusicId == EMusicId.None)
			{
				PlayMusic( eMusicId );
				return;
			}

			if ( m_eState == EMusicState.Playing && m_eCurrentMusicId == eMusicId )
				return;
			
			if ( m_eState == EMusicState.FadeToPlay )
			{
				// if fading to play the current music anyway, then just play the current music
				if ( m_eCurrentMusicId == eMusicId )
				{
					PlayMusic( eMusicId );
					return;
				}
				
				// The method currently fade to play music X
				// Requested to fade to play music Y
				//	if there is no cached music then it is not requesting to play X,
				//	nor Y now, so treat it as Y, cache it and return;
				if ( m_eCachedMusicId == EMusicId.None )
				{
					m_eCachedMusicId = eMusicId;
					return;
				}

				m_eCachedMusicId = eMusicId;
				return;
			}
			
			if ( m_eState == EMusicState.FadeOut )
			{
				// An ongoing fade-out becomes a fade-to-play in place and keeps its remaining
				// time; fDelay is ignored on this path.
				m_eCachedMusicId = eMusicId;
				m_eState = EMusicState.FadeToPlay;
				return;
			}
			
			// Reached only from Playing with a different track; starts a fresh fade of fDelay
			// seconds toward the cached track.
			m_eState = EMusicState.FadeToPlay;
			m_eCachedMusicId = eMusicId;
			m_fFadeOutDelayFactor = (1f / fDelay);
			m_fFadeOutTimer = fDelay;
			return;
			
		} // End PlayMusicWithFadeOut()

	} // class MusicManager
} // namespace RALNEDEX.Audio
