// Stand-in for Unity's UnityEngine.Object: names, cloning and destroying. Not the real engine.
namespace UnityEngine
{
	public class Object
	{
		// 名前
		public string name = string.Empty;

		// 破棄済みフラグ（エンジンと同じく破棄済みはnullと等しい）
		internal bool destroyed = false;

		// 複製する（ゲームオブジェクトは子とコンポーネントごと）
		public static Object Instantiate(Object original)
		{
			if(original == null) throw new System.ArgumentException("Instantiate: no object given");
			Object copy = original.Clone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// 複製の中身
		internal virtual Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		// 破棄する
		public static void Destroy(Object obj)
		{
			if(obj == null) return;
			// Destruction happens at once here. Unity waits until the end of the current frame.
			obj.OnDestroy();
		}

		// 破棄の中身
		internal virtual void OnDestroy()
		{
			destroyed = true;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool a_null = ReferenceEquals(a, null) || a.destroyed;
			bool b_null = ReferenceEquals(b, null) || b.destroyed;
			if(a_null || b_null) return a_null && b_null;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == (other as Object);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}
	}
}
