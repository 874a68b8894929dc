/*
 * Runs one round of a tap game. init builds the play scene from the prefabPlayBase resource,
 * caches its player and mark children, and calls setNewGame to reset the round state. process then
 * advances the round by Time.deltaTime on each call. It first moves the player and the heart and
 * effect pools, then runs exactly one branch: the loading popup until its bar fills, the open
 * config popup, or the game itself. The game is driven by mode 0 (tapping and waiting on the
 * current character), mode 1 (bringing in the next character) and mode 2 (a countdown that stores
 * the score and changes state). All state is static and shared with MainProcessCode, so Start must
 * set mainProcessCode before init, and init must run before process or setStatus, which read
 * objectPlayBase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every field below is static, so any PlayCode component in the scene reads and writes the same
/// round state.
/// </summary>
[System.Serializable]
public class PlayCode : MonoBehaviour {

	// クラス定義
	public static MainProcessCode mainProcessCode;

	// 定数定義
	public const float LOADING_TIME_SPEED = 0.35f;
	/// <summary>
	/// Finger count that starts the sleep phase. addFinger also stops at this slot index, so at
	/// most 7 of the 10 finger slots are ever filled.
	/// </summary>
	public const int SLEEP_COUNT = 7;
	/// <summary>
	/// Seconds the sleep phase lasts. It counts down in mode 0 while sleep is 1.
	/// </summary>
	public const float SLEEP_TIME = 20.0f;
	/// <summary>
	/// Base count for the characters shown before index 14 is queued. Adding Random.Range(0, 5)
	/// gives 5 to 9.
	/// </summary>
	public const int ENEMY_CHARA_COUNT = 5;
	/// <summary>
	/// Size of the heart particle pool. It is filled only during the sleep phase.
	/// </summary>
	public const int HEART_MAX = 16;
	/// <summary>
	/// Size of the tap effect pool. One slot is used per tap for 1 s.
	/// </summary>
	public const int SUCKS_MAX = 8;

	// 変数定義
	public static GameObject objectPlayBase = null;
	/// <summary>
	/// Instance of the character being played. setChara recreates it at (0, 0, 3).
	/// </summary>
	public static GameObject objectCharaNowBase = null;
	/// <summary>
	/// Instance of the queued character. setChara places it at x 5.64, and siftChara slides it in
	/// with room_in.
	/// </summary>
	public static GameObject objectCharaNextBase = null;

	/// <summary>
	/// These children of objectPlayBase are looked up only while the field is null. A reference to
	/// a destroyed object compares equal to null in Unity, so after destroy the next init finds
	/// them again in the new scene.
	/// </summary>
	public static GameObject refarencePlayerBase = null;
	public static GameObject refarencePlayerAttackBase = null;
	public static GameObject refarenceMarkHatenaBase = null;
	public static GameObject refarenceMarkBikkuriBase = null;
	public static GameObject refarenceMarkNemuriBase = null;

	/// <summary>
	/// While true, process only fills the loading bar; the game branch does not run.
	/// </summary>
	public static bool popupLoading = false;
	/// <summary>
	/// While true and loading is finished, process handles only the config buttons.
	/// </summary>
	public static bool popupConfig = false;

	/// <summary>
	/// Loading bar fill, from 0 to 1. It is used directly as Image.fillAmount.
	/// </summary>
	public static float loading_time;

	/// <summary>
	/// Heart objects, created once by initHeart and reused until destroyHeart.
	/// </summary>
	public static GameObject[] objectHeartBase = new GameObject[HEART_MAX];
	/// <summary>
	/// Tap effect objects, created once by initSucks and reused until destroySucks.
	/// </summary>
	public static GameObject[] objectSucksBase = new GameObject[SUCKS_MAX];

	/// <summary>
	/// Each pager press adds one. runChara takes 0.01 s per count off the character's action time.
	/// </summary>
	public static int escape_count;
	/// <summary>
	/// 0 is normal play, 1 is the wait while the next character enters, and 2 is the result
	/// countdown.
	/// </summary>
	public static int mode;

	/// <summary>
	/// One flag per finger slot: 1 means shown, 0 means empty.
	/// </summary>
	public static int[] fingers = new int[10];

	/// <summary>
	/// prefabCharaBase index of the character in play. Index 14 is only reached by the forced
	/// assignment in mode 1, because getCharaIndex scans 0 to 13.
	/// </summary>
	public static int now_chara_index;
	public static int next_chara_index;
	/// <summary>
	/// Characters left before the next character is forced to index 14.
	/// </summary>
	public static int enemy_chara_count;

	/// <summary>
	/// 1 when the player's new x is at or right of its previous x, else 0. Only a change flips the
	/// sprite.
	/// </summary>
	public static int player_side;
	/// <summary>
	/// Seconds the attack pose has left. Exactly 0 means no attack is running, and the tap code
	/// tests for that.
	/// </summary>
	public static float player_attack_time;
	/// <summary>
	/// Countdown in mode 2 before the score is stored and the state changes.
	/// </summary>
	public static float dead_time;

	public static float score;

	/// <summary>
	/// 1 during the sleep phase. While it is 1, runChara is skipped and hearts spawn.
	/// </summary>
	public static int sleep;
	public static float sleep_time;

	/// <summary>
	/// Seconds until the character's next action animation.
	/// </summary>
	public static float chara_wait_time;
	/// <summary>
	/// Seconds left in the current action. When it reaches 0, a mark is rolled.
	/// </summary>
	public static float chara_move_time;
	/// <summary>
	/// Mark on screen: 0 none, 1 Hatena, 2 Bikkuri, 3 Nemuri, matching showMark and hideMark.
	/// </summary>
	public static int chara_mark_type;
	/// <summary>
	/// Seconds a rolled mark stays before runChara resolves it. 0 means no mark is pending.
	/// </summary>
	public static float chara_mark_time;

	/// <summary>
	/// World positions read from the position_attack0 to position_attack2 children of the current
	/// character. Zero is used where a child is missing.
	/// </summary>
	public static Vector3[] position_attack = new Vector3[3] { Vector3.zero, Vector3.zero, Vector3.zero };
	/// <summary>
	/// Where marks appear, with z forced to -1 by setChara.
	/// </summary>
	public static Vector3 position_mark = Vector3.zero;
	public static Vector3 position_angle_mark = Vector3.zero;
	/// <summary>
	/// Where the sleep message appears, with z forced to -10 by setChara.
	/// </summary>
	public static Vector3 position_message = Vector3.zero;
	public static Vector3 position_angle_message = Vector3.zero;

	/// <summary>
	/// Countdown to the next heart while sleeping. It restarts at 0.2 s.
	/// </summary>
	public static float heart_add_time;
	/// <summary>
	/// Heart slot in use (1) or free (0).
	/// </summary>
	public static int[] heart_on = new int[HEART_MAX];
	/// <summary>
	/// Seconds each active heart has left, from 2.0.
	/// </summary>
	public static float[] heart_time = new float[HEART_MAX];
	public static Vector2[] heart_pos = new Vector2[HEART_MAX];

	/// <summary>
	/// Effect slot in use (1) or free (0).
	/// </summary>
	public static int[] sucks_on = new int[SUCKS_MAX];
	public static float[] sucks_time = new float[SUCKS_MAX];

	// ゲーム開始処理
	public virtual void Start () {
		// 定数、変数を引っ張ってくる
		PlayCode.mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
	}

	// ゲーム開始処理
	public virtual void init () {
		// 全破棄
		PlayCode.mainProcessCode.destroyAll();

		// ゲーム開始処理
		MainProcessCode.main_state = MainProcessCode.STATE_PLAY;
		// Puts the main state machine into STATE_PLAY with a fresh sub state and timer before the
		// scene is built.
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;

		// ゲーム背景生成
		PlayCode.objectPlayBase = (GameObject)GameObject.Instantiate(Resources.Load("prefabPlayBase"));

		// プレイヤーの参照
		if (PlayCode.refarencePlayerBase == null) PlayCode.refarencePlayerBase = PlayCode.objectPlayBase.transform.FindChild("anim/base/objectPlayerBase").gameObject;
		// The idle player starts visible and the attack pose hidden. Taps swap the two, and the
		// attack timer swaps them back.
		PlayCode.refarencePlayerBase.SetActive(true);

		if (PlayCode.refarencePlayerAttackBase == null) PlayCode.refarencePlayerAttackBase = PlayCode.objectPlayBase.transform.FindChild("anim/base/objectPlayerAttackBase").gameObject;
		PlayCode.refarencePlayerAttackBase.SetActive(false);

		// 記号の参照
		if (PlayCode.refarenceMarkHatenaBase == null) PlayCode.refarenceMarkHatenaBase = PlayCode.objectPlayBase.transform.FindChild("anim/base/objectMarkHatenaBase").gameObject;
		// The marks stay hidden until showMark activates one at position_mark.
		PlayCode.refarenceMarkHatenaBase.SetActive(false);
		if (PlayCode.refarenceMarkBikkuriBase == null) PlayCode.refarenceMarkBikkuriBase = PlayCode.objectPlayBase.transform.FindChild("anim/base/objectMarkBikkuriBase").gameObject;
		PlayCode.refarenceMarkBikkuriBase.SetActive(false);
		if (PlayCode.refarenceMarkNemuriBase == null) PlayCode.refarenceMarkNemuriBase = PlayCode.objectPlayBase.transform.FindChild("anim/base/objectMarkNemuriBase").gameObject;
		PlayCode.refarenceMarkNemuriBase.SetActive(false);

		// ローディング初期化
		PlayCode.objectPlayBase.transform.FindChild("popupLoading").gameObject.SetActive(true);
		// The popup root is left active with its inner base hidden. setNewGame then plays popup_in
		// on popupLoading/anim.
		PlayCode.objectPlayBase.transform.FindChild("popupLoading/anim/base").gameObject.SetActive(false);

		// コンフィグ初期化
		PlayCode.objectPlayBase.transform.FindChild("popupConfig").gameObject.SetActive(true);
		PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base").gameObject.SetActive(false);

		// 現在のポップアップステータスを設定
		PlayCode.popupLoading = false;
		// Both popups are marked closed here. setNewGame reopens loading at its end, so a new
		// round always starts behind the loading bar.
		PlayCode.popupConfig = false;

		// 新規ゲームの設定処理
		this.setNewGame();
	}

	// 新規ゲームの設定処理
	public virtual void setNewGame () {
		// 変数初期化
		PlayCode.loading_time = 0;

		// setNewGame assumes objectPlayBase and the cached references exist, because it
		// repositions characters and updates the score text.
		PlayCode.escape_count = 0;
		PlayCode.mode = 0;

		// -1 never equals an index from 0 to 13, so the first pick is never retried. The next pick
		// is then drawn to differ from it.
		PlayCode.now_chara_index = this.getCharaIndex(-1);
		PlayCode.next_chara_index = this.getCharaIndex(PlayCode.now_chara_index);
		// Random.Range with integers excludes its maximum, so this gives 5 + 0..4, that is 5 to 9
		// characters.
		PlayCode.enemy_chara_count = PlayCode.ENEMY_CHARA_COUNT + UnityEngine.Random.Range(0, PlayCode.ENEMY_CHARA_COUNT);

		PlayCode.player_side = 0;
		PlayCode.player_attack_time = 0;
		// The result countdown lasts 2 s once mode becomes 2.
		PlayCode.dead_time = 2.0f;

		PlayCode.score = 0.00f;

		// The finger flags are cleared directly, without playing finger_out, because a new round
		// starts with no fingers.
		for (int i = 0; i < 10; i ++) PlayCode.fingers[i] = 0;

		PlayCode.sleep = 0;
		PlayCode.sleep_time = 0;

		PlayCode.chara_wait_time = 0;
		PlayCode.chara_move_time = 0;
		PlayCode.chara_mark_type = 0;
		PlayCode.chara_mark_time = 0;

		PlayCode.position_attack[0] = Vector3.zero;
		PlayCode.position_attack[1] = Vector3.zero;
		PlayCode.position_attack[2] = Vector3.zero;
		PlayCode.position_mark = Vector3.zero;
		PlayCode.position_angle_mark = Vector3.zero;
		PlayCode.position_message = Vector3.zero;
		PlayCode.position_angle_message = Vector3.zero;

		PlayCode.heart_add_time = 0;

		// アニメーション初期化
		this.setChara(PlayCode.now_chara_index, 0, PlayCode.next_chara_index, 1);
		// The current character gets material 0 and the queued one material 1. resetChara then
		// restarts its timers and leaves no mark.
		this.resetChara();
		this.resetPlayer();
		this.resetMark();

		// ステータス初期化
		this.setStatus();

		// バツ印初期化
		PlayCode.objectPlayBase.transform.FindChild("anim/base/centerLineBase").gameObject.SetActive(false);
		// The center line and message are shown only during the sleep phase.
		PlayCode.objectPlayBase.transform.FindChild("anim/base/messageBase").gameObject.SetActive(false);

		// ハート初期化
		this.initHeart();

		// エフェクト初期化
		this.initSucks();

		// ローディングをONにする
		PlayCode.popupLoading = true;
		// Loading opens here. process fills the bar at 0.35 per second, so it takes about 2.86 s
		// before play begins.
		PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectPlayBase.transform.FindChild("popupLoading/anim").GetComponent(typeof(Animation)), "popup_in");

		// トラップを表示する
		PlayCode.mainProcessCode.showTrap();

		// ババアが死んだフラグを折る
		MainProcessCode.babaa_dead = false;
	}

	// 破棄処理
	public virtual void destroy () {
		// メモリから破棄
		GameObject.Destroy(PlayCode.objectPlayBase);
		PlayCode.objectPlayBase = null;
		Resources.UnloadAsset(PlayCode.objectPlayBase);

		// The character instances exist only after setChara has run, so each is destroyed only if
		// present.
		if (PlayCode.objectCharaNowBase != null) {
			GameObject.Destroy(PlayCode.objectCharaNowBase);
			PlayCode.objectCharaNowBase = null;
			Resources.UnloadAsset(PlayCode.objectCharaNowBase);
		}

		if (PlayCode.objectCharaNextBase != null) {
			GameObject.Destroy(PlayCode.objectCharaNextBase);
			PlayCode.objectCharaNextBase = null;
			Resources.UnloadAsset(PlayCode.objectCharaNextBase);
		}

		// The pools are destroyed and their slots nulled, so the next initHeart and initSucks
		// create new objects.
		this.destroyHeart();
		this.destroySucks();
	}

	// ステータス更新
	public virtual void setStatus () {
		// スコア更新
		int pos_index = 0;
		// pos_index is the number of integer digits minus one, capped at 4. For example, score
		// 523.4 gives 2, so x = -2.2 + 0.1536 × 2 = -1.8928.
		if (PlayCode.score >= 10000) pos_index = 4;
		else if (PlayCode.score >= 1000) pos_index = 3;
		else if (PlayCode.score >= 100) pos_index = 2;
		else if (PlayCode.score >= 10) pos_index = 1;
		else pos_index = 0;
		Vector3 pos = PlayCode.objectPlayBase.transform.FindChild("anim/base/scoreBase/num").transform.position;
		pos.x = -2.2f + 0.1536f * pos_index;
		PlayCode.objectPlayBase.transform.FindChild("anim/base/scoreBase/num").transform.position = pos;

		// "F2" with InvariantCulture always yields two decimals and a '.' separator, so IndexOf
		// always finds it. For example, 1234.5 becomes "1234.50" and then
		// "1234<size=80>.50</size>", with the decimals drawn smaller through the rich text size
		// tag.
		string base_num = PlayCode.score.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
		string num_int = base_num.Substring(0, base_num.IndexOf("."));
		string num_double = base_num.Substring(base_num.IndexOf(".") + 1);
		string score_num = num_int + "<size=80>." + num_double + "</size>";
		((TextMesh)PlayCode.objectPlayBase.transform.FindChild("anim/base/scoreBase/num").GetComponent(typeof(TextMesh))).text = score_num;

		// The four children num/0 to num/3 receive the same string as the parent text.
		for (int i = 0; i < 4; i ++) ((TextMesh)PlayCode.objectPlayBase.transform.FindChild("anim/base/scoreBase/num/" + i).GetComponent(typeof(TextMesh))).text = score_num;

		// num_up replays on every call, including the reset in setNewGame.
		PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectPlayBase.transform.FindChild("anim/base/scoreBase/num").GetComponent(typeof(Animation)), "num_up");
	}

	// ステータス更新（ロード中）
	public virtual void setStatusPopupLoading () {
		((Image)PlayCode.objectPlayBase.transform.FindChild("popupLoading/anim/base/Canvas/Image").GetComponent(typeof(Image))).fillAmount = PlayCode.loading_time;
	}

	// ステータス更新（コンフィグ）
	public virtual void setStatusPopupConfig () {
		// This is an exact comparison. process only ever stores 0.0 or 1.0 in data_volume.
		if (MainProcessCode.data_volume == 1.0f) {
			PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_SOUND_ON").gameObject.SetActive(true);
			PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_SOUND_OFF").gameObject.SetActive(false);
		}else {
			PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_SOUND_ON").gameObject.SetActive(false);
			PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_SOUND_OFF").gameObject.SetActive(true);
		}

		if (MainProcessCode.data_vib == 1) {
			PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_VIB_ON").gameObject.SetActive(true);
			PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_VIB_OFF").gameObject.SetActive(false);
		}else {
			PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_VIB_ON").gameObject.SetActive(false);
			PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_VIB_OFF").gameObject.SetActive(true);
		}
		// 表示上操作ないため廃止
		PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_VIB_ON").gameObject.SetActive (false);
		// Both vibration buttons end up hidden whatever data_vib is, overriding the branch above.
		PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_VIB_OFF").gameObject.SetActive (false);

		Vector3 pos;

		pos = PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_INTRO").transform.position;
		// The intro button goes to world x -0.7 and both sound buttons to x 0.7. Only the y and z
		// they already have are kept.
		pos.x = -0.7f;
		PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_INTRO").transform.position = pos;

		pos = PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_SOUND_ON").transform.position;
		pos.x = 0.7f;
		PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_SOUND_ON").transform.position = pos;

		pos = PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_SOUND_OFF").transform.position;
		pos.x = 0.7f;
		PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim/base/INPUT_BUTTON_SOUND_OFF").transform.position = pos;
	}

	// 処理
	public virtual void process () {
		// プレイヤー動作
		this.runPlayer();

		// ハート動作
		this.updateHeart();

		// エフェクト動作
		this.updateSucks();

		// ローディング中
		if (PlayCode.popupLoading == true) {
			// The bar grows at 0.35 per second. For example, 0.5 s adds 0.175.
			PlayCode.loading_time += Time.deltaTime * PlayCode.LOADING_TIME_SPEED;
			// Clamping keeps fillAmount at 1 and lets the check below trigger exactly once the bar
			// is full.
			if (PlayCode.loading_time > 1.0f) PlayCode.loading_time = 1.0f;
			this.setStatusPopupLoading();
			if (PlayCode.loading_time >= 1.0f) {
				// ネットワーク環境に接続しているかどうか
				if (PlayCode.mainProcessCode.checkNetwork() == false) {
					// Without a network, the bar restarts from 0 while popupLoading stays true.
					// The check therefore repeats each time the bar refills.
					PlayCode.mainProcessCode.showNetwork();
					PlayCode.loading_time = 0;
					return;
				}

				// 音楽開始
				if (SoundCode.checkBGM() != 1) SoundCode.playBGM(1, true);

				// Closing loading hands control to the game branch on the next call. hideTrap
				// pairs with the showTrap from setNewGame.
				PlayCode.popupLoading = false;
				PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectPlayBase.transform.FindChild("popupLoading/anim").GetComponent(typeof(Animation)), "popup_out");
				PlayCode.mainProcessCode.hideTrap();
			}
		}
		// コンフィグ中
		else if (PlayCode.popupConfig == true) {
			// The input codes are tested in a fixed order, so at most one config action runs per
			// call.
			if (true == PlayCode.mainProcessCode.checkInput(10000130)) {
				// ロビー画面に戻る
				SoundCode.playSE(0, true);
				// The state change is requested while popupConfig is still true.
				PlayCode.mainProcessCode.setChangeState(MainProcessCode.STATE_INTRO, 0);
				PlayCode.mainProcessCode.hideTrap();
			}else if (true == PlayCode.mainProcessCode.checkInput(10000010)) {
				// 音声OFF
				MainProcessCode.data_volume = 0.0f;
				// The new volume goes to both BGM and SE and is saved before the click sound and
				// the button refresh.
				SoundCode.setBGMVolume(MainProcessCode.data_volume);
				SoundCode.setSEVolume(MainProcessCode.data_volume);
				PlayCode.mainProcessCode.saveData();
				SoundCode.playSE(0, true);
				this.setStatusPopupConfig();
			}else if (true == PlayCode.mainProcessCode.checkInput(10000020)) {
				// 音声ON
				MainProcessCode.data_volume = 1.0f;
				SoundCode.setBGMVolume(MainProcessCode.data_volume);
				SoundCode.setSEVolume(MainProcessCode.data_volume);
				PlayCode.mainProcessCode.saveData();
				SoundCode.playSE(0, true);
				this.setStatusPopupConfig();
			}else if (true == PlayCode.mainProcessCode.checkInput(10000030)) {
				// バイブOFF
				MainProcessCode.data_vib = 0;
				// The vibration setting is only stored here. The tap handler reads data_vib before
				// calling Handheld.Vibrate.
				PlayCode.mainProcessCode.saveData();
				SoundCode.playSE(0, true);
				this.setStatusPopupConfig();
			}else if (true == PlayCode.mainProcessCode.checkInput(10000040)) {
				// バイブON
				MainProcessCode.data_vib = 1;
				PlayCode.mainProcessCode.saveData();
				SoundCode.playSE(0, true);
				this.setStatusPopupConfig();
			}else if (true == PlayCode.mainProcessCode.checkInput(10000150)) {
				// 閉じる
				SoundCode.playSE(0, true);
				// Clearing the flag returns the next call to the game branch.
				PlayCode.popupConfig = false;
				PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim").GetComponent(typeof(Animation)), "popup_out");
				PlayCode.mainProcessCode.hideTrap();
			}
		}
		// ゲーム中
		else {
			// プレイヤー攻撃中処理
			if (PlayCode.player_attack_time != 0) {
				// The attack pose counts down in any game mode, but it is reverted only in modes 0
				// and 1. In mode 2 it stays on screen.
				PlayCode.player_attack_time -= Time.deltaTime * 1.0f;
				if (PlayCode.player_attack_time <= 0) {
					// モードに合わせて
					if (PlayCode.mode == 0 || PlayCode.mode == 1) {
						// The timer is set to exactly 0 so the "no attack running" tests elsewhere
						// match.
						PlayCode.player_attack_time = 0;
						PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarencePlayerAttackBase.GetComponent(typeof(Animation)), "player_attack_end");
						PlayCode.refarencePlayerBase.SetActive(true);
						PlayCode.refarencePlayerAttackBase.SetActive(false);
					}
				}
			}

			// 通常モード
			if (PlayCode.mode == 0) {
				// ババア動作
				if (PlayCode.sleep == 0) this.runChara() ;
				else {
					// While sleep is 1, runChara is skipped, so no new mark can appear and no
					// timed loss can happen until sleep_time runs out.
					PlayCode.sleep_time -= Time.deltaTime * 1.0f;
					if (PlayCode.sleep_time <= 0) {
						// When sleep ends, the sleep mark is animated out, every finger is
						// removed, and the center line and message are hidden.
						this.hideMark(PlayCode.chara_mark_type);
						PlayCode.chara_mark_type = 0;
						this.removeAllFinger();
						PlayCode.objectPlayBase.transform.FindChild("anim/base/centerLineBase").gameObject.SetActive(false);
						PlayCode.objectPlayBase.transform.FindChild("anim/base/messageBase").gameObject.SetActive(false);
						PlayCode.sleep = 0;
						PlayCode.sleep_time = 0;
					}
				}

				// 倒していたら結果へ
				if (PlayCode.mode == 2) return;

				// クリックした場合
				if (true == PlayCode.mainProcessCode.checkInput(1000)) {
					// サウンドを鳴らす
					SoundCode.playSE(1, true);
					// Vibration follows the stored setting.
					if (MainProcessCode.data_vib == 1) Handheld.Vibrate();

					// プレイヤー攻撃生成
					PlayCode.refarencePlayerBase.SetActive(false);
					// Every tap shows the attack pose, even one that arrives while an attack is
					// still running.
					PlayCode.refarencePlayerAttackBase.SetActive(true);
					// 前攻撃処理否定
					if (PlayCode.player_attack_time == 0) {
						// ランダムな場所を呼び出し
						int pos_no = UnityEngine.Random.Range(0, 3);
						// A new spot is picked only when no attack is running. Integer
						// Random.Range(0, 3) gives 0, 1 or 2, and the pose is then raised 0.75
						// above that spot.
						Vector3 pos = PlayCode.refarencePlayerAttackBase.transform.position;
						pos.x = PlayCode.position_attack[pos_no].x;
						PlayCode.refarencePlayerAttackBase.transform.position = pos;
						pos = PlayCode.refarencePlayerAttackBase.transform.position;
						pos.y = PlayCode.position_attack[pos_no].y;
						PlayCode.refarencePlayerAttackBase.transform.position = pos;
						pos = PlayCode.refarencePlayerAttackBase.transform.position;
						pos.y = PlayCode.refarencePlayerAttackBase.transform.position.y + 0.75f;
						PlayCode.refarencePlayerAttackBase.transform.position = pos;

						// Stopping with player_attack_end before player_attack restarts the attack
						// animation from its start.
						PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarencePlayerAttackBase.GetComponent(typeof(Animation)), "player_attack_end");
						PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarencePlayerAttackBase.GetComponent(typeof(Animation)), "player_attack");
					}
					// An effect spawns at the attack pose on every tap. If all 8 effect slots are
					// busy, addSucks does nothing.
					this.addSucks(new Vector2(PlayCode.refarencePlayerAttackBase.transform.position.x, PlayCode.refarencePlayerAttackBase.transform.position.y));
					// Each tap resets the attack to 0.49 s, so rapid taps keep the pose up.
					PlayCode.player_attack_time = 0.49f;

					// 枕投げの場合は「？」枠に合わせずに攻撃可能
					if (PlayCode.now_chara_index == 14) {
						// 強制ビックリ表示
						if (PlayCode.chara_mark_type == 0) {
							// For character 14, any tap ends the round. The mark is forced to
							// Bikkuri, and a showing Hatena is animated out first.
							PlayCode.chara_mark_type = 2;
							this.showMark(PlayCode.chara_mark_type);
						}else if (PlayCode.chara_mark_type == 1) {
							this.hideMark(PlayCode.chara_mark_type);
							PlayCode.chara_mark_type = 2;
							this.showMark(PlayCode.chara_mark_type);
						}

						// The return runs before the score is added, so a losing tap never scores.
						this.wakeChara(PlayCode.now_chara_index);

						// 倒す
						PlayCode.mode = 2;
						return;
					}

					// １秒以内に押した場合は勝手に記号を秒で表示させるよ
					if (PlayCode.chara_mark_time != 0) {
						// chara_mark_time counts down from 1.0. A tap with 0.5 s or less left
						// while Hatena or Bikkuri shows loses the round. For example, a mark shown
						// 0.6 s ago has 0.4 s left and loses, while at 0.3 s ago it only scores.
						if (PlayCode.chara_mark_time <= 0.5f) {
							if (PlayCode.chara_mark_type == 1 || PlayCode.chara_mark_type == 2) {
								if (PlayCode.chara_mark_type == 1) {
									// A Hatena is turned into Bikkuri before the loss, so the loss
									// is always shown with Bikkuri.
									this.hideMark(PlayCode.chara_mark_type);
									PlayCode.chara_mark_type = 2;
									this.showMark(PlayCode.chara_mark_type);
								}

								this.wakeChara(PlayCode.now_chara_index);

								// 倒す
								PlayCode.mode = 2;
								return;
							}
						}
					}

					// スコア加算
					PlayCode.score += this.checkLevelGetScore();

					// アニメーション再生
					PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectCharaNowBase.transform.FindChild("center/chara").GetComponent(typeof(Animation)), "chara_purupuru");

					// ステータス更新
					this.setStatus();
				}
				// ページャー押下時
				if (true == PlayCode.mainProcessCode.checkInput(10000220)) {
					// 指の減る音
					SoundCode.playSE(2, true);

					// 逃がす回数加算
					PlayCode.escape_count += 1;

					// 前攻撃処理否定
					if (PlayCode.player_attack_time != 0) {
						// Sending the character away cancels any running attack and restores the
						// idle player.
						PlayCode.player_attack_time = 0;
						PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarencePlayerAttackBase.GetComponent(typeof(Animation)), "player_attack_end");
						PlayCode.refarencePlayerBase.SetActive(true);
						PlayCode.refarencePlayerAttackBase.SetActive(false);
					}

					// 指を追加
					if (PlayCode.chara_mark_type == 2) {
						// 逃がす指の減る音
						SoundCode.playSE(3, false);

						// A finger is earned only if Bikkuri is showing when the pager is pressed.
						// addFinger ignores the press once 7 fingers are set.
						this.addFinger();
						PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectPlayBase.transform.FindChild("anim/base/goodJobBase").GetComponent(typeof(Animation)), "good_job_in");
					}

					// 追い出す
					this.siftChara();
					// siftChara starts the room_in and room_out animations, and every effect is
					// cleared at once.
					this.removeSucks();

					// Mode 1 holds input until the queued character's room_in animation stops.
					PlayCode.mode = 1;

					// 睡眠中だった場合には強制的に起こします
					if (PlayCode.sleep == 1) {
						// Sending a character away during the sleep phase ends it early and
						// removes all fingers.
						this.removeAllFinger();
						PlayCode.objectPlayBase.transform.FindChild("anim/base/centerLineBase").gameObject.SetActive(false);
						PlayCode.objectPlayBase.transform.FindChild("anim/base/messageBase").gameObject.SetActive(false);
						PlayCode.sleep = 0;
						PlayCode.sleep_time = 0;
					}
				}
				// コンフィグボタン押下時
				else if (true == PlayCode.mainProcessCode.checkInput(10000180)) {
					// The config button is an else branch of the pager test, so both cannot be
					// handled in one call.
					SoundCode.playSE(0, true);
					// コンフィグ表示
					this.setStatusPopupConfig();
					PlayCode.popupConfig = true;
					PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectPlayBase.transform.FindChild("popupConfig/anim").GetComponent(typeof(Animation)), "popup_in");
					PlayCode.mainProcessCode.showTrap();
				}
			}
			// 画面変更中モード
			else if (PlayCode.mode == 1) {
				// 記号の座標をセットしようとする
				float chara_posX = PlayCode.objectCharaNowBase.transform.position.x;
				// Once per call in mode 1, the current character's world x is added to each mark's
				// x.
				Vector3 pos = Vector3.zero;

				pos = PlayCode.refarenceMarkHatenaBase.transform.position;
				pos.x = PlayCode.refarenceMarkHatenaBase.transform.position.x + chara_posX;
				PlayCode.refarenceMarkHatenaBase.transform.position = pos;

				pos = PlayCode.refarenceMarkBikkuriBase.transform.position;
				pos.x = PlayCode.refarenceMarkBikkuriBase.transform.position.x + chara_posX;
				PlayCode.refarenceMarkBikkuriBase.transform.position = pos;

				pos = PlayCode.refarenceMarkNemuriBase.transform.position;
				pos.x = PlayCode.refarenceMarkNemuriBase.transform.position.x + chara_posX;
				PlayCode.refarenceMarkNemuriBase.transform.position = pos;

				// ババアの動作が終わったら
				if (false == PlayCode.mainProcessCode.checkIsPlayAnimation((Animation)PlayCode.objectCharaNextBase.GetComponent(typeof(Animation)), "room_in")) {
					// 次のババアへ
					PlayCode.now_chara_index = PlayCode.next_chara_index;
					// The queued character becomes current, and a new queued pick is drawn that
					// differs from it.
					PlayCode.next_chara_index = this.getCharaIndex(PlayCode.now_chara_index);

					// ババアの数減らす
					PlayCode.enemy_chara_count -= 1;
					// When the counter reaches 0, the random pick is replaced by 14 and the
					// counter is refilled to 5 to 9. For example, with 5, the fifth transition
					// queues character 14.
					if (PlayCode.enemy_chara_count <= 0) {
						PlayCode.next_chara_index = 14;
						PlayCode.enemy_chara_count = PlayCode.ENEMY_CHARA_COUNT + UnityEngine.Random.Range(0, PlayCode.ENEMY_CHARA_COUNT);
					}

					// ババアセット
					this.setChara(PlayCode.now_chara_index, 0, PlayCode.next_chara_index, 1);
					// resetChara rearms the wait timer for the new character and clears its mark.
					this.resetChara();

					// 通常モードに戻る
					PlayCode.mode = 0;

					// 睡眠チェック
					if (PlayCode.SLEEP_COUNT == this.checkFingerCount() && PlayCode.now_chara_index != 14) {
						// Sleep starts only when exactly 7 fingers are set and the new character
						// is not 14. The finger loop animations start first.
						this.setLoopFinger();

						// 記号表示
						PlayCode.chara_mark_type = 3;
						// Type 3 is used only here. runChara rolls 0 to 2.
						this.showMark(PlayCode.chara_mark_type);

						PlayCode.objectPlayBase.transform.FindChild("anim/base/centerLineBase").gameObject.SetActive(true);
						// The message uses position_message, which setChara just read from the new
						// character.
						PlayCode.objectPlayBase.transform.FindChild("anim/base/messageBase").transform.position = PlayCode.position_message;
						PlayCode.objectPlayBase.transform.FindChild("anim/base/messageBase").transform.localEulerAngles = PlayCode.position_angle_message;
						PlayCode.objectPlayBase.transform.FindChild("anim/base/messageBase").gameObject.SetActive(true);

						PlayCode.sleep = 1;
						// Sleep lasts 20 s unless a pager press ends it early.
						PlayCode.sleep_time = PlayCode.SLEEP_TIME;
					}
				}else {
					// ババアが呼び出されるうまで何もしない
				}
			}
			// 結果宣言モード
			else if (PlayCode.mode == 2) {
				// Mode 2 waits out dead_time (2 s from setNewGame) before storing results.
				PlayCode.dead_time -= Time.deltaTime * 1.0f;
				// The score goes to MainProcessCode, may raise the high score, and is added to the
				// stock score.
				if (PlayCode.dead_time <= 0) {
					// リザルトへ移動
					MainProcessCode.score = PlayCode.score;

					// ハイスコア更新
					if (PlayCode.score > MainProcessCode.data_hi_score) MainProcessCode.data_hi_score = PlayCode.score;
					// ストックスコア更新
					MainProcessCode.data_stock_score += PlayCode.score;
					// The stock score is clamped to DataCode.STOCK_SCORE_MAX before saving.
					if (MainProcessCode.data_stock_score > DataCode.STOCK_SCORE_MAX) MainProcessCode.data_stock_score = DataCode.STOCK_SCORE_MAX;

					// セーブ
					PlayCode.mainProcessCode.saveData();

					// ババア死んだフラグセット
					if (PlayCode.now_chara_index == 14) MainProcessCode.babaa_dead = true;

					// シーンを変更
					PlayCode.mainProcessCode.setChangeState(MainProcessCode.STATE_DEAD, 1);

					// トラップを非表示にする
					PlayCode.mainProcessCode.hideTrap();
				}
			}
		}
	}

	// ババア再設定
	public virtual void resetChara () {
		// 変数初期化
		PlayCode.chara_wait_time = DataCode.FIRST_CHARA_WAIT_TIME + UnityEngine.Random.Range(0, 1.0f);
		// The first wait is DataCode.FIRST_CHARA_WAIT_TIME plus a random 0 to 1 s. Clearing the
		// move and mark timers means no action or mark carries over to the next character.
		PlayCode.chara_move_time = 0;
		PlayCode.chara_mark_type = 0;
		PlayCode.chara_mark_time = 0;
	}

	// プレイヤー動作
	public virtual void runPlayer () {
		// プレイヤー動作
		float speed = 2.0f;
		// The player follows an ellipse: x = 2·sin(2t) and y = 3.5 + 0.8·cos(2t), with a period of
		// π ≈ 3.14 s.
		Vector2 playerPos = new Vector2(0, 3.5f);
		playerPos.x += Mathf.Sin(Time.time * speed) * 2.0f;
		playerPos.y += Mathf.Cos(Time.time * speed) * 0.8f;

		// The previous x is read before it is overwritten, so the facing can be compared.
		float fixPlayerPosX = PlayCode.refarencePlayerBase.transform.localPosition.x;

		int beforePlayerSide = PlayCode.player_side;

		// Moving right or standing still counts as side 1.
		if (fixPlayerPosX <= playerPos.x) PlayCode.player_side = 1;
		else PlayCode.player_side = 0;

		// 方向セット
		if (beforePlayerSide != PlayCode.player_side) {
			// The scale is rewritten only when the side changes. Side 0 mirrors the sprite with a
			// negative x scale.
			if (PlayCode.player_side == 0) PlayCode.refarencePlayerBase.transform.localScale = new Vector3(-0.6f, 0.6f, 1.0f);
			else PlayCode.refarencePlayerBase.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
		}

		// 座標セット
		Vector3 pos = PlayCode.refarencePlayerBase.transform.localPosition;
		// Only x and y are replaced, so the existing local z is kept.
		pos.x = playerPos.x;
		PlayCode.refarencePlayerBase.transform.localPosition = pos;

		pos = PlayCode.refarencePlayerBase.transform.localPosition;
		pos.y = playerPos.y;
		PlayCode.refarencePlayerBase.transform.localPosition = pos;
	}

	// プレイヤー初期化
	public virtual void resetPlayer () {
		// プレイヤー初期化
		PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarencePlayerAttackBase.GetComponent(typeof(Animation)), "player_attack_end");
		// This is the same idle-pose restore used when an attack ends.
		PlayCode.refarencePlayerBase.SetActive(true);
		PlayCode.refarencePlayerAttackBase.SetActive(false);
	}

	// ババア動作
	public virtual void runChara () {
		// 待ち時間が終了したら
		PlayCode.chara_wait_time -= Time.deltaTime * 1.0f;
		// When the wait ends, the next wait is DataCode.SECOND_CHARA_WAIT_TIME plus a random 0 to
		// 1 s, and the action starts with the full DataCode.CHARA_MOVE_TIME.
		if (PlayCode.chara_wait_time <= 0) {
			PlayCode.chara_wait_time = DataCode.SECOND_CHARA_WAIT_TIME + UnityEngine.Random.Range(0, 1.0f);
			// The action animation is named "chara" plus the current index, for example "chara3".
			PlayCode.chara_move_time = DataCode.CHARA_MOVE_TIME;
			// 逃がした回数で速くしていく
			// Each escape removes 0.01 s from the action time, with a floor of 0.01 s. For
			// example, 30 escapes remove 0.30 s.
			PlayCode.chara_move_time -= PlayCode.escape_count * 0.01f;
			if (PlayCode.chara_move_time < 0.01f) PlayCode.chara_move_time = 0.01f;

			// 待ち時間が終わったら動作を行う
			PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectCharaNowBase.transform.FindChild("center/set/parts").GetComponent(typeof(Animation)), "chara" + PlayCode.now_chara_index);
		}

		// 動作時間中
		if (PlayCode.chara_move_time != 0) {
			// Only a non-zero timer counts down. It is set back to exactly 0 when it expires.
			PlayCode.chara_move_time -= Time.deltaTime * 1.0f;
			if (PlayCode.chara_move_time <= 0) {
				// 動作時間が終了したら
				PlayCode.chara_move_time = 0;

				// 記号を表示する
				if (PlayCode.chara_mark_time == 0) {
					// A mark is rolled only if none is pending. It stays for 1 s.
					PlayCode.chara_mark_time = 1.0f;

					// Integer Random.Range(0, 3) gives 0, 1 or 2, so a roll can show no mark at
					// all.
					PlayCode.chara_mark_type = UnityEngine.Random.Range(0, 3);
					this.showMark(PlayCode.chara_mark_type);
				}
			}
		}

		// ババアを起こすタイミングがきたら
		if (PlayCode.chara_mark_time != 0) {
			// When the 1 s runs out, a Bikkuri ends the round, and any other mark is animated out
			// and cleared.
			PlayCode.chara_mark_time -= Time.deltaTime * 1.0f;
			if (PlayCode.chara_mark_time <= 0) {
				PlayCode.chara_mark_time = 0;

				// ビックリマークの場合は倒す
				if (PlayCode.chara_mark_type == 2) {
					// Reaching this point means the player neither tapped away nor sent the
					// character off while Bikkuri showed.
					this.wakeChara(PlayCode.now_chara_index);

					// 倒す
					PlayCode.mode = 2;
				}else {
					// 他の場合は記号を消す
					this.hideMark(PlayCode.chara_mark_type);
					PlayCode.chara_mark_type = 0;
				}
			}
		}
	}

	// ババアセット用の配列の中からランダムに指定してくれるよ
	public virtual int getCharaIndex (int index) {
		// getCharaIndex picks a random open entry among data_open[0..13] and retries while it
		// equals index. For example, with entries 2, 5 and 9 open, all_count is 3 and select_num 1
		// gives 5. If index is 5, the loop draws again.
		int i = 0;

		// 開いているキャラクターを数える
		int all_count = 0;
		for (i = 0; i < 14; i ++) {
			if (MainProcessCode.data_open[i] == 1) all_count += 1;
		}

		int select_index = 0;
		int chara_index = 0;
		int select_num = 0;
		// 重複しないようにババア決めるよ
		while (true) {
			// Integer Random.Range excludes all_count, so select_num is 0 to all_count - 1.
			select_num = UnityEngine.Random.Range(0, all_count);

			// セレクトのアドレスを決める
			select_index = -1;
			// Starting select_index at -1 makes the first open entry number 0.
			for (i = 0; i < 14; i ++) {
				if (MainProcessCode.data_open[i] == 1) {
					select_index += 1;
					if (select_index == select_num) {
						chara_index = i;
						break;
					}
				}
			}

			// ババアを振り分ける
			if (index == chara_index) {
				// 既に一致しているぅぅ、もう一回やり直しだみゃー
			}else {
				break;
			}
		}

		return chara_index;
	}

	// ババアセット処理
	public virtual void setChara (int now_index, int now_material, int next_index, int next_material) {
		// 現在のババアアセットの読み込み
		if (PlayCode.objectCharaNowBase != null) {
			GameObject.Destroy(PlayCode.objectCharaNowBase);
			PlayCode.objectCharaNowBase = null;
			Resources.UnloadAsset(PlayCode.objectCharaNowBase);
		}
		// The current character is created from mainProcessCode.prefabCharaBase[now_index] and
		// placed at (0, 0, 3).
		if (PlayCode.objectCharaNowBase == null) PlayCode.objectCharaNowBase = (GameObject)GameObject.Instantiate(PlayCode.mainProcessCode.prefabCharaBase[now_index]);

		// 座標を再度設定しとくよ
		Vector3 pos = PlayCode.objectCharaNowBase.transform.position;
		pos.x = 0;
		PlayCode.objectCharaNowBase.transform.position = pos;

		pos = PlayCode.objectCharaNowBase.transform.position;
		pos.y = 0;
		PlayCode.objectCharaNowBase.transform.position = pos;

		pos = PlayCode.objectCharaNowBase.transform.position;
		pos.z = 3.0f;
		PlayCode.objectCharaNowBase.transform.position = pos;

		// マテリアル替えるよ
		if (PlayCode.objectCharaNowBase.transform.FindChild("center/set/parts_sub") != null) {
			((Renderer)PlayCode.objectCharaNowBase.transform.FindChild("center/set/parts_sub").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[now_material];
			// parts_sub is optional in a character prefab, so it is set only when present.
			PlayCode.objectCharaNowBase.transform.FindChild("center/set/parts_sub").gameObject.SetActive(true);
		}

		((Renderer)PlayCode.objectCharaNowBase.transform.FindChild("center/set/parts").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[now_material];
		PlayCode.objectCharaNowBase.transform.FindChild("center/set/parts").gameObject.SetActive(true);

		((Renderer)PlayCode.objectCharaNowBase.transform.FindChild("center/set/normal").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[now_material];
		PlayCode.objectCharaNowBase.transform.FindChild("center/set/normal").gameObject.SetActive(true);

		((Renderer)PlayCode.objectCharaNowBase.transform.FindChild("center/set/wake").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[now_material];
		// The wake sprite stays hidden until wakeChara swaps it in for normal.
		PlayCode.objectCharaNowBase.transform.FindChild("center/set/wake").gameObject.SetActive(false);

		((Renderer)PlayCode.objectCharaNowBase.transform.FindChild("bg").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[now_material];

		// NEWマークがあった場合には過剰評価モードＯＦＦ
		if (now_material == 0) PlayCode.objectCharaNowBase.transform.FindChild("mask").gameObject.SetActive(false);
		else PlayCode.objectCharaNowBase.transform.FindChild("mask").gameObject.SetActive(true);

		// セット
		PlayCode.objectCharaNowBase.SetActive(true);

		// 座標を格納しとく
		for (int i = 0; i < 3; i ++) {
			// Missing position_attack children become Vector3.zero, so a tap may place the attack
			// at the origin.
			if (PlayCode.objectCharaNowBase.transform.FindChild("position_attack" + i) != null) {
				PlayCode.position_attack[i] = PlayCode.objectCharaNowBase.transform.FindChild("position_attack" + i).transform.position;
			}else {
				PlayCode.position_attack[i] = Vector3.zero;
			}
		}
		if (PlayCode.objectCharaNowBase.transform.FindChild("position_mark") != null) {
			PlayCode.position_mark = PlayCode.objectCharaNowBase.transform.FindChild("position_mark").transform.position;
			// The mark position keeps the child's x and y with z -1, and its local rotation is
			// kept for showMark.
			PlayCode.position_mark.z = -1.0f;

			PlayCode.position_angle_mark = PlayCode.objectCharaNowBase.transform.FindChild("position_mark").transform.localEulerAngles;
		}else {
			PlayCode.position_mark = Vector3.zero;
			PlayCode.position_angle_mark = Vector3.zero;
		}
		if (PlayCode.objectCharaNowBase.transform.FindChild("position_message") != null) {
			PlayCode.position_message = PlayCode.objectCharaNowBase.transform.FindChild("position_message").transform.position;
			// The message position keeps the child's x and y with z -10.
			PlayCode.position_message.z = -10.0f;

			PlayCode.position_angle_message = PlayCode.objectCharaNowBase.transform.FindChild("position_message").transform.localEulerAngles;
		}else {
			PlayCode.position_message = Vector3.zero;
			PlayCode.position_angle_message = Vector3.zero;
		}

		// 次のババアアセットの読み込み
		if (PlayCode.objectCharaNextBase != null) {
			GameObject.Destroy(PlayCode.objectCharaNextBase);
			PlayCode.objectCharaNextBase = null;
			Resources.UnloadAsset(PlayCode.objectCharaNextBase);
		}
		// The queued character is created from prefabCharaBase[next_index] and parked at x 5.64
		// until room_in runs.
		if (PlayCode.objectCharaNextBase == null) PlayCode.objectCharaNextBase = (GameObject)GameObject.Instantiate(PlayCode.mainProcessCode.prefabCharaBase[next_index]);

		// 座標を再度設定しとくよ
		pos = PlayCode.objectCharaNextBase.transform.position;
		pos.x = 5.64f;
		PlayCode.objectCharaNextBase.transform.position = pos;

		pos = PlayCode.objectCharaNextBase.transform.position;
		pos.y = 0;
		PlayCode.objectCharaNextBase.transform.position = pos;

		pos = PlayCode.objectCharaNextBase.transform.position;
		pos.z = 3.0f;
		PlayCode.objectCharaNextBase.transform.position = pos;

		// マテリアル替えるよ
		if (PlayCode.objectCharaNextBase.transform.FindChild("center/set/parts_sub") != null) {
			((Renderer)PlayCode.objectCharaNextBase.transform.FindChild("center/set/parts_sub").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[next_material];
			PlayCode.objectCharaNextBase.transform.FindChild("center/set/parts_sub").gameObject.SetActive(true);
		}
		
		((Renderer)PlayCode.objectCharaNextBase.transform.FindChild("center/set/parts").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[next_material];
		PlayCode.objectCharaNextBase.transform.FindChild("center/set/parts").gameObject.SetActive(true);

		((Renderer)PlayCode.objectCharaNextBase.transform.FindChild("center/set/normal").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[next_material];
		PlayCode.objectCharaNextBase.transform.FindChild("center/set/normal").gameObject.SetActive(true);

		((Renderer)PlayCode.objectCharaNextBase.transform.FindChild("center/set/wake").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[next_material];
		// Like the current character, the queued one starts with the wake sprite hidden.
		PlayCode.objectCharaNextBase.transform.FindChild("center/set/wake").gameObject.SetActive(false);

		((Renderer)PlayCode.objectCharaNextBase.transform.FindChild("bg").GetComponent(typeof(Renderer))).material = PlayCode.mainProcessCode.materialOnChara[next_material];

		// NEWマークがあった場合には過剰評価モードＯＦＦ
		if (next_material == 0) PlayCode.objectCharaNextBase.transform.FindChild("mask").gameObject.SetActive(false);
		else PlayCode.objectCharaNextBase.transform.FindChild("mask").gameObject.SetActive(true);

		// セット
		PlayCode.objectCharaNextBase.SetActive(true);
	}

	// ババア振り分け処理
	public virtual void siftChara () {
		// ババアリセット
		this.resetChara();

		// リセットしたらアニメーションを再生する
		PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectCharaNextBase.GetComponent(typeof(Animation)), "room_in");
		// process in mode 1 waits on room_in of the queued character, not on room_out.
		PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectCharaNowBase.GetComponent(typeof(Animation)), "room_out");
	}

	// 倒す
	public virtual void wakeChara (int index) {
		// The normal sprite is swapped for the wake sprite. Index 7 also hides its parts object.
		PlayCode.objectCharaNowBase.transform.FindChild("center/set/normal").gameObject.SetActive(false);
		PlayCode.objectCharaNowBase.transform.FindChild("center/set/wake").gameObject.SetActive(true);

		// 強制的に怯ませる
		if (index == 7) {
			// 机
			PlayCode.objectCharaNowBase.transform.FindChild("center/set/parts").gameObject.SetActive(false);
		}
	}

	// 記号表示
	public virtual void showMark (int type) {
		// Each mark starts at scale 0 at position_mark and is then played in. Type 0 shows
		// nothing.
		if (type == 0) {
		}else if (type == 1) {
			PlayCode.refarenceMarkHatenaBase.transform.position = PlayCode.position_mark;
			PlayCode.refarenceMarkHatenaBase.transform.localEulerAngles = PlayCode.position_angle_mark;
			PlayCode.refarenceMarkHatenaBase.transform.localScale = new Vector3(0,0,0);
			PlayCode.refarenceMarkHatenaBase.SetActive(true);
			PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarenceMarkHatenaBase.GetComponent(typeof(Animation)), "mark_hatena_in");
		}else if (type == 2) {
			PlayCode.refarenceMarkBikkuriBase.transform.position = PlayCode.position_mark;
			PlayCode.refarenceMarkBikkuriBase.transform.localEulerAngles = PlayCode.position_angle_mark;
			PlayCode.refarenceMarkBikkuriBase.transform.localScale = new Vector3(0,0,0);
			PlayCode.refarenceMarkBikkuriBase.SetActive(true);
			PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarenceMarkBikkuriBase.GetComponent(typeof(Animation)), "mark_bikkuri_in");
		}else if (type == 3) {
			PlayCode.refarenceMarkNemuriBase.transform.position = PlayCode.position_mark;
			PlayCode.refarenceMarkNemuriBase.transform.localEulerAngles = PlayCode.position_angle_mark;
			PlayCode.refarenceMarkNemuriBase.transform.localScale = new Vector3(0,0,0);
			PlayCode.refarenceMarkNemuriBase.SetActive(true);
			PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarenceMarkNemuriBase.GetComponent(typeof(Animation)), "mark_nemuri_in");
		}
	}

	// 記号非表示
	public virtual void hideMark (int type) {
		// hideMark plays only the out animation. The mark object itself stays active until
		// resetMark.
		if (type == 0) {
		}else if (type == 1) {
			PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarenceMarkHatenaBase.GetComponent(typeof(Animation)), "mark_hatena_out");
		}else if (type == 2) {
			PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarenceMarkBikkuriBase.GetComponent(typeof(Animation)), "mark_bikkuri_out");
		}else if (type == 3) {
			PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.refarenceMarkNemuriBase.GetComponent(typeof(Animation)), "mark_nemuri_out");
		}
	}

	// 記号初期化
	public virtual void resetMark () {
		// resetMark deactivates all three marks directly, without out animations.
		PlayCode.refarenceMarkHatenaBase.SetActive(false);
		PlayCode.refarenceMarkBikkuriBase.SetActive(false);
		PlayCode.refarenceMarkNemuriBase.SetActive(false);
	}

	// 指追加
	public virtual void addFinger () {
		// addFinger fills the first empty slot among the first 7. When all 7 are set, it does
		// nothing.
		for (int i = 0; i < 10; i ++) {
			if (i >= PlayCode.SLEEP_COUNT) break;

			if (PlayCode.fingers[i] == 0) {
				PlayCode.fingers[i] = 1;
				PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectPlayBase.transform.FindChild("anim/base/fingerBase/finger" + i).GetComponent(typeof(Animation)), "finger_in");
				break;
			}
		}
	}

	// 指をすべて削除
	public virtual void removeAllFinger () {
		// removeAllFinger scans all 10 slots and plays finger_out only on slots that were set.
		for (int i = 0; i < 10; i ++) {
			if (PlayCode.fingers[i] == 1) {
				PlayCode.fingers[i] = 0;
				PlayCode.mainProcessCode.setAnimation((Animation)PlayCode.objectPlayBase.transform.FindChild("anim/base/fingerBase/finger" + i).GetComponent(typeof(Animation)), "finger_out");
			}
		}
	}

	// 指を数える
	public virtual int checkFingerCount () {
		// Counts set slots over all 10 entries. The sleep check compares the result with
		// SLEEP_COUNT.
		int count = 0;
		for (int i = 0; i < 10; i ++) {
			if (PlayCode.fingers[i] == 1) count += 1;
		}
		return count;
	}

	// ループ指モーションセット
	public virtual void setLoopFinger () {
		for (int i = 0; i < 10; i ++) {
			// Each set finger loops with a time argument of 1.0 - 0.1·i. For example, slot 3 gets
			// 0.7.
			if (PlayCode.fingers[i] == 1) PlayCode.mainProcessCode.setAnimationWithTime((Animation)PlayCode.objectPlayBase.transform.FindChild("anim/base/fingerBase/finger" + i).GetComponent(typeof(Animation)), "finger_loop", 1.0f - 0.1f * i);
		}
	}

	// レベル確認下スコア取得
	public virtual float checkLevelGetScore () {
		// The score per tap is LEVEL_GET_SCORE_FIRST_NUM × LEVEL_GET_CALC^(data_level - 1). Level
		// 1 or lower gets the base value, and level 3 multiplies it twice.
		float score = 0;
		score = DataCode.LEVEL_GET_SCORE_FIRST_NUM;
		for (int i = 1; i < MainProcessCode.data_level; i ++) score *= DataCode.LEVEL_GET_CALC;
		return score;
	}

	// ハート初期化
	public virtual void initHeart () {
		// Existing heart objects are reused. Each one is reset and parked at x = y = 1000.
		for (int i = 0; i < PlayCode.HEART_MAX; i ++) {
			if (PlayCode.objectHeartBase[i] == null) PlayCode.objectHeartBase[i] = (GameObject)GameObject.Instantiate(PlayCode.mainProcessCode.prefabHeartBase);
			PlayCode.heart_on[i] = 0;
			PlayCode.heart_time[i] = 0;
			PlayCode.heart_pos[i] = Vector2.zero;

			// 座標を再度設定しとくよ
			Vector3 pos = PlayCode.objectHeartBase[i].transform.position;
			pos.x = 1000;
			PlayCode.objectHeartBase[i].transform.position = pos;

			pos = PlayCode.objectHeartBase[i].transform.position;
			pos.y = 1000;
			PlayCode.objectHeartBase[i].transform.position = pos;
		}
	}

	// ハート動作
	public virtual void updateHeart () {
		for (int i = 0; i < PlayCode.HEART_MAX; i ++) {
			if (PlayCode.heart_on[i] == 1) {
				// Each heart lives 2 s, then is freed and parked again.
				PlayCode.heart_time[i] -= Time.deltaTime * 1.0f;
				if (PlayCode.heart_time[i] <= 0) {
					PlayCode.heart_on[i] = 0;
					PlayCode.heart_time[i] = 0;
					PlayCode.heart_pos[i] = Vector2.zero;

					// 座標を再度設定しとくよ
					Vector3 pos = PlayCode.objectHeartBase[i].transform.position;
					pos.x = 1000;
					PlayCode.objectHeartBase[i].transform.position = pos;

					pos = PlayCode.objectHeartBase[i].transform.position;
					pos.y = 1000;
					PlayCode.objectHeartBase[i].transform.position = pos;
				}
			}
		}

		// 睡眠状態か確認
		if (PlayCode.sleep == 1) {
			// While sleeping, a heart is added every 0.2 s. With a 2 s life, about 10 are active
			// at once, under HEART_MAX.
			PlayCode.heart_add_time -= Time.deltaTime * 1.0f;
			if (PlayCode.heart_add_time <= 0) {
				PlayCode.heart_add_time = 0;
				PlayCode.heart_add_time = 0.2f;

				this.addHeart();
			}
		}
	}

	// ハート追加
	public virtual void addHeart () {
		// addHeart takes the first free slot and places it at a random x in ±2.2 and y in ±4.4.
		// When all 16 are busy, it adds nothing.
		for (int i = 0; i < PlayCode.HEART_MAX; i ++) {
			if (PlayCode.heart_on[i] == 0) {
				PlayCode.heart_on[i] = 1;
				PlayCode.heart_time[i] = 2.0f;
				PlayCode.heart_pos[i] = new Vector2(UnityEngine.Random.Range(-2.2f, 2.2f), UnityEngine.Random.Range(-4.4f, 4.4f));

				// 座標を再度設定しとくよ
				Vector3 pos = PlayCode.objectHeartBase[i].transform.position;
				pos.x = PlayCode.heart_pos[i].x;
				PlayCode.objectHeartBase[i].transform.position = pos;

				pos = PlayCode.objectHeartBase[i].transform.position;
				pos.y = PlayCode.heart_pos[i].y;
				PlayCode.objectHeartBase[i].transform.position = pos;

				PlayCode.objectHeartBase[i].GetComponent<ParticleSystem>().Play();

				break;
			}
		}
	}

	// ハート削除
	public virtual void destroyHeart () {
		// Slots are nulled so the next initHeart creates fresh objects.
		for (int i = 0; i < PlayCode.HEART_MAX; i ++) {
			if (PlayCode.objectHeartBase[i] != null) {
				GameObject.Destroy(PlayCode.objectHeartBase[i]);
				PlayCode.objectHeartBase[i] = null;
				Resources.UnloadAsset(PlayCode.objectHeartBase[i]);
			}
		}
	}

	// エフェクト初期化
	public virtual void initSucks () {
		// Existing effect objects are reused. Each one is reset and parked at x = y = 1000.
		for (int i = 0; i < PlayCode.SUCKS_MAX; i ++) {
			if (PlayCode.objectSucksBase[i] == null) PlayCode.objectSucksBase[i] = (GameObject)GameObject.Instantiate(PlayCode.mainProcessCode.prefabSucksBase);
			PlayCode.sucks_on[i] = 0;
			PlayCode.sucks_time[i] = 0;

			// 座標を再度設定しとくよ
			Vector3 pos = PlayCode.objectSucksBase[i].transform.position;
			pos.x = 1000;
			PlayCode.objectSucksBase[i].transform.position = pos;

			pos = PlayCode.objectSucksBase[i].transform.position;
			pos.y = 1000;
			PlayCode.objectSucksBase[i].transform.position = pos;
		}
	}

	// エフェクト動作
	public virtual void updateSucks () {
		// Each effect lives 1 s, then is freed and parked. Its particle systems are not stopped
		// here.
		for (int i = 0; i < PlayCode.SUCKS_MAX; i ++) {
			if (PlayCode.sucks_on[i] == 1) {
				PlayCode.sucks_time[i] -= Time.deltaTime * 1.0f;
				if (PlayCode.sucks_time[i] <= 0) {
					PlayCode.sucks_on[i] = 0;
					PlayCode.sucks_time[i] = 0;

					// 座標を再度設定しとくよ
					Vector3 pos = PlayCode.objectSucksBase[i].transform.position;
					pos.x = 1000;
					PlayCode.objectSucksBase[i].transform.position = pos;

					pos = PlayCode.objectSucksBase[i].transform.position;
					pos.y = 1000;
					PlayCode.objectSucksBase[i].transform.position = pos;
				}
			}
		}
	}

	// エフェクト追加
	public virtual void addSucks (Vector2 vec) {
		// addSucks takes the first free slot, moves it to vec and plays its three particle
		// children.
		for (int i = 0; i < PlayCode.SUCKS_MAX; i ++) {
			if (PlayCode.sucks_on[i] == 0) {
				PlayCode.sucks_on[i] = 1;
				PlayCode.sucks_time[i] = 1.0f;

				// 座標を再度設定しとくよ
				Vector3 pos = PlayCode.objectSucksBase[i].transform.position;
				pos.x = vec.x;
				PlayCode.objectSucksBase[i].transform.position = pos;

				pos = PlayCode.objectSucksBase[i].transform.position;
				pos.y = vec.y;
				PlayCode.objectSucksBase[i].transform.position = pos;

				PlayCode.objectSucksBase[i].transform.FindChild("effectHeart0").GetComponent<ParticleSystem>().Play();
				PlayCode.objectSucksBase[i].transform.FindChild("effectHeart1").GetComponent<ParticleSystem>().Play();
				PlayCode.objectSucksBase[i].transform.FindChild("effectHeart2").GetComponent<ParticleSystem>().Play();

				break;
			}
		}
	}

	// エフェクト削除
	public virtual void removeSucks () {
		// Every slot is freed, parked and stopped, whether it was in use or not.
		for (int i = 0; i < PlayCode.SUCKS_MAX; i ++) {
			PlayCode.sucks_on[i] = 0;
			PlayCode.sucks_time[i] = 0;

			// 座標を再度設定しとくよ
			Vector3 pos = PlayCode.objectSucksBase[i].transform.position;
			pos.x = 1000;
			PlayCode.objectSucksBase[i].transform.position = pos;

			pos = PlayCode.objectSucksBase[i].transform.position;
			pos.y = 1000;
			PlayCode.objectSucksBase[i].transform.position = pos;

			PlayCode.objectSucksBase[i].transform.FindChild("effectHeart0").GetComponent<ParticleSystem>().Stop();
			PlayCode.objectSucksBase[i].transform.FindChild("effectHeart1").GetComponent<ParticleSystem>().Stop();
			PlayCode.objectSucksBase[i].transform.FindChild("effectHeart2").GetComponent<ParticleSystem>().Stop();
		}
	}

	// エフェクト破棄
	public virtual void destroySucks () {
		// Slots are nulled so the next initSucks creates fresh objects.
		for (int i = 0; i < PlayCode.SUCKS_MAX; i ++) {
			if (PlayCode.objectSucksBase[i] != null) {
				GameObject.Destroy(PlayCode.objectSucksBase[i]);
				PlayCode.objectSucksBase[i] = null;
				Resources.UnloadAsset(PlayCode.objectSucksBase[i]);
			}
		}
	}

	// 円と円のヒットチェック
	public virtual bool hitCheck (float ax, float ay, float ar, float bx, float by, float br) {
		// Two circles hit when the distance between centers is less than the sum of the radii.
		// Touching circles do not hit: centers (0,0) and (3,4) with radii 1 and 4 are 5 apart, 5 <
		// 5 is false, so the result is false.
		bool hit = false;

		float x = bx - ax;
		float y = by - ay;
		float r = Mathf.Sqrt(x * x + y * y);
		if (r < ar + br) hit = true;
		else hit = false;

		return hit;
	}

	public virtual void Main () {}
}
