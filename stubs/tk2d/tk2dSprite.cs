// Stand-in for 2D Toolkit (tk2d) sprites and text: blank art, sprites hold a collection and a sprite id, text meshes hold text.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprites hold a collection's name list and an index into it, and text meshes hold their text and
/// colour; nothing is drawn.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);

	/// <summary>
	/// Does nothing here, while tk2d's Commit rebuilds the text mesh.
	/// </summary>
	public void Commit()
	{
	}
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string spriteCollectionName;
	public List<string> spriteNames = new List<string>();
}

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionSize
{
	public float pixelsPerMeter = 100;
}

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { MiddleCenter }

	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = new Vector3(1, 1, 1);

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return new tk2dSpriteDefinition { name = Collection.spriteNames[spriteId] }; }
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public bool SetSprite(string spriteName)
	{
		return SetSprite(Collection, spriteName);
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		int id = newCollection.spriteNames.IndexOf(spriteName);
		if (id < 0)
		{
			Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
			return false;
		}
		Collection = newCollection;
		spriteId = id;
		return true;
	}

	public void Build()
	{
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture2D texture;

	public void Create(tk2dSpriteCollectionSize spriteCollectionSize, Texture2D texture, tk2dBaseSprite.Anchor anchor)
	{
		this.texture = texture;
		if (GetComponent<tk2dSprite>() == null)
			gameObject.AddComponent<tk2dSprite>();
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
}
