// A table of buttons: a tap selects or deselects its item and tells onButtonPressed.
using UnityEngine;
using System.Collections.Generic;

public class Table : MonoBehaviour
{
	public event System.Action<tk2dUIItem, tk2dSpriteCollectionData, bool> onButtonPressed;

	private List<tk2dUIItem> selectedItems = new List<tk2dUIItem>();

	void Awake()
	{
		foreach (tk2dUIItem item in GetComponentsInChildren<tk2dUIItem>(true))
		{
			item.OnClickUIItem += OnItemClicked;
		}
	}

	private void OnItemClicked(tk2dUIItem item)
	{
		if (!selectedItems.Remove(item))
		{
			selectedItems.Add(item);
		}

		tk2dSprite sprite = item.GetComponentInChildren<tk2dSprite>();

		if (onButtonPressed != null)
		{
			onButtonPressed(item, sprite != null ? sprite.Collection : null, selectedItems.Contains(item));
		}
	}
}
