using UnityEngine;

public class SessionSelection : MonoBehaviour 
{
	public SessionPageInfo sessionPageInfo;

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad( gameObject );
	}
}
