/*
 * Shows up to two percentage tabs, positive and negative, on one tk2d scrollbar, each placed along
 * the bar at its percentage and labelled. A tab becomes the draggable thumb only while the other
 * tab is inactive, so once both are shown the scrollbar has no thumb. OnScroll relabels whichever
 * tab was enabled last, and GetPercentageFromScrollbar reads the bar's value back as a rounded
 * percentage.
 */
using UnityEngine;

public class GnatSwattingSlider : MonoBehaviour
{
    [SerializeField]
    private GameObject positiveTab;

    [SerializeField]
    private GameObject negativeTab;

    private tk2dUIScrollbar scrollBar;

    private tk2dTextMesh activeTextMesh;

    public void Awake()
    {
        GetScrollBar();
    }

    /// <summary>
    /// Fetches the scrollbar only while it is still unset, so the Enable methods can run before
    /// Awake and still find it; a missing scrollbar is only logged.
    /// </summary>
    void GetScrollBar()
    {
        if (scrollBar == null)
        {
            scrollBar = (tk2dUIScrollbar)gameObject.GetComponent(typeof(tk2dUIScrollbar));

            if (scrollBar == null) { Debug.LogWarning("No scrollbar located"); }
        }
    }

    public void EnablePositiveTab(int percentage)
    {
        GetScrollBar();

        positiveTab.SetActive(true);

        activeTextMesh = positiveTab.GetComponentInChildren<tk2dTextMesh>();
        activeTextMesh.text = percentage.ToString() + "%";
        activeTextMesh.Commit();

        float value = percentage / 100f;
        // At 25 percent on a bar 8 long with a thumb 2 long, this gives -1.5, which is negated so
        // the tab sits 1.5 units in.
        float thumbPosition = -(scrollBar.scrollBarLength - scrollBar.thumbLength) * value;
        Vector3 reset = positiveTab.transform.localPosition;
        reset.x = -thumbPosition;
        positiveTab.transform.localPosition = reset;

		// don't let the bar slide around when selecting slide
        if (negativeTab.activeSelf)
        {
            scrollBar.ThumbBtn = null;
            scrollBar.thumbTransform = null;
        }
        else
        {
            scrollBar.ThumbBtn = positiveTab.GetComponent<tk2dUIItem>();
            scrollBar.thumbTransform = positiveTab.transform;
        }
        scrollBar.Value = value;
    }

    public void EnableNegativeTab(int percentage)
    {
        GetScrollBar();

        negativeTab.SetActive(true);

        activeTextMesh = negativeTab.GetComponentInChildren<tk2dTextMesh>();
        activeTextMesh.text = percentage.ToString() + "%";
        activeTextMesh.Commit();

        float value = percentage / 100f;
        float thumbPosition = -(scrollBar.scrollBarLength - scrollBar.thumbLength) * value;
        Vector3 reset = negativeTab.transform.localPosition;
        reset.x = -thumbPosition;
        negativeTab.transform.localPosition = reset;

        // Mirrors the positive case: a negative tab shown after the positive one is placed and
        // labelled but not made draggable.
        if (positiveTab.activeSelf)
        {
            scrollBar.ThumbBtn = null;
            scrollBar.thumbTransform = null;
        }
        else
        {
            scrollBar.ThumbBtn = negativeTab.GetComponent<tk2dUIItem>();
            scrollBar.thumbTransform = negativeTab.transform;
        }
        scrollBar.Value = value;
    }

    void OnScroll()
    {
        int roundedValue = Mathf.RoundToInt(scrollBar.Value * 100);

        // Only the label of the most recently enabled tab follows the scroll.
        activeTextMesh.text = roundedValue.ToString() + "%";
        activeTextMesh.Commit();
    }

    public int GetPercentageFromScrollbar()
    {
        return Mathf.RoundToInt(scrollBar.Value * 100);
    }
}
