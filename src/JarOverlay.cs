// The jar shown on a summary screen, holding its gnat and sticker.
using UnityEngine;

public class JarOverlay : MonoBehaviour
{
	[SerializeField] tk2dSprite gnatSprite;
	[SerializeField] tk2dSprite stickerSprite;

	private string gnatName;

	public void Initialize(string spriteName, string stickerSpriteID)
	{
		gnatName = spriteName;

		gnatSprite.SetSprite(spriteName);
		stickerSprite.SetSprite(stickerSpriteID);
		gameObject.SetActive(true);
	}

	public string GetGnatName()
	{
		return gnatName;
	}
}
