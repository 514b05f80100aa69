/*
 * Follows the same lock and click behaviour as the gnat-trapping lockable button, except that the
 * name suffix also needs gnat-trapping progress of at least minimumProgressToUse10Gnats.
 */
using UnityEngine;

public class GnatTrappingSubMenuLockableButton : LockableButton
{
    [SerializeField]
    PlayerPrefsManager.gnatTrappingProgress minimumProgressRequiredToUseButton;

    [SerializeField]
    PlayerPrefsManager.gnatTrappingProgress minimumProgressToUse10Gnats;

    bool nameChanged;

    protected override void OnEnable()
    {
        // nameChanged stops repeated enables from stacking the suffix, and because the suffix is
        // appended to the name, clicks after it record the suffixed name in PlayerPrefs.
        if(Singleton<SessionProgressionManager>.Instance.GetProgression() >= 2 && !nameChanged && PlayerPrefsManager.GetGnatTrappingCurrentProgress() >= minimumProgressToUse10Gnats)
        {
            nameChanged = true;
            name += "10Gnats";
        }

        // A locked button has its item disabled.
        item.enabled = PlayerPrefsManager.GetGnatTrappingCurrentProgress() >= minimumProgressRequiredToUseButton;
        if (item.enabled)
            ShowButton();
        else
            LockButton();

        item.OnClick += OnButtonClicked;
    }

    public override bool CheckNewStatus()
    {
        return true;
    }

    public override void OnButtonClicked()
    {
        if (!PlayerPrefs.HasKey(name))
        {
            PlayerPrefs.SetString(name, string.Empty);
            PlayerPrefs.Save();
            starUnlock.SetActive(false);
        }
    }
}
