/*
 * Shows an activity button as usable or locked, depending on whether session progression has
 * reached a required number. It sends clicks either to the activities menu or to a locked-message
 * prompt. A PlayerPrefs key named after the game object records that the unlocked button has been
 * clicked at least once.
 */
using UnityEngine;
using System.Collections;
using RALNEDEX.Audio;

public class ActivityMenuLockableButton : LockableButton
{
    [SerializeField] protected int minimumSessionNumberRequired;
    [SerializeField] string lockedButtonText;

    [SerializeField] GameObject lockedButtonPrompt;
	
	[SerializeField] tk2dTextMesh lockedButtonTextMesh;

    [SerializeField] ActivitiesMenu activitiesMenu;
	
	

    /// <summary>
    /// Reports the button as new until its first unlocked click stores a key under the object's
    /// name.
    /// </summary>
    public override bool CheckNewStatus()
    {
        if (!PlayerPrefs.HasKey(name))
        {
            return true;
        }
        return false;
    }


    protected override void OnEnable()
    {        
        if (Singleton<SessionProgressionManager>.Instance.GetProgression() >= minimumSessionNumberRequired)
        {
            ShowButton();
            item.OnClick += OnButtonClicked;
        }
        else
        {
            LockButton();
            item.OnClick += OnLockedButtonClicked;
        }
        PlayerPrefs.Save();
    }

    void OnDisable()
    {
        // Both handlers are removed because OnEnable subscribed only one of them, and removing a
        // handler that was never added does nothing.
        item.OnClick -= OnButtonClicked;
        item.OnClick -= OnLockedButtonClicked;
    }

    protected void OnLockedButtonClicked()
    {
        lockedButtonPrompt.SetActive(true);
        lockedButtonTextMesh.text = lockedButtonText;
        lockedButtonTextMesh.Commit();

    }

    public override void OnButtonClicked()
    {

        if (!PlayerPrefs.HasKey(name))
        {
            PlayerPrefs.SetString(name, string.Empty);
            PlayerPrefs.Save();
        }

        starUnlock.SetActive(false);

        activitiesMenu.OnActivityButtonClicked(item);
    }



    IEnumerator CheckIfUnlocked()
    {
        while (true)
        {
			yield return 0;
        }
        
    }

}
