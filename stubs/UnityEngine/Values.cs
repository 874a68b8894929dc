// Stand-in for Unity's plain value types and static services: vectors, Mathf, Random, Time, Debug,
// Application, QualitySettings, SystemInfo, Handheld. Not the real engine.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}
	}

	public static class Mathf
	{
		public static float Sin(float f)
		{
			return (float)System.Math.Sin(f);
		}

		public static float Cos(float f)
		{
			return (float)System.Math.Cos(f);
		}

		public static float Sqrt(float f)
		{
			return (float)System.Math.Sqrt(f);
		}

		public static bool Approximately(float a, float b)
		{
			return System.Math.Abs(a - b) < 0.000001f;
		}
	}

	public static class Random
	{
		internal static System.Random random = new System.Random();

		// 整数は最大値を含まない
		public static int Range(int min, int max)
		{
			if(max <= min) return min;
			return random.Next(min, max);
		}

		// 小数は最大値を含む
		public static float Range(float min, float max)
		{
			return min + (max - min) * (random.Next(0, 16777217) / 16777216f);
		}
	}

	public static class Time
	{
		// 1フレームは1/60秒
		public static float deltaTime = 1 / 60f;
		public static float time = 0;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static int targetFrameRate;

		// 機械のネットワークが上がっていなければつながらない
		public static NetworkReachability internetReachability
		{
			get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static void OpenURL(string url)
		{
			System.Console.WriteLine("[url] " + url);
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "stand-in";
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			System.Console.WriteLine("[vibrate]");
		}
	}
}
