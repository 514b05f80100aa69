// A user's answer to a gnat met while spotting gnats.
public enum Gnat_Response
{
	POSITIVE,
	NEGATIVE,
	MAYBE,
}
