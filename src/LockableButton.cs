/*
 * A menu button that is open or locked. ShowButton gives the open look, with the new star while
 * CheckNewStatus() holds and the button's key (saved once it is opened) is not saved; LockButton dims the button
 * and hides the star. Taps reach it either way.
 */
using UnityEngine;

public abstract class LockableButton : MonoBehaviour
{
	const float LOCKED_ALPHA = 0.5f;

	[SerializeField]
	protected tk2dUIItem item;

	[SerializeField]
	protected GameObject starUnlock;

	public abstract bool CheckNewStatus();

	public abstract void OnButtonClicked();

	protected virtual void OnEnable()
	{
	}

	public void ShowButton()
	{
		SetAlpha(1.0f);
		starUnlock.SetActive(CheckNewStatus() && !PlayerPrefs.HasKey(name));
	}

	public void LockButton()
	{
		SetAlpha(LOCKED_ALPHA);
		starUnlock.SetActive(false);
	}

	private void SetAlpha(float alpha)
	{
		foreach (tk2dBaseSprite sprite in GetComponentsInChildren<tk2dBaseSprite>())
		{
			UtilityFunctions.AlphaSprite(sprite, alpha);
		}
		foreach (tk2dTextMesh textMesh in GetComponentsInChildren<tk2dTextMesh>())
		{
			UtilityFunctions.AlphaText(textMesh, alpha);
		}
	}
}
