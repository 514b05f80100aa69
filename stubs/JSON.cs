// Stand-in for the JSON parser class used by the access-code screens: JsonDecode gives Hashtable, ArrayList,
// double, bool, string or null, parsed by System.Text.Json (through the MiniJSON stand-in's Convert).
using System.Text.Json;

public static class JSON
{
	public static object JsonDecode(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
			return MiniJSON.Json.Convert(document.RootElement, true);
	}
}
