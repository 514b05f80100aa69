/*
 * Holds a sprite animator reference and an empty button-press handler.
 */
using UnityEngine;

public class AnimationButton : MonoBehaviour
{
	[SerializeField] tk2dSpriteAnimator spriteAnimator;
	
	void OnButtonPressed()
	{
		
	}
}
