/// <summary>
/// Five screen kinds, numbered 0 through 4 in declaration order.
/// </summary>
public enum ActivityScreenTypes
{
	SITUATION,
	THOUGHTS,
	FEELINGS,
	BEHAVIOUR,
	NORMAL,
}
