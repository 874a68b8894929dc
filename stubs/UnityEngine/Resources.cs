// Stand-in for Unity's Resources: a file under Resources/ next to the program loads as a
// TextAsset; any other path is a prefab and loads as a blank placeholder GameObject.
// Not the real engine.
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Path.GetFileName(path);
			if(Directory.Exists(folder))
			{
				foreach(string found in Directory.GetFiles(folder, file + ".*"))
				{
					if(Path.GetFileNameWithoutExtension(found) != file) continue;
					TextAsset asset = new TextAsset();
					asset.name = file;
					asset.text = File.ReadAllText(found);
					return asset;
				}
			}
			return new GameObject(file, false);
		}

		public static Object Load(string path, System.Type type)
		{
			return Load(path);
		}

		public static void UnloadAsset(Object asset)
		{
		}
	}
}
