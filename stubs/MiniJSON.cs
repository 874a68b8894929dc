// Stand-in for the MiniJSON parser (MiniJSON_Old.Json): hands on to System.Text.Json and gives
// Dictionary<string,object>, List<object>, string, long or double, bool or null; null for text
// that is not JSON.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON_Old
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try
			{
				using(JsonDocument document = JsonDocument.Parse(json))
				{
					return convert(document.RootElement);
				}
			}
			catch(JsonException)
			{
				return null;
			}
		}

		// JSONの要素をただの値にする
		static object convert(JsonElement element)
		{
			switch(element.ValueKind)
			{
				case JsonValueKind.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach(JsonProperty property in element.EnumerateObject()) dic[property.Name] = convert(property.Value);
				return dic;

				case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach(JsonElement item in element.EnumerateArray()) list.Add(convert(item));
				return list;

				case JsonValueKind.String:
				return element.GetString();

				case JsonValueKind.Number:
				long number;
				if(element.TryGetInt64(out number)) return number;
				return element.GetDouble();

				case JsonValueKind.True:
				return true;

				case JsonValueKind.False:
				return false;
			}
			return null;
		}
	}
}
