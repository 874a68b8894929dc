/*
 * Shows the detail screen for the character picked in the library, at
 * MainProcessCode.lib_selected_index. init clears the previous screen, instantiates the prefab,
 * fills it through setStatus and shows the trap. setStatus hides every character child, then shows
 * the selected one with dark and question overlays when it is closed. It also chooses a text: the
 * character's message, a remaining-time hint or a level hint. process returns to the library on
 * the confirm input and hides the trap again.
 */
using UnityEngine;

[System.Serializable]
public class GirlCode : MonoBehaviour {
	//変数
	public static MainProcessCode mainProcessCode;
	
	public static GameObject objectGirlBase;
	
	public virtual void Start () {
		mainProcessCode = GameObject.Find("System/MainProcessCode").GetComponent( typeof(MainProcessCode) ) as MainProcessCode;
	}


	/*  ゲーム本体系の処理  */
	//初期化
	public virtual void init() {
		
		//全体オブジェクトを消す
		mainProcessCode.destroyAll();
		
		//アクション処理ステート初期化
		MainProcessCode.main_state = MainProcessCode.STATE_GIRL;
		MainProcessCode.sub_state  = 0;
		MainProcessCode.wait_timer = 0;
		
		//プレハブのインスタンス化
		objectGirlBase = Instantiate( Resources.Load("Prefabs/prefabGirlBase", typeof(GameObject)) ) as GameObject;
		
		//ステータスをセット
		setStatus();
		
		//わなのステータスをセットする
		mainProcessCode.showTrap();
	}
	//破棄
	public virtual void destroy() {
		
		//複製を削除
		Destroy( objectGirlBase );
		
		//変数初期化
		objectGirlBase = null;
		
		//使用しなくなったアセットを破棄
		Resources.UnloadAsset(objectGirlBase);
	}

	//ステータスセット
	public virtual void setStatus() {
		
		int i = 0;
		int open_type = 0;
		int index = 0;
		
		//いったん消去する
		for ( i = 0; i < DataCode.CHARA_MAX; i++ ) {
			// Expects children named chara0 to chara14 (CHARA_MAX is 15) under anim/base/charas;
			// FindChild returns null for a missing one, and .gameObject then throws.
			objectGirlBase.transform.FindChild("anim/base/charas/chara" + i).gameObject.SetActive ( false );
		}
		
		//選択している場所
		index = MainProcessCode.lib_selected_index;
		Debug.Log("index:" + index);
		
		//表示する
		objectGirlBase.transform.FindChild("anim/base/charas/chara" + index).gameObject.SetActive ( true );
		
		// Only a value of 0 shows the overlays. The text branch below tests for 1 separately, so
		// any other value hides the overlays but still shows an unlock hint.
		if ( MainProcessCode.data_open[index] == 0 ) {//クローズ時
			
			objectGirlBase.transform.FindChild("anim/base/girl_dark").gameObject.SetActive ( true );
			objectGirlBase.transform.FindChild("anim/base/girl_question").gameObject.SetActive ( true );
			
		} else {
			
			objectGirlBase.transform.FindChild("anim/base/girl_dark").gameObject.SetActive ( false );
			objectGirlBase.transform.FindChild("anim/base/girl_question").gameObject.SetActive ( false );
		}


		if ( MainProcessCode.data_open[index] == 1 ) {//オープン時

			((TextMesh)objectGirlBase.transform.FindChild("anim/base/text").GetComponent( typeof(TextMesh) )).text = DataCode.CHARA_DATA[ index * 4 + 3 ];
			
		} else {
			// Index 3 reads CHARA_DATA[12] = "1", so the text becomes "レベル" + CHARA_DATA[14]
			// ("32") + "達成で解放！". A type "0" entry shows the time left from tmp_sec, formatted by
			// getSec2Time.
			open_type = UnityScript.Lang.UnityBuiltins.parseInt( DataCode.CHARA_DATA[ index * 4 + 0 ] );
			if ( open_type == 0 ) {
				((TextMesh)objectGirlBase.transform.FindChild("anim/base/text").GetComponent( typeof(TextMesh) )).text = "あと、" +  mainProcessCode.getSec2Time ( MainProcessCode.tmp_sec[index] ) + "で解放！";
			} else if ( open_type == 1 ) {
				((TextMesh)objectGirlBase.transform.FindChild("anim/base/text").GetComponent( typeof(TextMesh) )).text = "レベル" +  DataCode.CHARA_DATA[ index * 4 + 2 ] + "達成で解放！";
			}
		}
	}
	
	//処理
	public virtual void process() {
		
		//決定っぽいボタンを押したら
		if ( true == mainProcessCode.checkInput ( 10000120 ) ) {
				
			SoundCode.playSE(0, true);

			//ゲーム本体へ遷移
			mainProcessCode.setChangeState( MainProcessCode.STATE_LIB, 0 );
			
			//わなを非表示にする
			mainProcessCode.hideTrap ();
		}
	}

	public virtual void Main () {
	}
}
