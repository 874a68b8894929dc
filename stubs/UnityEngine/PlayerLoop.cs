// Stand-in for Unity's player loop: Awake and Start on every component of the scene, then per
// frame: touches, Update, due Invokes, coroutines, LateUpdate. Not the real engine.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		static int frame_count = 0;

		// シーンの表示中のスクリプトたち
		static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject go in GameObject.all())
			{
				if(!go.activeInHierarchy) continue;
				foreach(Component component in go.components.ToArray())
				{
					// Unity also skips scripts whose enabled flag is off. This stub has no such
					// flag.
					if(component is MonoBehaviour) list.Add((MonoBehaviour)component);
				}
			}
			return list;
		}

		// スクリプトのメソッドがあれば呼ぶ
		internal static void Send(string method_name, params object[] args)
		{
			foreach(MonoBehaviour behaviour in behaviours())
			{
				MethodInfo method = behaviour.GetType().GetMethod(method_name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if(method != null && method.GetParameters().Length == args.Length) method.Invoke(behaviour, args);
			}
		}

		// 起動
		internal static void Begin()
		{
			Send("Awake");
			Send("Start");
		}

		// 1フレーム進める（タッチはその前にInputに置いておく）
		internal static void Frame()
		{
			Time.time += Time.deltaTime;
			frame_count++;
			if(frame_count == 1) RemoteSettings.Fetch();

			Send("Update");

			foreach(KeyValuePair<float, KeyValuePair<MonoBehaviour, string>> invoke in MonoBehaviour.invokes.ToArray())
			{
				if(invoke.Key > Time.time) continue;
				MonoBehaviour.invokes.Remove(invoke);
				// GetMethod finds only public methods, while Unity's Invoke also calls private
				// ones.
				invoke.Value.Key.GetType().GetMethod(invoke.Value.Value).Invoke(invoke.Value.Key, null);
			}

			foreach(IEnumerator routine in MonoBehaviour.coroutines.ToArray())
			{
				if(!routine.MoveNext()) MonoBehaviour.coroutines.Remove(routine);
			}

			Send("LateUpdate");

			Input.touches.Clear();
		}
	}
}
