// Stand-in for Unity's touch input, Camera and Physics raycasts. There is no geometry: each touch
// names the object under the finger, and the raycast hits the first object of that name whose own
// active flag is on; a name that no object has yet stands for a button of a blank prefab.
// Not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;

		// 指の下にあるオブジェクトの名前（nullなら何もない）
		internal string target;
	}

	public static class Input
	{
		// このフレームのタッチ
		internal static List<Touch> touches = new List<Touch>();

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		// タッチを置く（位置はタッチごとに別にする）
		internal static void AddTouch(TouchPhase phase, string target)
		{
			Touch touch = new Touch();
			touch.phase = phase;
			touch.position = new Vector2(touches.Count + 1, 1);
			touch.target = target;
			touches.Add(touch);
		}
	}

	public struct Ray
	{
		internal string target;
	}

	public class Camera : Behaviour
	{
		static Camera camera;

		public static Camera main
		{
			get
			{
				if(camera == null) camera = new Camera();
				return camera;
			}
		}

		// その位置のタッチが指しているもの
		public Ray ScreenPointToRay(Vector3 position)
		{
			Ray ray = new Ray();
			foreach(Touch touch in Input.touches)
			{
				if(touch.position.x == position.x && touch.position.y == position.y) ray.target = touch.target;
			}
			return ray;
		}
	}

	public class Collider : Component
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if(ray.target == null) return false;
			GameObject found = null;
			bool exists = false;
			foreach(GameObject go in GameObject.all())
			{
				if(go.name != ray.target) continue;
				exists = true;
				if(go.activeSelf)
				{
					found = go;
					break;
				}
			}
			// まだ誰も持っていない名前は空のプレハブのボタン
			if(exists == false) found = new GameObject(ray.target, false);
			if(found == null) return false;
			hit.collider = found.GetComponent<Collider>();
			return true;
		}
	}
}
