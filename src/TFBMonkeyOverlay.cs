/*
 * Writes a log message whenever this object is enabled or disabled.
 */
using UnityEngine;

public class TFBMonkeyOverlay : MonoBehaviour {

	[SerializeField] GameObject tfbMonkeyOverlay;

	void OnEnable()
	{
		Debug.Log("Enabled");
	}

	void OnDisable()
	{
		Debug.Log("Disabled");
	}
}
