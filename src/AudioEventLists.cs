/*
 * Holds inspector-assigned lists of EAudioEvent values, grouped by moment: game and level loads,
 * level failure, one- to three-star completion, and per-character actions. Each property returns
 * the field's list itself, so a caller that adds or removes events changes what every other reader
 * of that property sees.
 */
using UnityEngine;
using System.Collections.Generic;
using RALNEDEX.Audio;


public class AudioEventLists : MonoBehaviour 
{
	/// <summary>
	/// The field is null in code; its contents come from the inspector.
	/// </summary>
	[SerializeField]
	List<EAudioEvent> m_GameLoadedSounds = null;
	public List<EAudioEvent> GameLoadedSounds
	{
		get { return m_GameLoadedSounds; }
	}

	[SerializeField]
	List<EAudioEvent> m_LevelLoadedSounds = null;
	public List<EAudioEvent> LevelLoadedSounds
	{
		get { return m_LevelLoadedSounds; }
	}

	[SerializeField]
	List<EAudioEvent> m_LevelFailedSounds = null;
	public List<EAudioEvent> LevelFailedSounds
	{
		get { return m_LevelFailedSounds; }
	}

	/// <summary>
	/// There are three separate completion lists, one per star count, and nothing here chooses
	/// between them.
	/// </summary>
	[SerializeField]
	List<EAudioEvent> m_LevelCompleteOneStarSounds = null;
	public List<EAudioEvent> LevelCompleteOneStarSounds
	{
		get { return m_LevelCompleteOneStarSounds; }
	}

	[SerializeField]
	List<EAudioEvent> m_LevelCompleteTwoStarSounds = null;
	public List<EAudioEvent> LevelCompleteTwoStarSounds
	{
		get { return m_LevelCompleteTwoStarSounds; }
	}

	[SerializeField]
	List<EAudioEvent> m_LevelCompleteThreeStarSounds = null;
	public List<EAudioEvent> LevelCompleteThreeStarSounds
	{
		get { return m_LevelCompleteThreeStarSounds; }
	}

	[SerializeField]
	List<EAudioEvent> m_PixieActionSounds = null;
	public List<EAudioEvent> PixieActionSounds
	{
		get { return m_PixieActionSounds; }
	}

	[SerializeField]
	List<EAudioEvent> m_DawnActionSounds = null;
	public List<EAudioEvent> DawnActionSounds
	{
		get { return m_DawnActionSounds; }
	}

	[SerializeField]
	List<EAudioEvent> m_ChristianActionSounds = null;
	public List<EAudioEvent> ChristianActionSounds
	{
		get { return m_ChristianActionSounds; }
	}
}
