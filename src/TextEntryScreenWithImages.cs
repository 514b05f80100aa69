/*
 * Text entry screen that also shows one sprite and a caption. Initialize sets the sprite from the
 * given collection, id and scale and moves it by an offset. SetTextField sets the caption.
 */
using UnityEngine;

public class TextEntryScreenWithImages : TextEntryScreen 
{
	public tk2dSprite sprite;

	public tk2dTextMesh spriteTextMesh;

	public virtual void Initialize(string text, System.Action previousCallback, tk2dSpriteCollectionData spriteCollectionData, string spriteId, Vector3 scale, Vector3 spriteOffset)
	{
		base.Initialize(text, previousCallback);
		SetUpSprite(spriteCollectionData, spriteId, scale, spriteOffset);
	}

	private void SetUpSprite (tk2dSpriteCollectionData data, string spriteID, Vector3 scale, Vector3 spriteOffset)
	{
		sprite.SetSprite (data, spriteID);
		sprite.scale = scale;
		Vector3 newPosition = sprite.transform.position;
		// The offset is added to the current world position, so each Initialize call moves the
		// sprite further.
		newPosition += spriteOffset;
		sprite.transform.position = newPosition;
	}

	public void SetTextField(string text)
	{
		spriteTextMesh.text = text;
		spriteTextMesh.Commit();
	}
}
