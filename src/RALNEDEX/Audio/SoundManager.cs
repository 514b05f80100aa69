/*
 * Plays one-shot and looping sound effects from a fixed pool of AudioSources built at Init. Each
 * source is borrowed by flagging it busy, and Update returns it to the pool once it stops playing.
 * Clips come from an AudioEvents lookup keyed by EAudioEvent, and callers get the borrowed
 * AudioSource back as an object handle, which StopLoopingSound accepts to let a loop finish. It
 * also holds the music and effects volume levels that MusicManager reads, ducks music while
 * voice-over sounds are counted as playing, and can run a callback once a clip's length has
 * elapsed. Init must run before playback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace RALNEDEX.Audio
{
	public class SoundManager : Singleton<SoundManager>
	{
		public enum EAudioClip
		{
			AC_MenuSelect = 0,
			AC_FreeRadicalDeath,
			AC_AntiOxidantSmartBombActivate,
			AC_DNARepairSmartBombActivate,
			
			AC_FreeRadicalAttached,
			AC_EnzymeMove,
			AC_FreeRadicalDetached,
			AC_LevelComplete,
			
			AC_LevelFailed,
			
			/// <summary>
			/// Max follows the last clip, so its implicit value equals the count of entries before
			/// it, here 9.
			/// </summary>
			Max
		}
		
		//--------------------------------------
		public const int MAX_AUDIO_SOURCES = 32;
		private const float MAX_VOLUME_FX = 1f;
		/// <summary>
		/// Upper bound for MusicVolume and the level music returns to when no voice-over is
		/// counted.
		/// </summary>
		private const float MAX_VOLUME_MUSIC = 0.6f;
		//--------------------------------------
		public const float DEFAULT_VOLUME_FX = 1f;
		//--------------------------------------
		private const float HUD_VOLUME			= 0.8f;
		private const float HUD_DUCKED_VOLUME	= 0.2f;

		private const float GUI_VOLUME			= 0.8f;
		private const float GUI_DUCKED_VOLUME	= 0.3f; // if audio log event is playing

		private const float SFX_VOLUME = 0.6f;
		private const float SFX_DUCKED_VOLUME = 0.3f; // if audio log event is playing

		private const float VOX_VOLUME = 1.0f;
		private const float VOX_DUCKED_VOLUME = 1.0f; // for nannycam / other player audio clips

		private const float MUSIC_DUCKED_VOLUME = 0.2f;

		/// <summary>
		/// Count of voice-over sounds treated as playing; music stays ducked while it is above
		/// zero.
		/// </summary>
		protected int m_nNumVOSoundsPlaying;
		
		//--------------------------------------
		
		protected AudioEvents mAudioEvents;
		protected AudioEventLists mAudioEventLists;
		
		//--------------------------------------------
		
		private static GameObject[] mAudioSourceGOList;
		private static AudioSource[] mAudioSourceList;	// list of Unity AudioSource
		/// <summary>
		/// Parallel to mAudioSourceList by index: true means the source may be handed out, and
		/// false means it is borrowed until Update sees it stop.
		/// </summary>
		private static bool[] mIsAudioSourceFreeFlags;	// preserve a flag when the audiosource is free
		
		/// <summary>
		/// Update checks finished sources against this list to decrement the voice-over count.
		/// </summary>
		private static LinkedList<AudioSource> mVoiceOverAudioSourceList;
		
		//--------------------------------------
		
		//--------------------------------------------
		// FX AudioSource Declaration
		
		protected AudioListener mAudioListener;
		
		private float m_fCurrentVolumeFX;
		private float m_fCurrentVolumeMusic;
		
		/// <summary>
		/// Size of the pool, settable in the Inspector before Init allocates the arrays; it must
		/// not grow after Init, since every pool loop indexes arrays sized from it.
		/// </summary>
		public int m_nFXAudioSources = 31;
		
		//---------------------------------------------
		
		public SoundManager()
		{
		}
		
		//---------------------------------------------
		public void OnVOSoundPlayed()
		{
			// Each call sets music to the ducked level regardless of the count, so ducking applies
			// from the first voice-over onward.
			m_nNumVOSoundsPlaying++;
			MusicVolume = MUSIC_DUCKED_VOLUME;
		}
		
		//---------------------------------------------
		public void OnVOSoundStopped()
		{
			// Music returns to MAX_VOLUME_MUSIC only when the count reaches exactly zero, so calls
			// must pair with OnVOSoundPlayed.
			m_nNumVOSoundsPlaying--;
			if ( m_nNumVOSoundsPlaying == 0 )
			{
				MusicVolume = MAX_VOLUME_MUSIC;
			}
		}
		//---------------------------------------------
		public void ResetVOSoundCount()
		{
			// Only the counter is reset; MusicVolume keeps whatever level it had.
			m_nNumVOSoundsPlaying = 0;
		}		
		//---------------------------------------------
		public bool IsAudioEnabled {  get { return m_bIsAudioEnabled; } }
		private bool m_bIsAudioEnabled = true;
		
		//---------------------------------------------
		public void EnableAudio( bool bEnable )
		{
			if ( bEnable == m_bIsAudioEnabled )
				return;
			
			// Sources that are already playing are not stopped; the flag only gates new play
			// requests.
			m_bIsAudioEnabled = bEnable;
		} // End EnableAudio()
		
		//---------------------------------------------
		public void PlayRandomSoundWithCallback( System.Collections.Generic.List<EAudioEvent> audioEventList, AudioCallback callback, float fVolume = 1f )
		{
			EAudioEvent audioEvent = GetRandomAudioEvent( audioEventList );
			// A null or empty list yields AE_None, and then the callback is never invoked.
			if ( audioEvent == EAudioEvent.AE_None )
				return;
			
			PlaySoundWithCallback( audioEvent, callback, fVolume );
		}
		//---------------------------------------------
		public void PlaySoundWithCallback(EAudioEvent eAudioEvent, AudioCallback callback, float fVolume = 1f)
		{
			AudioSource source;
			if ( m_bIsAudioEnabled )
			{
				source = PlaySound( eAudioEvent, fVolume ) as AudioSource;
			}
			else
			{
				callback();
				return;
			}
			
			// As with audio off, a null source (missing clip or exhausted pool) runs the callback
			// at once, so a caller waiting on it is not left hanging.
			if ( source == null )
			{
				callback();
				return;
			}
			
			AudioClip audioClip = source.clip;
			// The wait uses the clip length in scaled time, e.g. a 2.5 s clip fires the callback
			// 2.5 s later, whether or not the source was stopped early.
			StartCoroutine(OnAudioEventCompleteCallback( audioClip.length, callback ));
		}
		
		private IEnumerator OnAudioEventCompleteCallback( float time, AudioCallback callback )
		{
			yield return new WaitForSeconds( time );
			
			callback();
		}

		public AudioEventLists AudioEventLists { get{return mAudioEventLists;} }
		
		//--------------------------------------------
		public float MusicVolume 
		{
			get 
			{
				return m_fCurrentVolumeMusic;
			}
			set 
			{
				// Clamped to 0–0.6, so setting 1 stores 0.6; MusicManager multiplies its per-track
				// level by this value.
				m_fCurrentVolumeMusic = Mathf.Clamp( value, 0f, MAX_VOLUME_MUSIC );
			}
		} // End VolumeMusic ( get, set )
		
		//--------------------------------------------
		public float FXVolume 
		{
			get 
			{
				return m_fCurrentVolumeFX;
			}
			set 
			{
				m_fCurrentVolumeFX = Mathf.Clamp( value, 0f, MAX_VOLUME_FX );
			}
		} // End VolumeFX ( get, set )
		//--------------------------------------------

		public override void Init()
		{
			//-------
			GameObject audioEvents = Instantiate( Resources.Load( "_AudioEvents" ) ) as GameObject;
			// Needs the _AudioEvents and _AudioEventLists prefabs under Resources. Both are
			// parented under the manager, so they persist with it.
			audioEvents.name = "_AudioEvents";
			audioEvents.transform.parent = gameObject.transform;
			mAudioEvents = audioEvents.GetComponent<AudioEvents>();
			
			//-------
			GameObject audioEventLists = Instantiate( Resources.Load( "_AudioEventLists" ) ) as GameObject;
			audioEventLists.transform.parent = gameObject.transform;
			mAudioEventLists = audioEventLists.GetComponent<AudioEventLists>();
			
			m_fCurrentVolumeFX		= DEFAULT_VOLUME_FX;
			// Music starts at its maximum and effects at the default, before the SFX preference is
			// read.
			m_fCurrentVolumeMusic	= MAX_VOLUME_MUSIC;

			InitAudioListener();
			InitAudioSources();
			
			DontDestroyOnLoad( transform.gameObject );
			
			// A missing SFX key means enabled; only a stored 1 keeps it on.
			m_bIsAudioEnabled = PlayerPrefs.GetInt( "SFX", 1 ) == 1;
			
		} // End Init()
		
		void Start()
		{	
			// Call the Music Manager
			MusicManager musicManager = Singleton<MusicManager>.Instance;
		} // End Start()
		
		//---------------------------------------------
		public override void Reset()
		{
		} // End Reset()
		//---------------------------------------------
		void Update()
		{
			AudioSource audioSource = null;
			
			// Polls every borrowed source each frame and returns it to the pool once it is no
			// longer playing, whether it ended or was stopped; a looping source stays borrowed
			// while it plays.
			for ( int iIndex = 0; iIndex < m_nFXAudioSources; ++iIndex )
			{
				if ( mIsAudioSourceFreeFlags[ iIndex ] == false )
				{
					audioSource = mAudioSourceList[ iIndex ];
					if ( audioSource.isPlaying == false )
					{
						mIsAudioSourceFreeFlags[ iIndex ] = true;
				
						if ( mVoiceOverAudioSourceList.Count > 0 )
						{
							// A finished voice-over source also lowers the count so music can
							// return to full.
							if ( mVoiceOverAudioSourceList.Contains ( audioSource ) )
							{							
								mVoiceOverAudioSourceList.Remove( audioSource );
								OnVOSoundStopped();
							}
						}
						// Undoes per-play settings so the next borrower starts from defaults;
						// PlaySound3D sets a position but PlaySound does not, so the zero position
						// matters.
						ResetAudioSource( mAudioSourceList[ iIndex ] );
					}
				}
			}
		} // End Update()
		
		//---------------------------------------------
		private void ResetAudioSource( AudioSource audioSource )
		{
			audioSource.pitch = 1f;
			audioSource.loop = false;
			audioSource.spread = 0f;
			audioSource.volume = 1f;
			audioSource.transform.position = Vector3.zero;
		} // End ResetAudioSource()
		
		//---------------------------------------------
		private void InitAudioListener()
		{
			UnityEngine.Object audioListsner = FindObjectOfType( typeof( AudioListener ) );
			
			// An existing listener is kept and no new one is added, leaving mAudioListener null.
			if ( audioListsner )
			{
				Debug.LogWarning( new Exception( "Audio Listener present in the game. Remove and let Sound Manager set this up." ) );
				return;
			}
			//Set the global audio listener.
			GameObject audioListenerGO = new GameObject( "AudioListenerGO" );
			audioListenerGO.transform.parent = gameObject.transform;
			mAudioListener = audioListenerGO.AddComponent<AudioListener>();

		} // End InitAudioListener()
		
		//---------------------------------------------
		private void InitAudioSources()
		{
			// AudioSource Declaration
			GameObject gameObjectAudioSources = new GameObject( "AudioSources" );
			gameObjectAudioSources.transform.parent = gameObject.transform;
			
			mAudioSourceGOList 			= new GameObject[ m_nFXAudioSources ];
			mAudioSourceList			= new AudioSource[ m_nFXAudioSources ];
			mIsAudioSourceFreeFlags		= new bool[ m_nFXAudioSources ];
			mVoiceOverAudioSourceList 	= new LinkedList<AudioSource>();
			
			for ( int iIndex = 0; iIndex < m_nFXAudioSources; ++iIndex )
			{
				// Each pooled source comes from the 3DAudioSource prefab and is named
				// AudioSource01, AudioSource02 and so on through the 00 format.
				mAudioSourceGOList[ iIndex ] = Instantiate( Resources.Load( "3DAudioSource" ) ) as GameObject;
				mAudioSourceGOList[ iIndex ].name = "AudioSource" + (iIndex + 1).ToString("00");
				mAudioSourceGOList[ iIndex ].transform.parent = gameObjectAudioSources.transform;
				
				DontDestroyOnLoad( mAudioSourceGOList[ iIndex ] );
				
				mAudioSourceList[ iIndex ] = mAudioSourceGOList[ iIndex ].GetComponent<AudioSource>();
				mIsAudioSourceFreeFlags[ iIndex ] = true;
			}
		} // End InitAudioSources()
		
		//---------------------------------------------
		public object PlayLoopingSound3D( EAudioEvent eAudioEvent, Vector3 fv3Position, float fVolume = 1.0f )
		{
			return PlaySound3D( eAudioEvent, fv3Position, true, fVolume );
		}
 
		public void PlaySound3D( EAudioEvent eAudioEvent, Vector3 fv3Position, float fVolume = 1.0f )
		{
			PlaySound3D( eAudioEvent, fv3Position, false, fVolume );
		}

		protected object PlaySound3D( EAudioEvent eAudioEvent, Vector3 fv3Position, bool bIsLooping, float fVolume = 1.0f )
		{
			if ( !m_bIsAudioEnabled )
			{
				return null;
			}
			
			// UI sounds are rejected here and must go through PlaySound.
			if ( mAudioEvents.IsUISound( eAudioEvent ) )
			{
				Debug.LogError("Use PlaySound() to play a UI sound!");
				return null;
			}
			
			AudioSource fxSource = null;
			AudioClip audioClip = null;
			
			// if we can't get an audio clip for this event then don't continue
			// with trying to play a SFX that doesn't exist
			if ( !mAudioEvents.GetAudioClip( eAudioEvent, out audioClip ) )
			{
				Debug.Log( "Audio clip not found for " + eAudioEvent.ToString() );
				return null;
			}
			
			// must be mono channel!
			if ( audioClip.channels > 1 )
			{
				Debug.Log( "Audio clip " + eAudioEvent.ToString() + " is not a 3D sound!" );
				return null;
			}
			
			// get free audio source if available
			if ( !GetFreeAudioSource( out fxSource ) )
			{
				return null;
			}
			
			// A source is borrowed only after the UI, clip and mono checks pass, so a rejected
			// request never leaves a source flagged busy.
			fxSource.clip = audioClip;
			fxSource.transform.position = fv3Position;
			fxSource.loop = bIsLooping;
				
			// Volume is the caller's value times the effects level, e.g. 0.5 with FXVolume 1 gives
			// 0.5; no ducking factor is applied on this path.
			fxSource.audio.volume = fVolume * m_fCurrentVolumeFX;
			
			fxSource.Play();
			
			return fxSource;
		} // End PlaySound3D()

		public object PlaySoundStereo( EAudioEvent eAudioEvent, float fVolume = 1.0f )
		{
			return PlaySound( eAudioEvent, false, true, fVolume );
		}
		public object PlayLoopingSoundStereo( EAudioEvent eAudioEvent, float fVolume = 1.0f )
		{
			return PlaySound( eAudioEvent, true, true, fVolume );
		}

		public object PlaySound( EAudioEvent eAudioEvent, float fVolume = 1.0f )
		{
			return PlaySound( eAudioEvent, false, false, fVolume );
		}
		
		public object PlayRandomSound( System.Collections.Generic.List<EAudioEvent> audioEventList, float fVolume = 1.0f )
		{
			EAudioEvent audioEvent = GetRandomAudioEvent( audioEventList );
			if ( audioEvent == EAudioEvent.AE_None )
				return null;
			
			return PlaySound( audioEvent, false, false, fVolume );
		}
		
		
		
		public EAudioEvent GetRandomAudioEvent( System.Collections.Generic.List<EAudioEvent> audioEventList )
		{
			// Check to see that audio event is valid.
			if (audioEventList == null || audioEventList.Count == 0)
			{
				Debug.Log("No audio events for this sound!");
				return EAudioEvent.AE_None;
			}
			// Random.Range with int bounds excludes the upper bound, so any index from 0 to
			// Count-1 can be picked.
			return audioEventList[UnityEngine.Random.Range(0, audioEventList.Count)];
		}
		public EAudioEvent GetRandomAudioEventAndPreventRepeat( System.Collections.Generic.List<EAudioEvent> audioEventList, EAudioEvent ePreviousEvent )
		{
			// Check to see that audio event is valid.
			if (audioEventList == null || audioEventList.Count == 0)
			{
				Debug.Log("No audio events for this sound!");
				return EAudioEvent.AE_None;
			}
			EAudioEvent eRandomEvent = audioEventList[UnityEngine.Random.Range(0, audioEventList.Count)];
			
			// Re-rolls only when some other value exists, so a single-event list returns the
			// repeat instead of recursing forever; e.g. {A,B} with previous A keeps rolling until
			// it lands on B.
			if ( ePreviousEvent != EAudioEvent.AE_None && audioEventList.Exists( e => e != ePreviousEvent ) )
			{
				if ( eRandomEvent == ePreviousEvent )
				{
					return GetRandomAudioEventAndPreventRepeat( audioEventList, ePreviousEvent );
				} // End if
			} // End if

			return eRandomEvent;
		} // End GetRandomAudioEventAndPreventRepeat()

		public object PlayLoopingSound( EAudioEvent eAudioEvent, float fVolume = 1.0f )
		{
			return PlaySound( eAudioEvent, true, false, fVolume );
		}
		
		//---------------------------------------------
		protected object PlaySound( EAudioEvent eAudioEvent, bool bIsLooping, bool bIsStereo, float fVolume = 1.0f )
		{
			if ( !m_bIsAudioEnabled )
			{
				return null;
			}
			
			AudioSource fxSource = null;
			AudioClip audioClip = null;
			
			// if we can't get an audio clip for this event then don't continue
			// with trying to play a SFX that doesn't exist
			if ( !mAudioEvents.GetAudioClip( eAudioEvent, out audioClip ) )
			{
				Debug.Log( "Audio clip not found for " + eAudioEvent.ToString() );
				return null;
			}
			
			// Stereo playback requires a multi-channel clip, while non-stereo calls accept any
			// clip.
			if ( bIsStereo && audioClip.channels == 1 )
			{
				Debug.Log( "Audio clip " + eAudioEvent.ToString() + " is not a stereo sound!" );
				return null;
			}

			// get free audio source if available
			if ( !GetFreeAudioSource( out fxSource ) )
			{
				return null;
			}
			
			// AdjustVolumeForDucking returns 1, so the final volume is m_fCurrentVolumeFX times
			// the caller's value.
			fVolume *= AdjustVolumeForDucking( eAudioEvent );
			
			fxSource.clip = audioClip;
			fxSource.loop = bIsLooping;
			
			fxSource.volume = m_fCurrentVolumeFX * fVolume;
			fxSource.Play();

			return fxSource;
		} // End PlaySound()
		
		//---------------------
		public float GetAudioEventLength( EAudioEvent eAudioEvent )
		{
			AudioClip audioClip = null;
			
			if ( !mAudioEvents.GetAudioClip( eAudioEvent, out audioClip ) )
			{
				return 0f;
			}

			return audioClip.length;
		} // End GetAudioEventLength()
		
		protected float AdjustVolumeForDucking( EAudioEvent eAudioEvent )
		{
			bool bIsVoiceOverPlaying = m_nNumVOSoundsPlaying > 0;
			
			return 1.0f;			
		} // End AdjustVolumeForDucking()
		
		//---------------------------------------------
		protected void StopVoiceOverSounds()
		{
			// Stops the listed sources and zeroes the count directly. Update frees them on its
			// next pass without calling OnVOSoundStopped again, because the list is already empty.
			foreach ( AudioSource source in mVoiceOverAudioSourceList )
			{
				source.Stop();
			}
			mVoiceOverAudioSourceList.Clear();
			
			m_nNumVOSoundsPlaying = 0;
			MusicVolume = MAX_VOLUME_MUSIC;
		}
		
		//---------------------------------------------
		// Stops the looping sound that has the handle provided as an argument.
		public void StopLoopingSound(object handle)
		{
			if (handle == null)
				return;
			// Only an exact AudioSource handle is accepted, matching what the play methods return.
			if (handle.GetType() != typeof(AudioSource))
			{
				Debug.LogException(new Exception("Handle is not an AudioSource!!"));
				return;
			}
			AudioSource source = (AudioSource)handle;
			// Clearing the loop flag lets the clip finish its current pass instead of cutting it
			// off, after which Update returns the source to the pool.
			source.loop = false;
		}
		
		//---------------------------------------------
		protected bool GetFreeAudioSource( out AudioSource audioSource_OUT )
		{
			int nFreeAudioSource = -1;
			audioSource_OUT		= null;
			// Scans for the lowest free index. The chosen source is flagged busy before returning,
			// so it cannot be handed out twice.
			for ( int iIndex = 0; iIndex < m_nFXAudioSources; ++iIndex )
			{
				if ( mIsAudioSourceFreeFlags[iIndex] )
				{
					nFreeAudioSource = iIndex;
					break;
				}
			}
			
			if ( nFreeAudioSource == -1 )
			{
				return false;
			}

			audioSource_OUT = mAudioSourceList[ nFreeAudioSource ];
			mIsAudioSourceFreeFlags[ nFreeAudioSource ] = false;
			
			return true;
		} // End GetFreeAudioSource()
		
		//---------------------------------------------
		
		//---------------------------------------------
	} // End class
} // End namespace
