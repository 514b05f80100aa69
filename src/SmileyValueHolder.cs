/*
 * A smiley choice on a text entry screen. A tap on it opens the positive or the negative smileys,
 * as Initialize chose; a tap on one of those shows it as the choice.
 */
using UnityEngine;

public class SmileyValueHolder : MonoBehaviour
{
	[HideInInspector]
	public string smileySpriteId = string.Empty;

	[HideInInspector]
	public tk2dSpriteCollectionData spriteCollectionData;

	[SerializeField] tk2dSprite chosenSmiley;
	[SerializeField] GameObject positiveSmileys;
	[SerializeField] GameObject negativeSmileys;

	GameObject offeredSmileys;

	void Awake()
	{
		GetComponent<tk2dUIItem>().OnClick += OnHolderPressed;

		foreach (tk2dUIItem smiley in positiveSmileys.GetComponentsInChildren<tk2dUIItem>(true))
		{
			smiley.OnClickUIItem += OnSmileyPressed;
		}
		foreach (tk2dUIItem smiley in negativeSmileys.GetComponentsInChildren<tk2dUIItem>(true))
		{
			smiley.OnClickUIItem += OnSmileyPressed;
		}
	}

	public void Initialize(bool isPositive)
	{
		offeredSmileys = isPositive ? positiveSmileys : negativeSmileys;
		positiveSmileys.SetActive(false);
		negativeSmileys.SetActive(false);
	}

	private void OnHolderPressed()
	{
		offeredSmileys.SetActive(!offeredSmileys.activeSelf);
	}

	private void OnSmileyPressed(tk2dUIItem smiley)
	{
		tk2dSprite smileySprite = smiley.GetComponentInChildren<tk2dSprite>();
		OnSmileySelected(smileySprite.CurrentSprite.name, smileySprite.Collection);
		offeredSmileys.SetActive(false);
	}

	public void OnSmileySelected(string spriteId, tk2dSpriteCollectionData collection)
	{
		smileySpriteId = spriteId;
		spriteCollectionData = collection;

		chosenSmiley.SetSprite(collection, spriteId);
		chosenSmiley.gameObject.SetActive(true);
	}
}
