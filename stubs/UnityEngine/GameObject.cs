// Stand-in for Unity's GameObject and its scene: active flags, components, finding by path and
// SendMessage. Not the real engine.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		// シーンの一番上のオブジェクトたち
		internal static List<GameObject> roots = new List<GameObject>();

		// 自分のアクティブフラグ
		internal bool active = true;

		// 付いているコンポーネント（先頭がトランスフォーム）
		internal List<Component> components = new List<Component>();

		// シーンに置くオブジェクトを作る
		public GameObject(string name) : this(name, true)
		{
		}

		// シーンに置かない（プレハブ用の）オブジェクトも作れる
		internal GameObject(string name, bool in_scene)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			if(in_scene) roots.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		// 自分と親が全部アクティブなら表示中
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			active = value;
		}

		// シーン内の階層パス
		internal string path
		{
			get { return transform.parent == null ? name : transform.parent.gameObject.path + "/" + name; }
		}

		public Component AddComponent(System.Type type)
		{
			Component component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// 付いているものを返す。エンジン側の部品で付いていないものは空のものを付けて返す
		public Component GetComponent(System.Type type)
		{
			foreach(Component component in components)
			{
				if(type.IsInstanceOfType(component)) return component;
			}
			if(typeof(MonoBehaviour).IsAssignableFrom(type)) return null;
			// Unity returns null here instead of adding a component.
			return AddComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		// 表示中のオブジェクトからパスで探す
		public static GameObject Find(string name)
		{
			foreach(GameObject go in all())
			{
				if(go.activeInHierarchy && (go.path == name || go.path.EndsWith("/" + name))) return go;
			}
			return null;
		}

		// シーンの全オブジェクト（親から順に）
		internal static List<GameObject> all()
		{
			List<GameObject> list = new List<GameObject>();
			foreach(GameObject root in roots.ToArray()) root.collect(list);
			return list;
		}

		internal void collect(List<GameObject> list)
		{
			list.Add(this);
			foreach(Transform child in transform.children) child.gameObject.collect(list);
		}

		public void SendMessage(string methodName)
		{
			send(methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value)
		{
			send(methodName, new object[] { value });
		}

		// スクリプトにメソッドがあれば呼ぶ。なければ頼まれたことを表示する（コードのないプラグイン）
		internal void send(string methodName, object[] args)
		{
			bool found = false;
			foreach(Component component in components.ToArray())
			{
				if(!(component is MonoBehaviour)) continue;
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
				// Only public methods are found here, while Unity's SendMessage also calls private
				// ones.
				if(method == null || method.GetParameters().Length != args.Length) continue;
				method.Invoke(component, args);
				found = true;
			}
			if(found == false)
			{
				System.Console.WriteLine("[message] " + path + ": " + methodName + (args.Length == 0 ? "" : " " + args[0]));
			}
		}

		// 子とコンポーネントごと複製してシーンの一番上に置く
		internal override Object Clone()
		{
			// Cloned scripts get no Awake or Start call here, unlike Unity's Instantiate.
			GameObject copy = cloneTree();
			roots.Add(copy);
			return copy;
		}

		internal GameObject cloneTree()
		{
			GameObject copy = new GameObject(name, false);
			copy.active = active;
			copy.components.Clear();
			foreach(Component component in components)
			{
				Component c = component.CloneComponent();
				c.gameObject = copy;
				copy.components.Add(c);
			}
			foreach(Transform child in transform.children)
			{
				GameObject child_copy = child.gameObject.cloneTree();
				child_copy.transform.parent = copy.transform;
				copy.transform.children.Add(child_copy.transform);
			}
			return copy;
		}

		// 子ごとシーンから外す
		internal override void OnDestroy()
		{
			foreach(Transform child in transform.children.ToArray()) child.gameObject.OnDestroy();
			foreach(Component component in components) component.destroyed = true;
			if(transform.parent != null) transform.parent.children.Remove(transform);
			roots.Remove(this);
			destroyed = true;
		}
	}
}
