/*
 * One task step: its background screen type, bound screen, tag, and the achievement reported when
 * it is passed.
 */
using UnityEngine;

[System.Serializable]
public class ActivityTask : MonoBehaviour 
{
	[SerializeField]
    public ActivityScreenTypes activityScreenType;

    [HideInInspector]
    public GameObject gameObjectUsedForScreen;

    [System.Serializable]
    public enum ScreenTag
    {
        NONE,
        BUILD_A_HIVE
    }
    [SerializeField]
	public ScreenTag screenTag;
    public TaskID completedId;
}
