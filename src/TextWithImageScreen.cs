/*
 * Shows an image, plays audio and shows a description. Initialize builds the sprite from the given
 * texture at one pixel per world unit, anchored at its centre, then sets the audio button's clip
 * and the description text.
 */
using UnityEngine;

public class TextWithImageScreen : UserInputScreenBase 
{
	[SerializeField] tk2dSpriteFromTexture spriteFromTexture;
	[SerializeField] tk2dTextMesh textMesh;
	[SerializeField] PlayAudioButton audioButton;

	public void Initialize(string text, System.Action previousCallback, string description, Texture2D texture, AudioClip audioClip)
	{
		base.Initialize (text, previousCallback);

		tk2dSpriteCollectionSize size = new tk2dSpriteCollectionSize();
		size.pixelsPerMeter = 1.0f;
		spriteFromTexture.Create(size, texture, tk2dBaseSprite.Anchor.MiddleCenter);

		audioButton.clipToPlay = audioClip;

		textMesh.text = description;
		textMesh.Commit();
	}
}
