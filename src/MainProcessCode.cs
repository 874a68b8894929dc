/*
 * Drives the whole game from one MonoBehaviour. Awake finds the per-screen components under
 * System, creates the shared overlay objects, and loads and then resaves the saved data; Start
 * brings up the ad and analytics plugins by message. Each LateUpdate first copies any newly
 * delivered remote settings into DataCode. It then lets a pending state change, a wait timer or a
 * showing Unity ad take the frame, and otherwise serves at most one open overlay before calling
 * the current screen's process. Screens request transitions through setChangeState, and
 * updateChangeState later calls the target screen's init once the fade timer runs out; most shared
 * state sits in public static fields, with PlayerPrefs holding the saved part.
 */
using UnityEngine;

using System.Collections.Generic;

// メイン処理
public class MainProcessCode : MonoBehaviour
{
	// 必ず記述
	static public ConnectionCode connectionCode;
	/// <summary>
	/// Awake fills these from fixed paths under System; if any path is missing, GameObject.Find
	/// returns null and Awake stops with an exception before the overlays and data are set up.
	/// </summary>
	static public ResourceCode resourceCode;
	static public IntroCode introCode;
	static public PlayCode playCode;
	static public DeadCode deadCode;
	static public ResultCode resultCode;
	static public LibCode libCode;
	static public GirlCode girlCode;
	static public HelpCode helpCode;
	
	
	// テスト用
	public const bool DEBUG_RESET_SAVE = false;
	
	// テスト用
	public const bool DEBUG_IGNORE_SAVE = false;

	// テスト用
	static public bool DEBUG_NO_AD = false;
	
	// プレファブ呼び出し
	public GameObject prefabFadeBase;
	/// <summary>
	/// Together with prefabFadeBase, these prefabs are instantiated in Awake only while the
	/// matching static object field below is still null.
	/// </summary>
	public GameObject prefabTrapCenterBase;
	public GameObject prefabReviewStarBase;
	public GameObject prefabNetworkBase;
	public GameObject prefabNewCharaBase;
	
	// スプライト呼び出し
	public Sprite[] spriteChara = new Sprite[DataCode.CHARA_MAX];
	
	// マテリアル呼び出し
	public Material[] materialOnChara = new Material[2];
	
	// プレファブ呼び出し
	public GameObject[] prefabCharaBase = new GameObject[DataCode.CHARA_MAX]; // 15人分
	
	public GameObject prefabHeartBase;
	public GameObject prefabSucksBase;
	
	// プレファブ出力用
	static public GameObject objectFadeBase;
	/// <summary>
	/// Static, so they outlive this component; Awake creates each only when it is null, and a
	/// destroyed Unity object also compares equal to null.
	/// </summary>
	static public GameObject objectTrapCenterBase;
	static public GameObject objectReviewStarBase;
	static public GameObject objectNetworkBase;
	static public GameObject objectNewCharaBase;
	
	// 振動させるオブジェクト
	static public GameObject refarenceVibrationObject;
	
	// メインステートはシステムの処理
	static public int main_state = 0;
	
	// ステートの変更とタイプ
	static public int change_state = 0;
	/// <summary>
	/// Set to main_state in updateChangeState just before the target screen's init runs, so it
	/// holds the screen that was current when the switch happened.
	/// </summary>
	static public int change_state_old = 0;
	
	// 定数
	public const int STATE_NULL = 0; // NULL状態
	/// <summary>
	/// main_state and change_state hold one of these values. STATE_NULL in change_state means no
	/// transition is pending; in main_state it makes LateUpdate run the startup branch.
	/// </summary>
	public const int STATE_RESOURCE = 1000; // リソース管理状態
	public const int STATE_INTRO = 2000; // イントロ処理
	public const int STATE_PLAY = 3000; // プレイ処理
	public const int STATE_DEAD = 3500; // 死亡判定
	public const int STATE_RESULT = 3700; // 結果処理
	public const int STATE_LIB = 4000; // ライブラリ処理
	public const int STATE_GIRL = 5000; // 娘っ子トップ画面
	public const int STATE_HELP = 6000; // ヘルプ
	
	// ステート切以降は０．５秒で
	public const float CHANGE_STATE_TIMER_SPEED = 0.5f;
	
	// サブステート
	static public int sub_state = 0;
	
	// 待機タイマー
	static public float wait_timer = 0;
	
	// サスペンドだかレジュームだか判定用キー
	static public int suspend_resume_key = 0;
	
	// ステートの切り替え待ちタイマー
	static public float change_state_timer = 0;
	
	// ステートに変化があった場合に出す画面エフェクトの変更用
	static public int change_state_type = 0;
	
	// ライブラリの選択インデックス
	static public int lib_selected_index = 0;
	
	// トラップのフラグ、中央トラップフラグ、トラップの出現回数、トラップのリフレッシュカウント
	static public bool trap_flag = false;
	/// <summary>
	/// trap_flag stops showTrap and hideTrap from running twice in a row. trap_count counts normal
	/// traps and decides when the center trap appears. trap_reflesh_count counts hides before the
	/// slot 1 banner is destroyed and recreated.
	/// </summary>
	static public bool trap_center_flag = false;
	static public int trap_count = 0;
	static public int trap_reflesh_count = 0;
	
	// インタースティシャル早回し用のフラグ、インタースティシャルのカウント
	static public bool interstitial_load = false;
	/// <summary>
	/// False means showTrap displayed an interstitial that has not been reloaded; the center-trap
	/// tap handler reloads it and sets this back to true.
	/// </summary>
	static public int interstitial_count = 0;
	
	// レビューフラグ
	static public bool review_flag = false;
	
	// 通信せぇへんで〜
	static public bool network_flag = false;
	
	// 新しい娘っ子じゃ
	static public bool new_flag = false;
	
	// バイブルのデータ
	static public Vector2 object_vibration_pos = Vector2.zero;
	/// <summary>
	/// setObjectVibration records the rest position, size and duration here; updteObjectVibration
	/// jitters the object around that rest position until the timer runs out.
	/// </summary>
	static public float object_vibration_size = 0;
	static public float object_vibration_timer = 0;
	
	// 最終スコア
	static public float score = 0;
	
	// ヘルプに行くぜ
	static public bool goto_help = false;
	
	// イントロからヘルプに行くぜ
	static public bool help_from_intro = false;

	// ばばあ死亡フラグ
	static public bool babaa_dead = false;
	
	// 回転防止トランザクション
	static public int lib_page_transaction = 0;
	
	// 音量データ
	static public float data_volume = 0;
	
	// レビューフラグ
	static public int data_is_review = 0;
	
	// 起動回数
	static public int data_launch_count = 0;
	
	// バイブデータ
	static public int data_vib = 0;
	
	// 今日のUNIXタイム
	static public int data_start_unixtime = 0;
	
	// ハイスコアデータ
	static public float data_hi_score = 0;
	
	// 所持ポイントデータ
	static public float data_stock_score = 0;
	
	// ゲージポイントデータ
	static public float data_gauge_score = 0;
	
	// レベルデータ
	static public int data_level = 0;
	
	// 娘っ子開放場所のデータ
	static public int[] data_open = new int[DataCode.CHARA_MAX];
	
	// 娘っ子新規ノットファウンド
	static public int[] data_new = new int[DataCode.CHARA_MAX];
	
	// 娘っ子開放待ち時間
	static public int[] tmp_sec = new int[DataCode.CHARA_MAX];
	
	// 起動してきたときの処理
	public void Awake()
	{
		// そもそもの処理なのでゲームスピードは通常で
		Time.timeScale = 1;
		
		// ＡＰＫファイルを出力するときはVSync下げちゃ駄目ですよ
		Application.targetFrameRate = 60;
		// targetFrameRate is only honoured when vSyncCount is 0.
		QualitySettings.vSyncCount = 0;
		
		// コードたち
		connectionCode = GameObject.Find("System/ConnectionCode").GetComponent(typeof(ConnectionCode)) as ConnectionCode;
		resourceCode = GameObject.Find("System/ResourceCode").GetComponent(typeof(ResourceCode)) as ResourceCode;
		introCode = GameObject.Find("System/IntroCode").GetComponent(typeof(IntroCode)) as IntroCode;
		playCode= GameObject.Find("System/PlayCode").GetComponent(typeof(PlayCode)) as PlayCode;
		deadCode = GameObject.Find("System/DeadCode").GetComponent(typeof(DeadCode)) as DeadCode;
		resultCode = GameObject.Find("System/ResultCode").GetComponent(typeof(ResultCode)) as ResultCode;
		libCode = GameObject.Find("System/LibCode").GetComponent(typeof(LibCode)) as LibCode;
		girlCode = GameObject.Find("System/GirlCode").GetComponent(typeof(GirlCode)) as GirlCode;
		helpCode = GameObject.Find("System/HelpCode").GetComponent(typeof(HelpCode)) as HelpCode;
		
		// 使われる効果演出用のオープン
		if(objectFadeBase == null) objectFadeBase = Instantiate(prefabFadeBase) as GameObject;
		if(objectTrapCenterBase == null) objectTrapCenterBase = Instantiate(prefabTrapCenterBase) as GameObject;
		// Overlays start hidden. The show methods activate them and set the flag that LateUpdate
		// checks; the fade object stays active.
		objectTrapCenterBase.SetActive(false);
		if(objectReviewStarBase == null) objectReviewStarBase = Instantiate(prefabReviewStarBase) as GameObject;
		objectReviewStarBase.SetActive(false);
		if(objectNetworkBase == null) objectNetworkBase = Instantiate(prefabNetworkBase) as GameObject;
		objectNetworkBase.SetActive(false);
		if(objectNewCharaBase == null) objectNewCharaBase = Instantiate(prefabNewCharaBase) as GameObject;
		objectNewCharaBase.SetActive(false);
		
		// データをロード
		loadData();
		
		// データをセーブ
		saveData();
		
		
	}
	
	// ゲームを開始するときの処理
	public void Start()
	{
		UnityAdsBuildIn.initialize("YOUR_UNITY_ADS_GAME_ID");

		// バナー広告を読み込む
		GameObject.Find("AdMobBannerCode").SendMessage("init");
		if(DEBUG_NO_AD == false) GameObject.Find("AdMobBannerCode").SendMessage("show");
		
		// スマートバナー広告を読み込む
		GameObject.Find("AdMobSmartBannerCode").SendMessage("init", 0);
		// The smart banner is initialised in two slots: slot 0 backs the center trap
		// (invokeShowTrap), and slot 1 backs the normal trap (showTrap, hideTrap).
		GameObject.Find("AdMobSmartBannerCode").SendMessage("init", 1);
		
		// インタースティシャルを読み込む
		GameObject.Find("AdMobInterstitialCode").SendMessage("init");
		// Treated as loaded from the start; showTrap clears this when it shows the interstitial.
		interstitial_load = true;
		
		// Rett解析用イニット
		GameObject.Find("IgaworksAOS").SendMessage("init");
	}
	
	// 全メモリを開放する
	public void destroyAll()
	{
		// 使われているコードたち
		resourceCode.destroy();
		// Calls every screen's destroy except connectionCode's, then forces a garbage collection.
		introCode.destroy();
		playCode.destroy();
		deadCode.destroy();
		resultCode.destroy();
		libCode.destroy();
		girlCode.destroy();
		helpCode.destroy();
		
		// ガベージコレクションを実行
		System.GC.Collect();
	}

	// サスペンドおよびレジュームのとき
	public void OnApplicationPause(bool pauseStatus)
	{
		// The key becomes 123456 only in LateUpdate's STATE_NULL branch, so pause and resume
		// events before that first main pass are ignored.
		if(suspend_resume_key == 123456)
		{
			if(pauseStatus == true)
			{
				Debug.Log("=== OnApplicationPause is Suspend!");
				
				// サスペンドするとき
				GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("CancelAll");
				// Pending notifications are cancelled before the three schedules are sent, with
				// their delays taken from DataCode.
				GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("ScheduleNormal_short", DataCode.LOCAL_PUSH_SHORT);
				GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("ScheduleNormal_midium", DataCode.LOCAL_PUSH_MIDIUM);
				GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("ScheduleNormal_long", DataCode.LOCAL_PUSH_LONG);
				GameObject.Find("IgaworksAOS").SendMessage("suspend");
			}
			else
			{
				Debug.Log("=== OnApplicationPause is Resume!");
				
				// レジュームするとき
				GameObject.Find("IgaworksAOS").SendMessage("resume");
			}
		}
	}
	
	// アプリが終了するときの処理
	public void OnApplicationQuit()
	{

		
		
	}
	
	// トランジションを行う必要がある場合にセットするぜ
	public void setChangeState(int state, int type)
	{
		// フェードイン（黒）の場合
		if(type == 0)
		{
			// Type 0 starts the fade-out and waits CHANGE_STATE_TIMER_SPEED seconds before the
			// switch. Type 1 switches on the next updateChangeState call. Any other type leaves
			// change_state_timer at whatever value it had.
			setAnimation(objectFadeBase.transform.Find("anim").GetComponent(typeof(Animation)) as Animation , "fade_out");
			change_state_timer = CHANGE_STATE_TIMER_SPEED;
		}
		
		// はい、処理なし
		if(type == 1)
		{
			change_state_timer = 0;
		}
		
		// A non-null change_state makes updateChangeState return true every frame until the
		// switch, which blocks all other LateUpdate work.
		change_state = state;
		change_state_type = type;
	}
	
	// ステートの変更処理
	public bool updateChangeState()
	{
		// フラグ
		bool flag = false;
		
		// ステート変更が行われた場合かどうか
		if(change_state != STATE_NULL)
		{
			// フラグを真にして
			flag = true;
			
			// ゆるやかに待ちタイマーを減らすぜ
			change_state_timer -= Time.deltaTime * 1;
			
			// ゼロ以下になったら
			if(change_state_timer <= 0)
			{
				// フェードイン（黒）の場合
				if(change_state_type == 0)
				{
					// The fade-in starts in the same frame as the target screen's init.
					setAnimation(objectFadeBase.transform.Find("anim").GetComponent(typeof(Animation)) as Animation , "fade_in");
				}
				
				// 前ステートに保存しておいて
				change_state_old = main_state;
				
				// ステート替え
				switch(change_state)
				{
					// リソース管理
					case STATE_RESOURCE:
					// A change_state value not listed here still gets cleared below, but no init
					// is called; main_state is not assigned in this method.
					resourceCode.init();
					break;
					
					// イントロ
					case STATE_INTRO:
					introCode.init();
					break;
					
					// プレイ
					case STATE_PLAY:
					playCode.init();
					break;
					
					// 死亡判定
					case STATE_DEAD:
					deadCode.init();
					break;
					
					// 結果
					case STATE_RESULT:
					resultCode.init();
					break;
					
					// ライブラリ
					case STATE_LIB:
					libCode.init();
					break;
					
					// 娘っ子トップ
					case STATE_GIRL:
					girlCode.init();
					break;
					
					// ヘルプ
					case STATE_HELP:
					helpCode.init();
					break;
				}
				
				// ステート入れ替え処理ここまで
				change_state = STATE_NULL;
			}
		}
		
		// Returns true on the frame the switch completes as well, so the new screen's process
		// first runs on the following frame. Example: type 0 sets the timer to 0.5, so at 60 fps
		// about 30 frames pass before init.
		return flag;
	}
	
	// 指定したインプット状態をチェックし初期化（チェックがあれば）
	public bool checkInput(int code)
	{
		// カウンタ変数
		int i = 0;
		
		// 返却の値にtrue（入力バッファにある）またはfalse（入力バッファにない）を返し
		bool flag = false;
		
		// InputCode.input_status has two slots. Every slot equal to code is reset to 0, so the
		// input is consumed and a second check in the same frame returns false.
		for(i=0; i<2; i++)
		{
			if(InputCode.input_status[i] == code)
			{
				InputCode.input_status[i] = 0;
				flag = true;
			}
		}
		
		return flag;
	}
	
	// 指定したインプット状態をチェックし初期化（チェックがあれば、ＮＵＬＬで初期化しない版）
	public bool checkInputNotChangeNull(int code)
	{
		// カウンタ変数
		int i = 0;
		
		// 返却の値にtrue（入力バッファにある）またはfalse（入力バッファにない）を返し
		bool flag = false;
		
		// Same scan as checkInput but leaves the slots untouched, so a later checkInput can still
		// consume the same input.
		for(i=0; i<2; i++)
		{
			if(InputCode.input_status[i] == code)
			{
				flag = true;
			}
		}
		
		return flag;
	}
	
	// 指定したダウンインプット状態をチェックし初期化（チェックがあれば）
	public bool checkDownInput(int code)
	{
		// カウンタ変数
		int i = 0;
		
		// 返却の値にtrue（入力バッファにある）またはfalse（入力バッファにない）を返し
		bool flag = false;
		
		// Same as checkInput, but on input_down_status.
		for(i=0; i<2; i++)
		{
			if(InputCode.input_down_status[i] == code)
			{
				InputCode.input_down_status[i] = 0;
				flag = true;
			}
		}
		
		return flag;
	}
	
	// セルに対して行われたインプットチェック
	public int checkCellInput()
	{
		// カウンタ変数
		int i = 0;
		
		// 返却の値に選択しているインデックスを入れておく
		int index = -1;
		
		for(i=0; i<2; i++)
		{
			// Codes from 30000000 to 30000000 + CELL_MAX inclusive map to cell indices; for
			// example, 30000007 gives 7. If both slots match, the second wins. -1 means no cell
			// input, and slots are not cleared.
			if((InputCode.input_status[i] >= 30000000) && (InputCode.input_status[i] <= (30000000 + DataCode.CELL_MAX)))
			{
				index = InputCode.input_status[i] - 30000000;
			}
		}
		
		return index;
	}
	
	// 更新の後処理
	public void LateUpdate()
	{
		// Only the exact value 12345 triggers the copy. Resetting it to 0 first means the copy
		// runs once each time updateFinish is set to 12345 again.
		if((RemoteSettingsCode.updateFinish == 12345))
		{
			// 終了フラグクリア
			RemoteSettingsCode.updateFinish = 0;
			
			// 各データの入れ替え
			DataCode.TRAP_CENTER_COUNT = RemoteSettingsCode._AndroidTrapCenterCount;
			DataCode.TRAP_CENTER_COUNT_RAND = RemoteSettingsCode._AndroidTrapCenterCountRand;
			DataCode.TRAP_REFLESH_COUNT = RemoteSettingsCode._AndroidTrapRefleshCount;
			DataCode.TRAP_TIME = RemoteSettingsCode._AndroidTrapTime;
			DataCode.INTERSTITIAL_COUNT = RemoteSettingsCode._AndroidInterstitialCount;
			DataCode.REVIEW_TO_BONUS = RemoteSettingsCode._AndroidReviewToBonus;
			DataCode.REVIEW_TO_BONUS_COUNT = RemoteSettingsCode._AndroidReviewToBonusCount;
			DataCode.OSUSUME = RemoteSettingsCode._AndroidOsusume;
			DataCode.LEVEL_GET_SCORE_FIRST_NUM = RemoteSettingsCode._SystemLevelGetScoreFirstNum;
			DataCode.LEVEL_GET_CALC = RemoteSettingsCode._SystemLevelGetCalc;
			DataCode.LEVEL_UP_SCORE_FIRST_NUM = RemoteSettingsCode._SystemLevelUpScoreFirstNum;
			DataCode.LEVEL_UP_CALC = RemoteSettingsCode._SystemLevelUpCalc;
			DataCode.BONUS_SCORE = RemoteSettingsCode._SystemBonusScore;
			DataCode.FIRST_CHARA_WAIT_TIME = RemoteSettingsCode._SystemFirstCharaWaitTime;
			DataCode.SECOND_CHARA_WAIT_TIME = RemoteSettingsCode._SystemSecondCharaWaitTime;
			DataCode.CHARA_MOVE_TIME = RemoteSettingsCode._SystemCharaMoveTime;

			// テストコードの為ＣＰＥだけ合わせておく
			DataCode.TAPJOY_CPE_LV = RemoteSettingsCode._SystemTapJoyCPELV;
		}
		
		// ステート変更中は何もしない
		if(updateChangeState() == true)
		{
			// Each early return here and below also skips InputCode.clearInput. Input left in the
			// buffer during a transition, wait or ad is therefore still there afterwards.
			return;
		}
		
		// ため処理
		if(wait_timer != 0)
		{
			// The frame in which the timer reaches 0 still returns; the screen resumes on the next
			// frame.
			wait_timer -= Time.deltaTime * 1;
			if(wait_timer <= 0)
			{
				wait_timer = 0;
			}
			return;
		}
		
		// 広告が表示中は何も処理はしない
		if(UnityAdsBuildIn.isShowing() == true)
		{
			return;
		}
		
		// 広告が表示中に何するかがインセンがどうとかなので
		if(UnityAdsBuildIn.checkIncentive() == true)
		{
			UnityAdsBuildIn.setIncentive(false);
		}
		
		// 中央トラップが出ていたらトラップ座標を偏向判定する
		if(trap_center_flag == true)
		{
			// 黒い破れをタップしても判定が入るようにする
			if(checkInput(10000300) == true)
			{
				// タップＳＥ
				SoundCode.playSE(0, true);
				
				// トラップフラグを中央トラップフラグに切り替えて
				trap_center_flag = false;
				
				// 破れを消して
				objectTrapCenterBase.SetActive(false);
				
				// トラップを消して
				hideTrap();
				
				// バナー広告を初期化して
				GameObject.Find("AdMobSmartBannerCode").SendMessage("hide", 0);
				// The slot 0 banner is rebuilt here so invokeShowTrap can show it again for the
				// next center trap.
				GameObject.Find("AdMobSmartBannerCode").SendMessage("destroy", 0);
				GameObject.Find("AdMobSmartBannerCode").SendMessage("init", 0);
				
				// みねぼー広告なのか？
				if(interstitial_load == false)
				{
					// The interstitial is reloaded only if showTrap displayed it since the last
					// load.
					GameObject.Find("AdMobInterstitialCode").SendMessage("destroy");
					GameObject.Find("AdMobInterstitialCode").SendMessage("init");
					interstitial_load = true;
				}
			}
		}
		// レビュー画面のはたらき
		else if(review_flag == true)
		{
			// レビュー進まず－クリック
			if(checkInput(10000400) == true)
			{
				// タップＳＥ
				SoundCode.playSE(0, true);
				
				review_flag = false;
				hideReview();
			}
			
			// レビューに進む－クリック
			if(checkInput(10000410) == true)
			{
				// シェアＳＥ
				SoundCode.playSE(0, true);
				
				review_flag = false;
				hideReview();
				// The bonus is added, clamped to STOCK_SCORE_MAX and saved before reviewCall opens
				// the store page; reviewCall saves again after setting data_is_review.
				data_stock_score += DataCode.BONUS_SCORE;
				if(data_stock_score > DataCode.STOCK_SCORE_MAX) data_stock_score = DataCode.STOCK_SCORE_MAX;
				saveData();
				reviewCall();
			}
		}
		// ネットワーク接続的な。。
		else if(network_flag == true)
		{
			// 理解した－クリック
			if(checkInput(10000420) == true)
			{
				// タップＳＥ
				SoundCode.playSE(0, true);
				
				network_flag = false;
				hideNetwork();
			}
		}
		// 新しい仲間ヤンけ
		else if(new_flag == true)
		{
			// あんたいいヤンけ
			if(checkInput(10000430) == true)
			{
				// タップＳＥ
				SoundCode.playSE(0, true);
				
				new_flag = false;
				hideNewChara();
			}
		}
		// 特殊な画面になかったらメインの処理１へ行く
		else
		{
			// メイン処理を実行する
			switch(main_state)
			{
				// まだ何もしていない状態
				case STATE_NULL:
				// Runs while main_state is STATE_NULL. It applies the saved volume, arms pause
				// handling and starts the resource screen; main_state itself is not changed in
				// this class.
				SoundCode.setBGMVolume(data_volume);
				SoundCode.setSEVolume(data_volume);
				suspend_resume_key = 123456;
				resourceCode.init();
				break;
				
				// リソース管理状態
				case STATE_RESOURCE:
				resourceCode.process();
				break;
				
				// イントロ画面
				case STATE_INTRO:
				introCode.process();
				break;

				// プレイ画面
				case STATE_PLAY:
				playCode.process();
				break;
				
				// 死亡時画面
				case STATE_DEAD:
				deadCode.process();
				break;
				
				// リザルト画面
				case STATE_RESULT:
				resultCode.process();
				break;
				
				// ライブラリ画面
				case STATE_LIB:
				libCode.process();
				break;
				
				// 娘っ子トップ画面
				case STATE_GIRL:
				girlCode.process();
				break;
				
				// ヘルプ画面
				case STATE_HELP:
				helpCode.process();
				break;
			}
			
			// バイべー処理
			updteObjectVibration();
			
			// インプット処理（今回のフレーム分の処理データは削除しておく。ＰＣだと描画や処理フレームが一致していないと取りこぼしするから）
			InputCode.clearInput();
		}
	}
	
	// アニメーション系の処理（通常処理）
	public void setAnimation(Animation anim, string anim_str)
	{
		// The clip is reset to its start at normal speed before Play, so calling this on a running
		// clip restarts it.
		anim[anim_str].speed = 1;
		anim[anim_str].time = 0;
		anim.Play(anim_str);
	}

	// アニメーション系の処理（スピード指定）
	public void setAnimationWithSpeed(Animation anim, string anim_str, float speed)
	{
		anim[anim_str].speed = speed;
		anim[anim_str].time = 0;
		anim.Play(anim_str);
	}
	
	// アニメーション系の処理（指定再生）
	public void setAnimationWithTime(Animation anim, string anim_str, float time)
	{
		// Starts the clip at the given time in seconds instead of 0.
		anim[anim_str].speed = 1;
		anim[anim_str].time = time;
		anim.Play(anim_str);
	}
	
	// アニメーションをストップする
	public void stopAnimation(Animation anim, string anim_str)
	{
		// anim.Stop() stops every clip on the component, not only anim_str; the name is used only
		// to reset that clip's speed and time.
		anim[anim_str].speed = 1;
		anim[anim_str].time = 0;
		anim.Stop();
	}
	
	// アニメーションが再生されているかどうかチェックする
	public bool checkIsPlayAnimation(Animation anim, string anim_str)
	{
		bool flag = false;
		if((anim.IsPlaying(anim_str) == true))
		{
			flag = true;
		}
		return flag;
	}
	
	// アニメーションエナベルの設定を行う
	public void enabledAnimation(Animation anim, string anim_str, bool flag)
	{
		anim[anim_str].enabled = flag;
	}
	
	// 記録管理をロードする
	public void loadData()
	{
		// カウンタ変数
		int i = 0;
		
		// チェック
		int check = PlayerPrefs.GetInt("check");
		
		// チェックが取れなかったら記録のないプレイヤー用処理を行う
		if(check == 0)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install lands here;
			// saveData writes check as 1.
			Debug.Log("=== RESET DATA ===");
			
			
			PlayerPrefs.SetInt("check", 1);
			data_volume = 1.0f;
			
			data_is_review = 0;
			data_launch_count = 0;
			data_vib = 1;
			// Time-based unlocks in checkOpenCharas measure elapsed seconds from this value.
			data_start_unixtime = getUnixTime();
			
			data_hi_score = 0;
			data_stock_score = 0;
			data_gauge_score = 0;
			data_level = 1;
			
			for(i=0; i<DataCode.CHARA_MAX; i++)
			{
				data_open[i] = 0;
				data_new[i] = 0;
			}
			// Characters 0, 1, 2 and 14 start unlocked; among these, only 2 is flagged as new.
			data_open[0] = 1;
			data_open[1] = 1;
			data_open[2] = 1;
			data_open[14] = 1;
			

			data_new[0] = 0;
			data_new[1] = 0;
			data_new[2] = 1;
			data_new[14] = 0;
			
			
		}
		else
		{
			Debug.Log("=== CONTINUE DATA ===");
			
			// Keys absent from the stored data read back as 0 or 0.0 through the GetInt and
			// GetFloat defaults.
			data_volume = PlayerPrefs.GetFloat("data_volume");
			
			data_is_review = PlayerPrefs.GetInt("data_is_review");
			data_launch_count = PlayerPrefs.GetInt("data_launch_count");
			data_vib = PlayerPrefs.GetInt("data_vib");
			data_start_unixtime = PlayerPrefs.GetInt("data_start_unixtime");
			
			data_hi_score = PlayerPrefs.GetFloat("data_hi_score");
			data_stock_score = PlayerPrefs.GetFloat("data_stock_score");
			data_gauge_score = PlayerPrefs.GetFloat("data_gauge_score");
			data_level = PlayerPrefs.GetInt("data_level");
			
			for(i=0; i<DataCode.CHARA_MAX; i++)
			{
				data_open[i] = PlayerPrefs.GetInt("data_open[" + i + "]");
				data_new[i] = PlayerPrefs.GetInt("data_new[" + i + "]");
			}
		}
	}

	// 記録管理をセーブする
	public bool saveData()
	{
		// テスト用にセーブを無視する
		if(DEBUG_IGNORE_SAVE == true) return true;
		
		// カウンタ変数
		int i = 0;
		
		Debug.Log("=== SAVE DATA ===");
		
		// Writing check as 1 makes the next loadData take the continue branch.
		PlayerPrefs.SetInt("check", 1);
		PlayerPrefs.SetFloat("data_volume", data_volume);
		
		PlayerPrefs.SetInt("data_is_review", data_is_review);
		PlayerPrefs.SetInt("data_launch_count", data_launch_count);
		PlayerPrefs.SetInt("data_vib", data_vib);
		PlayerPrefs.SetInt("data_start_unixtime", data_start_unixtime);
		PlayerPrefs.SetFloat("data_hi_score", data_hi_score);
		PlayerPrefs.SetFloat("data_stock_score", data_stock_score);
		PlayerPrefs.SetFloat("data_gauge_score", data_gauge_score);
		PlayerPrefs.SetInt("data_level", data_level);
		
		for(i=0; i<DataCode.CHARA_MAX; i++)
		{
			PlayerPrefs.SetInt(("data_open[" + i + "]"), data_open[i]);
			PlayerPrefs.SetInt(("data_new[" + i + "]"), data_new[i]);
		}
		
		return false;
	}
	
	// トラップ広告を表示する
	public void showTrap()
	{
		// Example with TRAP_CENTER_COUNT 5: trap_count values 0 to 3 show the normal slot 1
		// banner. At 4, the center trap is armed and appears TRAP_TIME seconds later through
		// Invoke.
		if(trap_flag == true) return;
		
		trap_flag = true;
		
		// 出現した回数が紫の回数に満たなかったら通常のトラップを出す
		if(trap_count < (DataCode.TRAP_CENTER_COUNT - 1))
		{
			if(DEBUG_NO_AD == false) GameObject.Find("AdMobSmartBannerCode").SendMessage("show", 1);
		}
		// 出現した回数が紫の回数より多かったら
		else
		{
			trap_center_flag = true;
			Invoke("invokeShowTrap", DataCode.TRAP_TIME);
		}
		
		// 紫でなければ
		if(trap_center_flag == false)
		{
			// アドモブインタースティシャルを呼び出す（タイミング的に該当してるだけ）
			if(interstitial_count < (DataCode.INTERSTITIAL_COUNT - 1))
			{
				// Counted only for normal traps. With INTERSTITIAL_COUNT 3, counts 0 and 1 are
				// incremented, and the third normal trap shows the interstitial and resets the
				// count.
				interstitial_count +=1;
			}
			else
			{
				interstitial_load = false;
				interstitial_count = 0;
				GameObject.Find("AdMobInterstitialCode").SendMessage("show");
			}
		}
		
		// バナー広告は消しておく
		GameObject.Find("AdMobBannerCode").SendMessage("hide");
		
	}
	
	// インボーク定義（トラップ発動）
	public void invokeShowTrap()
	{
		// LateUpdate already treats trap_center_flag as set during the Invoke delay, so the
		// screen's process pauses before this overlay becomes visible.
		objectTrapCenterBase.SetActive(true);
		if(DEBUG_NO_AD == false) GameObject.Find("AdMobSmartBannerCode").SendMessage("show", 0);
	}
	
	// トラップ広告を非表示にする
	public void hideTrap()
	{
		// Example with TRAP_REFLESH_COUNT 3: the first two hides only hide slot 1; the third also
		// destroys and re-inits it and resets the counter to 0.
		if(trap_flag == false) return;
		
		trap_flag = false;
		
		// 紫じゃなかったらリフレッシュの際にHIDEをかけたり初期化する
		if(trap_count < (DataCode.TRAP_CENTER_COUNT - 1))
		{
			// リフレッシュのカウンタ値が足りなかったならリロード命令だけ送る
			if(trap_reflesh_count < (DataCode.TRAP_REFLESH_COUNT - 1))
			{
				GameObject.Find("AdMobSmartBannerCode").SendMessage("hide", 1);
				trap_reflesh_count +=1;
			}
			// リフレッシュのカウンタ値が足りていたのでリロードもインスタンスの初期化も行う
			else
			{
				GameObject.Find("AdMobSmartBannerCode").SendMessage("hide", 1);
				GameObject.Find("AdMobSmartBannerCode").SendMessage("destroy", 1);
				GameObject.Find("AdMobSmartBannerCode").SendMessage("init", 1);
				trap_reflesh_count = 0;
			}
			trap_count +=1;
		}
		// 紫だったら出現した回数をランダムに戻しておく
		else
		{
			// Random.Range on ints excludes the upper bound, so trap_count restarts between 0 and
			// TRAP_CENTER_COUNT_RAND inclusive; a higher restart value means fewer normal traps
			// before the next center one.
			trap_count = Random.Range(0, (DataCode.TRAP_CENTER_COUNT_RAND + 1));
		}
		
		// バナー広告は出しておく
		if(DEBUG_NO_AD == false) GameObject.Find("AdMobBannerCode").SendMessage("show");
	}
	
	// レビュー用トラップを出現させる
	public void showReview()
	{
		// レビュー文字変換用
		string review_text = string.Empty;
		
		// フラグを真にする
		review_flag = true;
		
		// <num>という置換文字を正式な数値に変更する
		review_text = (objectReviewStarBase.transform.FindChild("anim/base/text").GetComponent(typeof(TextMesh)) as TextMesh).text;
		// The text is replaced in place, so once <num> has been substituted, later calls find no
		// marker and keep the first BONUS_SCORE value.
		review_text = review_text.Replace("<num>", "" + DataCode.BONUS_SCORE);
		(objectReviewStarBase.transform.FindChild("anim/base/text").GetComponent(typeof(TextMesh)) as TextMesh).text = review_text;
		
		// インスタンスを表示する
		objectReviewStarBase.SetActive(true);
	}
	
	// レビューを非表示にする
	public void hideReview()
	{
		// インスタンスを消して終わり
		objectReviewStarBase.SetActive(false);
		
	}
	
	// 通信せぇへんで〜
	public void showNetwork()
	{
		// インスタンスだして終わり
		network_flag = true;
		// LateUpdate's network branch waits for input 10000420 and then clears the flag and hides
		// this object.
		objectNetworkBase.SetActive(true);
	}
	
	// 非表示にする
	public void hideNetwork()
	{
		// インスタンスを消して終わり
		objectNetworkBase.SetActive(false);
		
	}
	
	// 新しい仲間ヤンけ
	public void showNewChara(int num)
	{
		// The whole text is overwritten on every call, so repeated calls with different counts
		// each show their own number.
		new_flag = true;
		(objectNewCharaBase.transform.FindChild("anim/base/text").GetComponent(typeof(TextMesh)) as TextMesh).text = num + "体の新しい娘っ子が解放されました！";
		objectNewCharaBase.SetActive(true);
	}
	
	// 消すぜ
	public void hideNewChara()
	{
		objectNewCharaBase.SetActive(false);
	}
	
	// レビューしてもらいますねん
	public void reviewCall()
	{
		// 記録を残しておく
		data_is_review = 1;
		
		// データを保存して
		saveData();
		
		// ランディングページへ
		Application.OpenURL(DataCode.ANDROID_STORE_URL);
	}
	
	// シェアしてもらいます
	public void shareCall(string str, string texture_str)
	{
		// URLを表示
		str = str.Replace("<url>", DataCode.ANDROID_STORE_URL);
		
		// シェアするのだ
		if(texture_str == string.Empty)
		{
			// Only a texture_str equal to string.Empty takes the text-only share; any other value,
			// including null, goes to the image share.
			SocialConnector.Share(str , " ");
		}
		// イメージ付きシェアをするのだ
		else
		{
			GameObject.Find("AndroidImageShare").SendMessage("setText", str);
			GameObject.Find("AndroidImageShare").SendMessage("setImage", texture_str);
			GameObject.Find("AndroidImageShare").SendMessage("share");
		}
	}
	
	// 解析系
	public void sendUnityAnalytics(int @event)
	{
		// Sends one custom event named GameProgress, with a single key such as progress_3 set to
		// true.
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("progress_" + @event, true);
		UnityEngine.Analytics.Analytics.CustomEvent("GameProgress", dic);
	}
	
	// 画面を指定したサイズで振動させます（スタティック定義）
	static public void setObjectVibration(GameObject go, float size, float time)
	{
		// The rest position is read at call time, so calling this again during a shake records the
		// already offset position as the new rest point.
		refarenceVibrationObject = go;
		object_vibration_pos.x = go.transform.position.x;
		object_vibration_pos.y = go.transform.position.y;
		object_vibration_size = size;
		object_vibration_timer = time;
	}
	
	// 画面を指定したサイズで振動させます
	public void updteObjectVibration()
	{
		// 範囲外用
		if(refarenceVibrationObject == null) return;
		
		// タイマーを減らす
		object_vibration_timer -= Time.deltaTime * 1;
		
		// タイマーが0になったら元に戻す
		if(object_vibration_timer < 0)
		{
			// Once the timer drops below 0, x and y are put back to the rest point and the timer
			// is held at 0. The reference stays set, so later frames pass through both branches
			// doing nothing.
			object_vibration_timer = 0;
			Vector3 pos = refarenceVibrationObject.transform.position;
			pos.x = object_vibration_pos.x;
			refarenceVibrationObject.transform.position = pos;
			pos = refarenceVibrationObject.transform.position;
			pos.y = object_vibration_pos.y;
			refarenceVibrationObject.transform.position = pos;
		}
		
		// 動かす
		if(object_vibration_timer > 0)
		{
			Vector3 pos = refarenceVibrationObject.transform.position;
			// Each frame, both axes get a fresh offset in the range [-size, size] from the rest
			// point rather than from the last frame, so the object does not drift; z is never
			// touched.
			pos.x = object_vibration_pos.x + Random.Range(-object_vibration_size, object_vibration_size);
			refarenceVibrationObject.transform.position = pos;
			pos = refarenceVibrationObject.transform.position;
			pos.y = object_vibration_pos.y + Random.Range(-object_vibration_size, object_vibration_size);
			refarenceVibrationObject.transform.position = pos;
		}
	}
	
	// アドブロック作っちゃうぜ。一応パブリッシャーじゃロードはできたので便宜上チェック
	public bool checkNetwork()
	{
		bool flag = true;
		// Only NotReachable gives false; carrier data and local network both count as connected.
		if(NetworkReachability.NotReachable == Application.internetReachability) flag = false;
		return flag;
	}
	
	// ゲーム開始してからのUNIX時間
	public int getUnixTime()
	{
		
		// The epoch is moved 32400 seconds later and then subtracted from the local DateTime.Now.
		// DateTime subtraction ignores Kind, so the result is local wall-clock seconds since 1970
		// minus 32400.
		int GMT = 32400;
		System.DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		dt = dt.AddSeconds( GMT );
		System.DateTime dtNow = System.DateTime.Now;
		return (int)(dtNow - dt).TotalSeconds;
	}
	
	// 開放チェックを行う
	public int checkOpenCharas(int check_type)
	{
		// 保存する値
		int sec = 0;
		int elapsed_time = 0;
		int num = 0;
		int tmp = 0;
		
		// 時間管理も開放できるかどうか
		sec = getUnixTime();
		elapsed_time = sec - data_start_unixtime;
		

		// check_type 1 unlocks by level (characters 3, 4, 5, 7, 8, 10, 11, 13); check_type 0
		// unlocks by elapsed days (6, 9, 12); other values unlock nothing. Each unlock sets open
		// and new and adds one to the returned count. int.Parse throws if a CHARA_DATA threshold
		// entry is not a number.
		if((check_type == 1) && (data_level >= int.Parse(DataCode.CHARA_DATA[14])) && data_open[3] == 0)
		{
			data_open[3] = 1;
			data_new[3] = 1;
			num +=1;
		}
		
		if((check_type == 1) && (data_level >= int.Parse(DataCode.CHARA_DATA[18])) && data_open[4] == 0)
		{
			data_open[4] = 1;
			data_new[4] = 1;
			num +=1;
		}
		
		if((check_type == 1) && (data_level >= int.Parse(DataCode.CHARA_DATA[22])) && data_open[5] == 0)
		{
			data_open[5] = 1;
			data_new[5] = 1;
			num +=1;
		}
		
		if(check_type == 0)
		{
			tmp = int.Parse(DataCode.CHARA_DATA[25]);
			// Example: a CHARA_DATA[25] of 3 needs 72 hours, which is 259200 seconds. With 200000
			// seconds elapsed, tmp_sec[6] becomes 59200 for the countdown; once the threshold is
			// reached, tmp_sec is no longer updated.
			if(elapsed_time >= getHour2Sec(24 * tmp))
			{
				if(data_open[6] == 0)
				{
					data_open[6] = 1;
					data_new[6] = 1;
					num +=1;
				}
			}
			else
			{
				tmp_sec[6] = getHour2Sec(24 * tmp) - elapsed_time;
			}
		}
		
		if((check_type == 1) && (data_level >= int.Parse(DataCode.CHARA_DATA[30])) && data_open[7] == 0)
		{
			data_open[7] = 1;
			data_new[7] = 1;
			num +=1;
		}
		
		if((check_type == 1) && (data_level >= int.Parse(DataCode.CHARA_DATA[34])) && data_open[8] == 0)
		{
			data_open[8] = 1;
			data_new[8] = 1;
			num +=1;
		}
		
		if(check_type == 0)
		{
			tmp = int.Parse(DataCode.CHARA_DATA[37]);
			if(elapsed_time >= getHour2Sec(24 * tmp))
			{
				if(data_open[9] == 0)
				{
					data_open[9] = 1;
					data_new[9] = 1;
					num +=1;
				}
			}
			else
			{
				tmp_sec[9] = getHour2Sec(24 * tmp) - elapsed_time;
			}
		}
		
		if((check_type == 1) && (data_level >= int.Parse(DataCode.CHARA_DATA[42])) && data_open[10] == 0)
		{
			data_open[10] = 1;
			data_new[10] = 1;
			num +=1;
		}
		
		if((check_type == 1) && (data_level >= int.Parse(DataCode.CHARA_DATA[46])) && data_open[11] == 0)
		{
			data_open[11] = 1;
			data_new[11] = 1;
			num +=1;
		}
		
		if(check_type == 0)
		{
			tmp = int.Parse(DataCode.CHARA_DATA[49]);
			if(elapsed_time >= getHour2Sec(24 * tmp))
			{
				if(data_open[12] == 0)
				{
					data_open[12] = 1;
					data_new[12] = 1;
					num +=1;
				}
			}
			else
			{
				tmp_sec[12] = getHour2Sec(24 * tmp) - elapsed_time;
			}
		}
		
		if((check_type == 1) && (data_level >= int.Parse(DataCode.CHARA_DATA[54])) && data_open[13] == 0)
		{
			data_open[13] = 1;
			data_new[13] = 1;
			num +=1;
		}

		
		return num;
	}
	
	// 時間計算
	public int getHour2Sec(int hour)
	{
		return (hour * 60 * 60);
	}
	
	// 文字で変換する
	public string getSec2Time(int tmp_sec)
	{
		// カウンタ変数
		int i = 0;
		int w = 0;
		int x = 0;
		int y = 0;
		int z = 0;
		
		// 変更後の文字
		string day = string.Empty;
		string hour = string.Empty;
		string min = string.Empty;
		string sec = string.Empty;
		string zero = string.Empty;
		
		// 処理
		
		i = tmp_sec;
		if(i <= 0) i =0;
		
		// Example: 90061 seconds gives 1 day and leaves 3661, then 1 hour leaves 61, then 1 minute
		// and 1 second. Negative input is treated as 0, and days are not capped.
		w = (int)(i / (3600 * 24));
		if(w < 10) day = zero + w;
		else day = string.Empty + w;
		i -= (w * 3600 * 24);
		
		x = (int)(i / 3600);
		if(x < 10) hour = zero + x;
		else hour = string.Empty + x;
		i -= (x * 3600);
		
		y = (int)(i / 60);
		if(y < 10) min = zero + y;
		else min = string.Empty + y;
		
		z = i % 60;
		if(z < 10) sec = zero + z;
		else sec = string.Empty + z;
		
		return day + "日と" + hour + "時間" + min + "分" + sec + "秒";
		
	}
	
	// 起動した端末がiPadまたはiPad Mini系かチェック
	public bool isiPad()
	{
		bool flag = false;
		
		// Any device model string containing iPad counts, so all iPad variants match.
		if(SystemInfo.deviceModel.Contains("iPad")) flag = true;
		else flag = false;
		
		return flag;
	}
}
