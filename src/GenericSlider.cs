/*
 * Puts a tab on a tk2d scrollbar at a given percentage, makes it the bar's thumb, and keeps its
 * label in step with the bar. EnableTab must run before OnScroll, because OnScroll writes to the
 * text mesh that EnableTab stores; the scrollbar is found once in Awake.
 */
using UnityEngine;

public class GenericSlider : MonoBehaviour
{
    [SerializeField]
    private GameObject tab;

    private tk2dUIScrollbar scrollBar;

    private tk2dTextMesh activeTextMesh;

    public void Awake()
    {
        scrollBar = (tk2dUIScrollbar)gameObject.GetComponent(typeof(tk2dUIScrollbar));

        if (scrollBar == null) { Debug.LogWarning("No scrollbar located"); }
    }

    public void EnableTab(int percentage)
    {
        tab.SetActive(true);

        activeTextMesh = tab.GetComponentInChildren<tk2dTextMesh>();
        activeTextMesh.text = percentage.ToString() + "%";
        activeTextMesh.Commit();

        float value = percentage / 100f;
        // At 50 percent, with a bar length of 10 and a thumb length of 2, this gives -4, which is
        // then negated so the tab sits 4 units along.
        float thumbPosition = -(scrollBar.scrollBarLength - scrollBar.thumbLength) * value;
        Vector3 reset = tab.transform.localPosition;
        reset.x = -thumbPosition;
        tab.transform.localPosition = reset;

        scrollBar.ThumbBtn = tab.GetComponent<tk2dUIItem>();
        scrollBar.thumbTransform = tab.transform;
        scrollBar.Value = value;
    }

    void OnScroll()
    {
        int roundedValue = Mathf.RoundToInt(scrollBar.Value * 100);

        activeTextMesh.text = roundedValue.ToString() + "%";
        activeTextMesh.Commit();
    }

    public int GetPercentageFromScrollbar()
    {
        return Mathf.RoundToInt(scrollBar.Value * 100);
    }
}
