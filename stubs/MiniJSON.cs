// Stand-in for MiniJSON: Json.Serialize / Deserialize handed on to System.Text.Json, with MiniJSON's types
// (Dictionary<string, object>, List<object>, string, bool, null, whole numbers as long, others as double).
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize(obj);
		}

		public static object Deserialize(string json)
		{
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
					return Convert(document.RootElement, false);
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		// With hashtables, the JSON class's types: Hashtable, ArrayList and every number as double.
		internal static object Convert(JsonElement element, bool hashtables)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					IDictionary dictionary = hashtables ? new Hashtable() : new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						dictionary[property.Name] = Convert(property.Value, hashtables);
					return dictionary;
				case JsonValueKind.Array:
					IList list = hashtables ? new ArrayList() : new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						list.Add(Convert(item, hashtables));
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					if (!hashtables && element.TryGetInt64(out whole))
						return whole;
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
}
