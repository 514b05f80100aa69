/*
 * A user input task carrying a sprite, by collection and id, with its scale and offset.
 */
using UnityEngine;

public class TextInputActivityTask : UserInputActivityTask
{
	public tk2dSpriteCollectionData spriteCollectionData;
	public string spriteId;
	public Vector3 spriteScale;
	public Vector3 spriteOffset;
}
