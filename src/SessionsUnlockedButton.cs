using UnityEngine;

// Only Settings, which uses the Util namespace, reads it
namespace Util
{
	public class SessionsUnlockedButton : MonoBehaviour
	{
		public int sessionToUnlock;
	}
}
