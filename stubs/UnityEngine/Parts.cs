// Stand-in for Unity's engine components and assets: Animation, TextMesh, Renderer, ParticleSystem,
// AudioSource, and plain Material, Sprite, AudioClip, TextAsset. No art plays; what a player would
// see or hear is printed. Not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1;
		public float time = 0;
		public bool enabled = true;
	}

	// クリップはアートなので再生されない（すぐ終わる）
	public class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clip]
		{
			get
			{
				if(!states.ContainsKey(clip)) states[clip] = new AnimationState();
				return states[clip];
			}
		}

		public bool Play(string clip)
		{
			System.Console.WriteLine("[anim] " + gameObject.path + ": " + clip);
			return true;
		}

		public void Stop()
		{
		}

		public bool IsPlaying(string clip)
		{
			// This is always false here, so code waiting on a clip moves on at once. Unity reports
			// true until the clip ends.
			return false;
		}

		internal override Component CloneComponent()
		{
			Animation copy = (Animation)MemberwiseClone();
			copy.states = new Dictionary<string, AnimationState>();
			return copy;
		}
	}

	public class TextMesh : Component
	{
		internal string content = string.Empty;

		// 文字を入れたら表示する
		public string text
		{
			get { return content; }
			set
			{
				content = value;
				System.Console.WriteLine("[text] " + gameObject.path + ": " + value);
			}
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public float pitch = 1;

		// 鳴らしたら表示する
		public void Play()
		{
			System.Console.WriteLine("[audio] " + gameObject.path + ": " + (clip == null ? "" : clip.name) + " volume " + volume);
		}

		/// <summary>
		/// Stop does nothing here, while Unity silences the source.
		/// </summary>
		public void Stop()
		{
		}
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}
}
