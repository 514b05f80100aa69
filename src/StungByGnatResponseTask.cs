/*
 * Adds to a user input task the details shown for one gnat: name, two paragraphs, prefab and audio
 * clip.
 */
using UnityEngine;

public class StungByGnatResponseTask : UserInputActivityTask
{
	public string gNatName;
	public string gNatDescriptionParagraphOne;
	public string gNatDescriptionParagraphTwo;
	public GameObject gnatPrefab;
	public AudioClip gNatAudio;
}
