using UnityEngine;

public class GnatTrappingActivityMenuLockableButton : ActivityMenuLockableButton
{
    int previousProgress = 0;
    bool isCompletelyUnlocked = false;

    [SerializeField]
    int otherSessionToCheck = 0;

    protected override void OnEnable()
    {
        base.OnEnable();
        PlayerPrefs.Save();
    }

    // The name may change in this frame's Update, so the checks stop a frame after the progression settles
    void CheckIfUnlocked()
    {
        int progress = Singleton<SessionProgressionManager>.Instance.GetProgression();
        isCompletelyUnlocked = progress == previousProgress && progress >= otherSessionToCheck;
        previousProgress = progress;
        if (progress >= minimumSessionNumberRequired)
            starUnlock.SetActive(CheckNewStatus());
    }

    void Update()
    {
        if (!isCompletelyUnlocked)
            CheckIfUnlocked();
    }
}
