/*
 * A help overlay. It shows when the component is enabled and shouldShowByDefault holds; a tap on it
 * closes it. Turning the component off hides it.
 */
using UnityEngine;

public class OverlayController : MonoBehaviour
{
	public bool shouldShowByDefault = true;

	[SerializeField]
	private tk2dUIItem overlay;

	void Awake()
	{
		overlay.OnClick += CloseOverlay;
	}

	void OnEnable()
	{
		if (shouldShowByDefault)
		{
			overlay.gameObject.SetActive(true);
		}
	}

	void OnDisable()
	{
		CloseOverlay();
	}

	void CloseOverlay()
	{
		overlay.gameObject.SetActive(false);
	}
}
