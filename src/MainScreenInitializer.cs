using UnityEngine;

public class MainScreenInitializer : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Application.LoadLevel( "Login" );
	}
}
