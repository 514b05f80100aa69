/*
 * A user input task that carries text, an image and a voice-over clip.
 */
using UnityEngine;

public class ImageAndTextTask : UserInputActivityTask
{
	public string text;
	public Texture2D texture;
	public AudioClip voiceOver;
}
