/*
 * Base for a manager that the app holds one copy of. Instance finds the scene's T, or makes an
 * object holding one, and calls Init() on it once.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));

				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}

				instance.Init();
			}

			return instance;
		}
	}

	public virtual void Init()
	{
	}

	public virtual void Reset()
	{
	}
}
