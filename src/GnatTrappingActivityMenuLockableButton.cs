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

    void CheckIfUnlocked()
    {

    }

    void Update()
    {
        if (!isCompletelyUnlocked)
            CheckIfUnlocked();
    }
}
