// Stand-in for Unity's remote settings service: key/values read from RemoteSettings.json in the
// working directory; Updated is raised once, on the first frame. Not the real service.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class RemoteSettings
	{
		public delegate void UpdatedEventHandler();

		public static event UpdatedEventHandler Updated;

		internal const string FILE = "RemoteSettings.json";

		static Dictionary<string, double> values = new Dictionary<string, double>();

		// ファイルを読んで更新を知らせる
		internal static void Fetch()
		{
			values.Clear();
			if(File.Exists(FILE))
			{
				foreach(JsonProperty property in JsonDocument.Parse(File.ReadAllText(FILE)).RootElement.EnumerateObject())
				{
					values[property.Name] = property.Value.GetDouble();
				}
			}
			if(Updated != null) Updated();
		}

		public static int GetInt(string key, int defaultValue)
		{
			return values.ContainsKey(key) ? (int)values[key] : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return values.ContainsKey(key) ? (float)values[key] : defaultValue;
		}
	}
}
