/*
 * Renames its GameObject every frame once session progression reaches 2 or more.
 */
using UnityEngine;

public class GnatTrappingActivityMenuNameChanger : MonoBehaviour
{
    private void Update()
    {
        if (Singleton<SessionProgressionManager>.Instance.GetProgression() >= 2)
            this.name = "GnatTrappingActivityButton10";
    }
}
