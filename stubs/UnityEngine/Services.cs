// Stand-in for Unity's WWW (members only: the game does not use a server), Unity Analytics
// (prints each event) and UnityEngine.UI.Image (fillAmount). Not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW : System.IDisposable
	{
		public string text = string.Empty;
		public string error;
		public bool isDone;
		public float progress;

		public void Dispose()
		{
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			System.Console.WriteLine("[analytics] " + customEventName + " " + string.Join(",", eventData.Keys));
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount;
	}
}
