/*
 * A task naming its screen's scene, which must match the loaded screen object's name for
 * UserInputScreenBase to find it.
 */
using UnityEngine;

public class UserInputActivityTask : ActivityTask
{
	public string sceneNameToOpen;
	public string screenTitle;
	public bool isPositive;
}
