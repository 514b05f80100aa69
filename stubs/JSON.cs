// Stand-in for the JSON parser class used by the access-code screens: JsonDecode gives Hashtable, ArrayList,
// double, bool, string or null, parsed by System.Text.Json.
using System.Collections;
using System.Text.Json;

public static class JSON
{
	public static object JsonDecode(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
			return Convert(document.RootElement);
	}

	static object Convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject())
					table[property.Name] = Convert(property.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(Convert(item));
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
