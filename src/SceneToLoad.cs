/*
 * Only stores a scene name as a public, inspector-editable string.
 */
using UnityEngine;

public class SceneToLoad : MonoBehaviour
{
	public string sceneToLoad;
}
