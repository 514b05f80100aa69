/*
 * Shows a texture as a sprite sized to maxSize, with the sprite built at one pixel per unit and
 * anchored at its centre. ApplyChanges rebuilds the sprite after edits.
 */
using UnityEngine;

public class ImageInfo : MonoBehaviour 
{
	public string path;
	public Texture2D texture;
	public int zOrientation;
	public tk2dSpriteFromTexture spriteFromTexture;
	[SerializeField] private Vector2 maxSize;

	void Save()
	{
		
	}
	
	void Load( string path, int zOrientation )
	{
		
	}

	public void SetImage( Texture2D texture, int orientation )
	{
		tk2dSpriteCollectionSize size = new tk2dSpriteCollectionSize();
		size.pixelsPerMeter = 1;
		spriteFromTexture.Create( size, texture, tk2dBaseSprite.Anchor.MiddleCenter );

		Vector2 imageSize = new Vector2( spriteFromTexture.texture.width, spriteFromTexture.texture.height );
		// Each axis is scaled separately, so the aspect ratio is not kept; maxSize 400×300 with an
		// 800×300 texture gives 0.5 by 1.
		Vector2 scale = new Vector2( maxSize.x/imageSize.x, maxSize.y/imageSize.y );
		
		spriteFromTexture.GetComponent<tk2dSprite>().scale = new Vector3( scale.x, scale.y, 1 );
	}

	void ApplyChanges()
	{
		spriteFromTexture.GetComponent<tk2dSprite>().Build();
	}
}
