// Stand-in for Unity's PlayerPrefs: ints and floats kept in PlayerPrefs.txt in the working
// directory, one "int key=value" or "float key=value" a line. Not the real engine.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal const string FILE = "PlayerPrefs.txt";

		static Dictionary<string, int> ints;
		static Dictionary<string, float> floats;

		// 最初に使うときに読む
		static void load()
		{
			if(ints != null) return;
			ints = new Dictionary<string, int>();
			floats = new Dictionary<string, float>();
			if(!File.Exists(FILE)) return;
			foreach(string line in File.ReadAllLines(FILE))
			{
				int space = line.IndexOf(' ');
				int equal = line.IndexOf('=');
				if(space < 0 || equal < space) continue;
				string key = line.Substring(space + 1, equal - space - 1);
				string value = line.Substring(equal + 1);
				if(line.StartsWith("int ")) ints[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else floats[key] = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}

		// セットのたびに書く
		static void save()
		{
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> pair in ints) lines.Add("int " + pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
			foreach(KeyValuePair<string, float> pair in floats) lines.Add("float " + pair.Key + "=" + pair.Value.ToString("R", CultureInfo.InvariantCulture));
			File.WriteAllLines(FILE, lines);
		}

		public static int GetInt(string key)
		{
			load();
			return ints.ContainsKey(key) ? ints[key] : 0;
		}

		public static float GetFloat(string key)
		{
			load();
			return floats.ContainsKey(key) ? floats[key] : 0;
		}

		public static void SetInt(string key, int value)
		{
			load();
			ints[key] = value;
			// Each set rewrites the file at once. Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			save();
		}

		public static void SetFloat(string key, float value)
		{
			load();
			floats[key] = value;
			save();
		}
	}
}
