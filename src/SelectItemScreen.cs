/*
 * Shows a chosen item for confirmation. The item's sprite and label are copied onto a confirmation
 * panel, which then replaces the selection panel. If the item is one of isFoodOptions, it also
 * sets the taste flag on the linked SensoryExploration. Rejecting the choice clears that flag
 * again.
 */
using UnityEngine;

public class SelectItemScreen : MonoBehaviour
{
    [SerializeField]
    GameObject itemSelectionScreen;
    [SerializeField]
    GameObject confirmChoiceScreen;
    [SerializeField]
    tk2dSprite confirmChoiceSelectedSprite;
    [SerializeField]
    tk2dTextMesh confirmChoiceSelectedText;
    public tk2dUIItem[] isFoodOptions;
    [SerializeField]
    SensoryExploration sensortExploration;

    void OnItemSelected(tk2dUIItem item)
    {
        // The sprite is looked up only under the item's first child, so each option must keep its
        // sprite beneath child 0.
        tk2dSprite sprite = item.transform.GetChild(0).GetComponentInChildren<tk2dSprite>();
        tk2dTextMesh text = item.GetComponentInChildren<tk2dTextMesh>();

        confirmChoiceSelectedSprite.SetSprite(sprite.spriteId);
        confirmChoiceSelectedText.text = text.text;
        confirmChoiceSelectedText.Commit();
		
		foreach(tk2dUIItem i in isFoodOptions)
		{
			if(item == i)
			{
				sensortExploration.isTasteScreenEnabled = true;
			}
		}
		
        itemSelectionScreen.SetActive(false);
        confirmChoiceScreen.SetActive(true);
    }

    void OnNoButtonPressed()
    {
        itemSelectionScreen.SetActive(true);
        confirmChoiceScreen.SetActive(false);
		sensortExploration.isTasteScreenEnabled = false;
    }
}
