// Stand-in for the touch-gesture plug-in's gesture, sent by name ("OnGesture") with where it began and its travel.
using UnityEngine;

public class TouchGesturesGesture
{
	public Vector2 start;
	public Vector2 direction;
}
