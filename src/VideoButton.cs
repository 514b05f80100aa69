/*
 * A component with no behaviour: it only holds the public flag isVideoPlaying, which starts false.
 */
using UnityEngine;

public class VideoButton : MonoBehaviour
{
	public bool isVideoPlaying;
}
