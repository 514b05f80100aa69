/*
 * A Unity component whose Start and Update methods are both empty.
 */
using UnityEngine;

public class CreatePlanManager : MonoBehaviour 
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
