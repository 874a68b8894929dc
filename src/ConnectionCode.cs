/*
 * Loads game settings from a JSON text asset and stores them in the static strings of DataCode.
 * The result is published through the static connection_status code, which callers poll because
 * connectionDataTable is a coroutine. Start must run first so that mainProcessCode is looked up.
 * startWWWTimeout waits on a WWW request and writes its progress into connection_progress, which
 * connectionProgress returns and resetConnectionProgress and connectionNull clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ConnectionCode : MonoBehaviour {
    //------------------------------------------
    //定数
    //------------------------------------------
	public const bool   USE_SERVER              = false;//サーバを利用するかどうか
    public const string API_OUT_DATA            = "http://www.data-server.example/PixelMap2/php/dataJson.txt";

    //------------------------------------------
    //変数
    //------------------------------------------
	public static MainProcessCode mainProcessCode;
	
	/// <summary>
	/// The status moves from CONNECTION_NULL to CONNECTION_START when loading begins, then to
	/// CONNECTION_SUCCESS or CONNECTION_ERROR; connectionNull puts it back to CONNECTION_NULL.
	/// </summary>
	public const int CONNECTION_NULL    = 0;//接続なし
	public const int CONNECTION_START   = 1000;//接続開始
	public const int CONNECTION_SUCCESS = 2000;//接続成功
	public const int CONNECTION_ERROR   = 3000;//接続失敗
    public static int        connection_status = CONNECTION_NULL;
	public static float      connection_progress;

	public virtual void Start () {
		mainProcessCode = GameObject.Find("System/MainProcessCode").GetComponent( typeof(MainProcessCode) ) as MainProcessCode;
	}

	//---------------------------------------
    //データテーブルを取得する
    //---------------------------------------
    public virtual IEnumerator connectionDataTable () {

		//ステータス管理用の変数を活性化
		connection_status = CONNECTION_START;

		//WWWクラスの変数を初期化
		WWW www = null;
		TextAsset textAsset=null;

		//ローカルからのjson形式のデータ取得
		textAsset = Instantiate( Resources.Load("Datas/dataJson") ) as TextAsset;

	    //json形式のデータ取得に失敗した時（タイムアウトと同じ扱い）
		try{
			
			//受信JSONデータをディクショナリデータに格納
			string json_str = string.Empty;
			// USE_SERVER is a constant false, so the text of the local resource is the source of
			// json_str.
			if ( USE_SERVER ) {
				if(!string.IsNullOrEmpty(www.error )){
					throw new System.Exception();
				}
				json_str = www.text;
			} else {
				json_str = textAsset.text;
			}

			//文字列の中のあらっていないものを
			json_str = json_str.Replace( "\\", "" );
		
			//MiniJSONを使ってパース
			Dictionary<string,object> dic = MiniJSON_Old.Json.Deserialize(json_str) as Dictionary<string,object>;

			//その他
			// Each value is coerced to string before the cast; a missing key throws
			// KeyNotFoundException and lands in the catch below.
			DataCode.IOS_STORE_URL = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(dic["ios_store_url"], typeof(string));
			DataCode.ANDROID_STORE_URL = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(dic["android_store_url"], typeof(string));
			DataCode.IOS_REVIEW_URL = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(dic["ios_review_url"], typeof(string));
			DataCode.ANDROID_REVIEW_URL = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(dic["android_review_url"], typeof(string));
			DataCode.LOCAL_PUSH_SHORT = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(dic["local_push_short"], typeof(string));
			DataCode.LOCAL_PUSH_MIDIUM = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(dic["local_push_midium"], typeof(string));
			DataCode.LOCAL_PUSH_LONG = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(dic["local_push_long"], typeof(string));
			DataCode.SOCIAL_MESSAGE = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(dic["social_message"], typeof(string));

			//データ取得成功時
			connection_status = CONNECTION_SUCCESS;

	    }catch(System.Exception){//json形式のデータ取得に失敗した時（タイムアウトと同じ扱い）
			// Any exception from the steps above sets this error status, including a missing key,
			// or a null dic when the JSON is not an object. DataCode fields assigned before the
			// failure keep their new values, and the later ones keep their defaults.
			connection_status = CONNECTION_ERROR;
		}
		
		
    	//変数をnullにする
		if( www != null){
			www.Dispose();
			www = null;

			System.GC.Collect();
		}

		// All the work above runs synchronously, so the coroutine finishes in the frame it starts.
		yield break;
	}

	//---------------------------------------
	//WWWの起動をタイムアウト付で待つ
	//---------------------------------------
	public virtual IEnumerator startWWWTimeout(WWW www , float timeout){
		
		// Time.time is in seconds, so the timeout is compared with elapsed game time. For example,
		// with timeout 10 starting at 3.0, the loop stops on the first frame where Time.time is
		// 13.0 or more.
		float requestTime = Time.time;				
		
		//データのダウンロードが終わるか、タイムアウトまで待機
		while (!www.isDone) {

			connection_progress = www.progress;
			// A progress value approximately equal to 0.5 is reported as 0 instead.
			if ( Mathf.Approximately (connection_progress, 0.5f) ) {
				connection_progress = 0;
			}

			if ( www.isDone ) {
					
				Debug.Log("www isDone");
					
				break;
					
			//接続時間が終わったら処理を実行
			} else if (Time.time - requestTime >= timeout){
					
				Debug.Log("www Timeout");
					
				break;
			}else{
				
				// Waits one frame between checks, so progress is refreshed once per frame.
				yield return null;
			}
		}
		
		//終わり
		yield return null;
	}

	public virtual void connectionNull() {
		//変数を0にして接続状態をなしにする
		connection_status = CONNECTION_NULL;
	}

	public virtual float connectionProgress() {
		return connection_progress;
	}

	public virtual void resetConnectionProgress() {
		connection_progress = 0;
	}



	public virtual void Main () {
	}
}
