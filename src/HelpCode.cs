/*
 * Runs a three-page help screen, with page ranging from 0 to 2. The left and right inputs move one
 * page at a time, play a slide animation and set MainProcessCode.wait_timer to 0.2. At either end
 * the button sound still plays, but the page does not change. The back input returns to the intro
 * or the play state, depending on help_from_intro. It then clears that flag and sets goto_help.
 */
using UnityEngine;

[System.Serializable]
public class HelpCode : MonoBehaviour {
	//変数
	public static MainProcessCode mainProcessCode;
	
	public static GameObject objectHelpBase;
	
	public static int page;
	
	public virtual void Start () {
		mainProcessCode = GameObject.Find("System/MainProcessCode").GetComponent( typeof(MainProcessCode) ) as MainProcessCode;
	}


	/*  ゲーム本体系の処理  */
	//初期化
	public virtual void init() {
		
		//全体オブジェクトを消す
		mainProcessCode.destroyAll();
		
		//アクション処理ステート初期化
		MainProcessCode.main_state = MainProcessCode.STATE_HELP;
		MainProcessCode.sub_state  = 0;
		MainProcessCode.wait_timer = 0;
		
		//プレハブのインスタンス化
		objectHelpBase = Instantiate( Resources.Load("Prefabs/prefabHelpBase", typeof(GameObject)) ) as GameObject;
		
		//ページ初期化
		page = 0;
		
		//ステータスをセット
		setStatus();
	}
	//破棄
	public virtual void destroy() {
		
		//複製を削除
		Destroy( objectHelpBase );
		
		//変数初期化
		objectHelpBase = null;
		
		//使用しなくなったアセットを破棄
		Resources.UnloadAsset(objectHelpBase);
	}

	//ステータスセット
	public virtual void setStatus() {
	}
	
	//処理
	public virtual void process() {
		
		//左ボタンを押したら
		if ( true == mainProcessCode.checkInput ( 10000160 ) ) {
			
			// The sound plays before the page check, so it is heard even when the page cannot
			// move.
			SoundCode.playSE(0, true);
			
			//ページが0の時は処理なし
			if ( page == 1 ) {
				page = 0;
				// Each move has its own clip: base_left for page 1 to 0 and base_left2 for 2 to 1;
				// going right, base_right is 0 to 1 and base_right2 is 1 to 2.
				mainProcessCode.setAnimation( ((Animation)objectHelpBase.transform.Find("anim/base/anim").GetComponent( typeof(Animation) )), "base_left" );
				MainProcessCode.wait_timer = 0.2f;
				
			} else if ( page == 2 ) {
				page = 1;
				mainProcessCode.setAnimation( ((Animation)objectHelpBase.transform.Find("anim/base/anim").GetComponent( typeof(Animation) )), "base_left2" );
				MainProcessCode.wait_timer = 0.2f;
			}
		}
		
		//右ボタンを押したら
		if ( true == mainProcessCode.checkInput ( 10000170 ) ) {
			
			SoundCode.playSE(0, true);
			
			//ページが2の時は処理なし
			if ( page == 0 ) {
				page = 1;
				mainProcessCode.setAnimation( ((Animation)objectHelpBase.transform.Find("anim/base/anim").GetComponent( typeof(Animation) )), "base_right" );
				MainProcessCode.wait_timer = 0.2f;
				
			} else if ( page == 1 ) {
				page = 2;
				mainProcessCode.setAnimation( ((Animation)objectHelpBase.transform.Find("anim/base/anim").GetComponent( typeof(Animation) )), "base_right2" );
				MainProcessCode.wait_timer = 0.2f;
			} 
		}
		
		//戻るボタンorキャンセルを押したら
		if ( true == mainProcessCode.checkInput ( 10000130 ) ) {
			
			SoundCode.playSE(0, true);

			//戻る入力がある場所に
			if ( MainProcessCode.help_from_intro == true ) {
				mainProcessCode.setChangeState( MainProcessCode.STATE_INTRO, 0 );
			} else {
				mainProcessCode.setChangeState( MainProcessCode.STATE_PLAY, 0 );
			}

			MainProcessCode.help_from_intro = false;
			MainProcessCode.goto_help = true;
		}
	}

	public virtual void Main () {
	}
}
