using UnityEngine;

public class SprialRotator : MonoBehaviour 
{
	public float speed = 300;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate( 0, 0, -speed * Time.deltaTime );
	}
}
