/*
 * Serializable record of one session's text, activity scene, video path and game scene link.
 * sessionNumber is hidden in the inspector and set when the session is chosen.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SessionPageInfo
{
	public string sessionName;
	public string sessionDescription;
	public string sessionActivitySceneName;
	public string sessionVideoPath;
	public string gameSceneLink;
	[HideInInspector]public int sessionNumber;
}
