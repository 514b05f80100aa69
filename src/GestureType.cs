/// <summary>
/// Gesture kinds valued as distinct powers of two: 1, 2, 4, 8, 16.
/// </summary>
public enum GestureType
{
	Swipe = 1,
	DoubleSwipe,
	TrippleSwipe = 4,
	Pinch = 8,
	Tap = 0x10,
}
