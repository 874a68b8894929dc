// The start: does the engine's part for this game (stands in for the Unity player). Builds the
// scene that the game's code finds, gives blank placeholders to the inspector fields, then runs
// frames from commands typed on standard input: NAME (a tap on that object), tap, wait N, look,
// pause, resume; end of input quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Player
{
	public static void Main()
	{
		build();
		PlayerLoop.Begin();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			command(line.Trim());
		}
		PlayerLoop.Send("OnApplicationQuit");
	}

	// シーンを作る
	static void build()
	{
		GameObject system = new GameObject("System");
		Type[] codes = { typeof(MainProcessCode), typeof(ConnectionCode), typeof(ResourceCode), typeof(IntroCode), typeof(PlayCode), typeof(DeadCode), typeof(ResultCode), typeof(LibCode), typeof(GirlCode), typeof(HelpCode), typeof(DataCode), typeof(SoundCode), typeof(InputCode), typeof(RemoteSettingsCode) };
		foreach(Type code in codes) child(system, code.Name).AddComponent(code);
		foreach(string audio in new string[] { "AudioBGM", "AudioSE0", "AudioSE1", "AudioSE2", "AudioSE3" }) child(system, audio).AddComponent<AudioSource>();

		// コードのないプラグイン
		foreach(string plugin in new string[] { "AdMobBannerCode", "AdMobSmartBannerCode", "AdMobInterstitialCode", "IgaworksAOS", "SimpleAndroidNotificationsCode", "AndroidImageShare" }) new GameObject(plugin);

		// インスペクタの値は空の置き換え
		MainProcessCode main = GameObject.Find("System/MainProcessCode").GetComponent<MainProcessCode>();
		// Unity fills these fields from the editor's inspector. Here each gets a blank object kept
		// out of the scene.
		main.prefabFadeBase = blank<GameObject>("prefabFadeBase");
		main.prefabTrapCenterBase = blank<GameObject>("prefabTrapCenterBase");
		main.prefabReviewStarBase = blank<GameObject>("prefabReviewStarBase");
		main.prefabNetworkBase = blank<GameObject>("prefabNetworkBase");
		main.prefabNewCharaBase = blank<GameObject>("prefabNewCharaBase");
		main.prefabHeartBase = blank<GameObject>("prefabHeartBase");
		main.prefabSucksBase = blank<GameObject>("prefabSucksBase");
		for(int i = 0; i < main.prefabCharaBase.Length; i++) main.prefabCharaBase[i] = blank<GameObject>("prefabCharaBase" + i);
		for(int i = 0; i < main.materialOnChara.Length; i++) main.materialOnChara[i] = blank<Material>("materialOnChara" + i);

		SoundCode sound = GameObject.Find("System/SoundCode").GetComponent<SoundCode>();
		for(int i = 0; i < 2; i++) sound.bgmClip[i] = blank<AudioClip>("bgmClip" + i);
		for(int i = 0; i < 7; i++) sound.seClip[i] = blank<AudioClip>("seClip" + i);
	}

	static GameObject child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	// シーンに置かない空のもの
	static T blank<T>(string name) where T : UnityEngine.Object
	{
		T obj = typeof(T) == typeof(GameObject) ? (T)(UnityEngine.Object)new GameObject(name, false) : Activator.CreateInstance<T>();
		obj.name = name;
		return obj;
	}

	// 1行のコマンド
	static void command(string line)
	{
		if(line == string.Empty) return;
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch(words[0])
		{
			case "wait":
			frames(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;

			case "look":
			look();
			break;

			case "pause":
			PlayerLoop.Send("OnApplicationPause", true);
			break;

			case "resume":
			PlayerLoop.Send("OnApplicationPause", false);
			break;

			case "tap":
			tap(null);
			break;

			default:
			tap(line);
			break;
		}
	}

	// 指を置いて次のフレームで離し、1秒待つ
	static void tap(string target)
	{
		// A tap is one Began frame followed by one Ended frame. In Unity, a finger held longer
		// also reports Moved or Stationary frames in between.
		Input.AddTouch(TouchPhase.Began, target);
		PlayerLoop.Frame();
		Input.AddTouch(TouchPhase.Ended, target);
		PlayerLoop.Frame();
		frames(1);
	}

	static void frames(float seconds)
	{
		// Seconds become frames at a fixed 60 per second. For example, wait 0.5 runs 30 frames.
		// Unity's frame rate varies instead.
		for(int i = 0; i < (int)Math.Round(seconds * 60); i++) PlayerLoop.Frame();
	}

	// シーンの全オブジェクトを表示する
	static void look()
	{
		foreach(GameObject go in GameObject.all())
		{
			string text = string.Empty;
			foreach(Component component in go.components)
			{
				if(component is TextMesh) text = " \"" + ((TextMesh)component).text + "\"";
			}
			Console.WriteLine(go.path + (go.activeSelf ? "" : " (off)") + text);
		}
	}
}
