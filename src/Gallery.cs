/*
 * Builds a browsable gallery of gnat entries, with the unlocked range set by saved trapping
 * progress, and shows one entry at a time in an info window. Awake reads the progress from
 * PlayerPrefsManager. With no progress, both sets are dimmed and made untappable. With partial
 * progress, only the second set is dimmed and the first padlocks are hidden. At or past the
 * ten-gnat milestone, the second set is shown, every padlock is hidden and the second set's
 * entries are added to the browse list. Tapping a table item finds its index in that list, and
 * horizontal swipes then step backwards or forwards through it, wrapping at either end.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gallery : MonoBehaviour
{
    [SerializeField]
    private Table table;

    [SerializeField]
    private tk2dSpriteCollectionData spriteCollectionData;

    [SerializeField]
    private GameObject[] firstPadLocks;

    [SerializeField]
    private GameObject[] secondPadLocks;

    [SerializeField]
    private GnatGalleryDefinition[] firstSet;

    [SerializeField]
    private GnatGalleryDefinition[] secondSet;

    [SerializeField]
    private GnatInfoWindow gnatInfoWindow;

    [SerializeField]
    private float tapTolerance;

    /// <summary>
    /// Ordered list used for swipe navigation. It always starts with firstSet, and secondSet is
    /// appended only when unlocked, so swiping never reaches a locked entry.
    /// </summary>
    List<GnatGalleryDefinition> activeGnatDefinitions = new List<GnatGalleryDefinition>();

    /// <summary>
    /// Index into activeGnatDefinitions of the entry currently shown.
    /// </summary>
    int activeGnat;

    GnatGalleryDefinition activeGnatDefinition;

    void Awake()
    {
        activeGnatDefinitions.AddRange(firstSet);
        PlayerPrefsManager.gnatTrappingProgress progress = PlayerPrefsManager.GetGnatTrappingCurrentProgress();

        Debug.Log("PRog: " + progress);

        // Progress compares as an enum value; zero or below means nothing has been trapped yet.
        if (progress > 0)
        {
            print(progress);
            if (progress >= PlayerPrefsManager.gnatTrappingProgress.SPOT_A_GNAT_COMPLETED_10_GNATS)
            {
                for (int i = 0; i < secondSet.Length; i++)
                {
                    secondSet[i].gameObject.SetActive(true);
                }

                for (int i = 0; i < secondPadLocks.Length; i++)
                {
                    secondPadLocks[i].SetActive(false);
                }

                for (int i = 0; i < firstPadLocks.Length; i++)
                {
                    firstPadLocks[i].SetActive(false);
                }

                activeGnatDefinitions.AddRange(secondSet);
            }
            else
            {
                FadeSet(secondSet);
                for (int i = 0; i < firstPadLocks.Length; i++)
                {
                    firstPadLocks[i].SetActive(false);
                }
            }
        }
        else
        {
            FadeSet(firstSet);
            FadeSet(secondSet);
        }
    }

    /// <summary>
    /// Dims each entry in the set to half alpha and disables its collider so it cannot be tapped.
    /// Only the first tk2dSprite found in its children gets the tint.
    /// </summary>
    void FadeSet(GnatGalleryDefinition[] set)
    {
        for (int i = 0; i < set.Length; i++)
        {
            set[i].GetComponentInChildren<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
            set[i].GetComponent<Collider>().enabled = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        table.onButtonPressed += OnTableButtonPressed;
        AppManager.HideLoadingScreen();
    }

    void OnTableButtonPressed(tk2dUIItem item, tk2dSpriteCollectionData data, bool itemIsSelected)
    {
        // The definition comes from the pressed item's own GameObject. A null result is only
        // logged and is still passed on to the info window.
        activeGnatDefinition = (GnatGalleryDefinition)item.GetComponent(typeof(GnatGalleryDefinition));
        if (activeGnatDefinition == null)
        {
            Debug.Log("No definition");
        }

        // Stays 0 when the tapped definition is not in the browse list, so swiping then continues
        // from the first entry.
        activeGnat = 0;
        for (int i = 0; i < activeGnatDefinitions.Count; i++)
        {
            if (activeGnatDefinition == activeGnatDefinitions[i])
            {
                activeGnat = i;
            }
        }

        LoadGnatInfoWindow();
    }

    void LoadGnatInfoWindow()
    {
        gnatInfoWindow.gameObject.SetActive(true);
        gnatInfoWindow.Initialise(activeGnatDefinition);
    }

    /// <summary>
    /// Wraps to the last entry: with 5 entries, index 0 becomes 4.
    /// </summary>
    void loadPrevGNAT()
    {
        activeGnat--;
        if (activeGnat < 0)
        {
            activeGnat = activeGnatDefinitions.Count - 1;
        }
        
        activeGnatDefinition = activeGnatDefinitions[activeGnat];
        LoadGnatInfoWindow();
    }

    /// <summary>
    /// Wraps to the first entry: with 5 entries, index 4 becomes 0.
    /// </summary>
    void loadNextGNAT()
    {
        activeGnat++;
        if (activeGnat >= activeGnatDefinitions.Count)
        {
            activeGnat = 0;
        }

        activeGnatDefinition = activeGnatDefinitions[activeGnat];
        LoadGnatInfoWindow();
    }

    /// <summary>
    /// Only the horizontal part of the normalised swipe is used, and it must exceed tapTolerance,
    /// so short or mostly vertical moves are ignored. For example, a direction of (0.8, 0.6) with a
    /// tolerance of 0.5 is a rightward swipe and loads the previous entry.
    /// </summary>
    private void OnGesture(TouchGesturesGesture gesture)
    {
        Debug.Log("Start: " + gesture.start.ToString());
        Debug.Log("Travelling: " + gesture.direction.ToString());

        Vector3 direction = gesture.direction.normalized;
        Debug.Log("Travelling: " + direction);

        if (Mathf.Abs(direction.x) > tapTolerance)
        {
            if (direction.x > 0)
                loadPrevGNAT();
            else
                loadNextGNAT();
        }
    }
}
