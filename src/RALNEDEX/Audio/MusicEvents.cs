/*
 * In Awake, builds a static map from each EMusicId to the clip assigned in the inspector, and
 * GetAudioClip looks clips up by id. Because the map is static, the instance that ran Awake most
 * recently supplies the clips for every lookup.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEDEX.Audio
{
	public class MusicEvents : MonoBehaviour
	{
		static Dictionary<EMusicId, AudioClip> mAudioClipLUT = null;
		
		public AudioClip FrontEnd;
		public AudioClip InGame_01;
		public AudioClip InGame_02;
		public AudioClip InGame_03;
		public AudioClip PauseMenu;
		
		// Use this for initialization
		void Awake()
		{
			mAudioClipLUT = new Dictionary<EMusicId, AudioClip>();
			
			mAudioClipLUT.Add( EMusicId.FrontEnd, FrontEnd );
			mAudioClipLUT.Add( EMusicId.InGame_01, InGame_01 );
			mAudioClipLUT.Add( EMusicId.InGame_02, InGame_02 );
			mAudioClipLUT.Add( EMusicId.InGame_03, InGame_03 );
			mAudioClipLUT.Add( EMusicId.PauseMenu, PauseMenu );
		}
		
		/// <summary>
		/// Returns false only when the id is absent. An unassigned clip still returns true, with
		/// audioClip null.
		/// </summary>
		public bool GetAudioClip( EMusicId eMusicId, out AudioClip audioClip )
		{
			audioClip = null;
			return mAudioClipLUT.TryGetValue( eMusicId, out audioClip );
		}
	}
}
