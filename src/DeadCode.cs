/*
 * Runs the game-over sequence as a small state machine. init clears the previous screen, marks the
 * main state as dead, instantiates the dead prefab, resets state and time, and stops the
 * background music. process is then called repeatedly and steps through four states. It plays the
 * hands animation with a shake, then on the animation's end plays a sound and shakes the base,
 * then counts down 0.75 seconds, and finally requests the result state.
 */
using UnityEngine;

[System.Serializable]
public class DeadCode : MonoBehaviour {
	//変数
	public static MainProcessCode mainProcessCode;

	public static GameObject objectDeadBase;
	
	//---------------------------------------
	//状態
	//---------------------------------------
	public static int state;
	
	public static float time;
	
	public virtual void Start () {
		mainProcessCode = GameObject.Find("System/MainProcessCode").GetComponent( typeof(MainProcessCode) ) as MainProcessCode;
	}


	/*  ゲーム本体系の処理  */
	//初期化
	public virtual void init() {
		
		//全体オブジェクトを消す
		mainProcessCode.destroyAll();
		
		//アクション処理ステート初期化
		MainProcessCode.main_state = MainProcessCode.STATE_DEAD;
		MainProcessCode.sub_state  = 0;
		MainProcessCode.wait_timer = 0;
		
		//プレハブのインスタンス化
		objectDeadBase = Instantiate( Resources.Load("Prefabs/prefabDeadBase", typeof(GameObject)) ) as GameObject;
		
		//状態初期化
		state = 0;
		time = 0;
		
		//ステータスをセット
		setStatus();
		
		//サウンド止める
		SoundCode.stopBGM();
	}
	//破棄
	public virtual void destroy() {
		
		//複製を削除
		Destroy( objectDeadBase );
		
		//変数初期化
		objectDeadBase = null;
		
		//使用しなくなったアセットを破棄
		Resources.UnloadAsset(objectDeadBase);
	}

	//ステータスセット
	public virtual void setStatus() {
	}

	//処理
	public virtual void process() {
		
		if ( state == 0 ) {//手のアニメーション開始

			//アニメーション実施
			mainProcessCode.setAnimation( ((Animation)objectDeadBase.transform.FindChild("anim/base/hands/anim").GetComponent( typeof(Animation) )), "hands" );

			//振動
			MainProcessCode.setObjectVibration ( objectDeadBase.transform.FindChild("anim/base/hands").gameObject, 0.1f, 0.3f );

			//状態遷移
			state = 1;
			
		} else if ( state == 1 ) {

			//アニメーションが終わったら
			if ( mainProcessCode.checkIsPlayAnimation( ((Animation)objectDeadBase.transform.FindChild("anim/base/hands/anim").GetComponent( typeof(Animation) )), "hands" ) == false ) {
				
				//SE
				SoundCode.playSE(4, false);

				//振動
				MainProcessCode.setObjectVibration ( objectDeadBase.transform.FindChild("anim/base").gameObject, 0.2f, 0.75f );

				//状態遷移
				state = 2;
				// Starts the countdown that state 2 decrements.
				time  = 0.75f;
			}
			
		} else if ( state == 2 ) {//タイマー設定
			
			// Subtracts frame time, so the wait lasts 0.75 seconds whatever the frame rate; at 60
			// fps that is about 45 frames.
			time -= Time.deltaTime * 1f;
			if ( time <= 0 ) {
				
				// Clamps to zero so an overshoot from the last frame leaves no negative time.
				time = 0;
				
				state = 3;
			}

		} else if ( state == 3 ) {//ゲームオーバー画面へ遷移
			
			// State 3 is never left here, so every process call made while still in this state
			// requests the change again.
			mainProcessCode.setChangeState( MainProcessCode.STATE_RESULT, 0 );
		}
	}

	public virtual void Main () {
	}
}
