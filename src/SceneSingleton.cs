/*
 * Base for a MonoBehaviour that a scene holds one copy of. Instance finds that copy on first use
 * with FindObjectOfType and caches it in a static field, one per T. Subclasses get a one-time
 * teardown hook, OnSceneSingletonDestroyed, which OnDestroy calls.
 */
using UnityEngine;

public abstract class SceneSingleton<T> : MonoBehaviour where T : SceneSingleton<T>
{
    private static T sInstance = null;

    private static object _lock = new System.Object();

    private bool m_bIsObjectDestroyed = false;

    public static T Instance
    {
        get
        {
            lock (_lock)
            {
                // T is constrained to a UnityEngine.Object subclass, so this uses Unity's
                // overloaded equality: a destroyed cached instance also counts as null and
                // triggers a new search.
                if (sInstance == null)
                {
                    sInstance = (T)FindObjectOfType(typeof(T));

                    if (sInstance == null)
                    {
                        Debug.LogError("An instance of " + typeof(T) + " is should be present in the scene!");
                    }
                }

                return sInstance;
            }
        }
    }

    protected void OnDestroy()
    {
        if (m_bIsObjectDestroyed == false)
        {
            m_bIsObjectDestroyed = true;
            Debug.Log("[SceneSingleton] " + typeof(T).ToString() + ".OnDestroy()");
            OnSceneSingletonDestroyed();
        }
    }

    protected virtual void OnSceneSingletonDestroyed()
    {
        // use this method for our subclasses instead of the inherent OnDestroy()
    }
}
