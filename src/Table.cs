// A table of buttons: a tap tells onButtonPressed of its item.
using UnityEngine;

public class Table : MonoBehaviour
{
	public event System.Action<tk2dUIItem, tk2dSpriteCollectionData, bool> onButtonPressed;

	void Awake()
	{
		foreach (tk2dUIItem item in GetComponentsInChildren<tk2dUIItem>(true))
		{
			item.OnClickUIItem += OnItemClicked;
		}
	}

	private void OnItemClicked(tk2dUIItem item)
	{
		tk2dSprite sprite = item.GetComponentInChildren<tk2dSprite>();

		if (onButtonPressed != null)
		{
			onButtonPressed(item, sprite != null ? sprite.Collection : null, true);
		}
	}
}
