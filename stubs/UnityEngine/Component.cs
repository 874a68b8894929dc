// Stand-in for Unity's Component, Transform and MonoBehaviour (coroutines and Invoke).
// Not the real engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		// 付いているゲームオブジェクト
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Component GetComponent(System.Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		// 複製用（中身はそのままの写し）
		internal virtual Component CloneComponent()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		// 動いているコルーチン
		internal static List<IEnumerator> coroutines = new List<IEnumerator>();

		// 予約された呼び出し
		internal static List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>> invokes = new List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>>();

		// 最初の一歩はその場で進める（エンジンと同じ）
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Yielded values are ignored: each later step runs one frame after the last.
			// WaitForSeconds does not wait, and unlike Unity the routine keeps going after its
			// object is destroyed.
			if(routine.MoveNext()) coroutines.Add(routine);
			return new Coroutine();
		}

		// time秒後に呼ぶ
		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>(Time.time + time, new KeyValuePair<MonoBehaviour, string>(this, methodName)));
		}
	}

	public class Coroutine
	{
	}

	public class Transform : Component
	{
		// 親と子
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();

		// ただの値（計算はしない）
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;

		// 親を付け替える
		internal void SetParent(Transform new_parent)
		{
			if(parent != null) parent.children.Remove(this);
			else GameObject.roots.Remove(gameObject);
			parent = new_parent;
			parent.children.Add(this);
		}

		// パスで子を探す。ない子はプレハブの空の置き換えとして作る
		public Transform Find(string path)
		{
			// Unity returns null for a missing child. Here a placeholder is made instead, and
			// later finds return it.
			Transform current = this;
			foreach(string part in path.Split('/'))
			{
				Transform next = null;
				foreach(Transform child in current.children)
				{
					if(child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if(next == null)
				{
					next = new GameObject(part, false).transform;
					next.SetParent(current);
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		// 複製は親子なしで（子はGameObjectがつなぐ）
		internal override Component CloneComponent()
		{
			Transform copy = (Transform)MemberwiseClone();
			copy.parent = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}
}
