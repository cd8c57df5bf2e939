// Stand-in for FullSerializer's fsJsonParser: JSON text to an fsData tree.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace FullSerializer
{
	public static class fsJsonParser
	{
		// Throws on text that is not JSON.
		public static fsData Parse(string input)
		{
			try
			{
				using (JsonDocument document = JsonDocument.Parse(input ?? ""))
					return Convert(document.RootElement);
			}
			catch (JsonException e)
			{
				throw new Exception("Bad JSON: " + e.Message, e);
			}
		}

		static fsData Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, fsData> dictionary = new Dictionary<string, fsData>();
					foreach (JsonProperty property in element.EnumerateObject())
						dictionary[property.Name] = Convert(property.Value);
					return new fsData(dictionary);
				case JsonValueKind.Array:
					List<fsData> list = new List<fsData>();
					foreach (JsonElement item in element.EnumerateArray())
						list.Add(Convert(item));
					return new fsData(list);
				case JsonValueKind.String:
					return new fsData(element.GetString());
				case JsonValueKind.Number:
					long integer;
					if (element.TryGetInt64(out integer))
						return new fsData(integer);
					return new fsData(element.GetDouble());
				case JsonValueKind.True:
					return new fsData(true);
				case JsonValueKind.False:
					return new fsData(false);
				default:
					return new fsData(null);
			}
		}
	}
}
