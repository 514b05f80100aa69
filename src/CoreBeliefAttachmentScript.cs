/*
 * Holds one core belief on the game object it is attached to.
 */
using UnityEngine;

public class CoreBeliefAttachmentScript : MonoBehaviour
{
	public CoreBelief coreBelief;
}
