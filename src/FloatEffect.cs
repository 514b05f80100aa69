/*
 * Bobs the object up and down between StartLocY - MinDistance and StartLocY + MaxDistance,
 * reversing direction at each bound. It starts moving down.
 */
using UnityEngine;

public class FloatEffect : MonoBehaviour
{
	private bool floatingup;
	private float StartLocY;

	public float MaxDistance;
	public float MinDistance;
	public float speed;

	private float speedRangeFactor = 0.3f;

	// Use this for initialization
	private void Start()
	{
		StartLocY = gameObject.transform.position.y;
		floatingup = false;
		// Each instance gets its own random speed between 0.3 and about 3.33 times the inspector
		// value; a speed of 1 gives 0.3 to 3.33.
		speed = Random.Range(speed * speedRangeFactor, speed / speedRangeFactor);
	}
	
	// Update is called once per frame
	private void Update()
	{
		if(gameObject.activeSelf)
		{
			if( floatingup )
			{
				floatup();
			}
			else
			{
				floatdown();
			}
		}
	}
	
	private void floatup()
	{
		transform.Translate( Vector3.up * speed * Time.deltaTime );
		if( transform.position.y >= StartLocY + MaxDistance )
		{
			floatingup = false;
		}
	}
	
	private void floatdown()
	{
		transform.Translate( -Vector3.up * speed * Time.deltaTime );
		if( transform.position.y <= StartLocY - MinDistance )
		{
			floatingup = true;
		}
		
	}
}
