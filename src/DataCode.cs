/*
 * Holds static limits, tuning values and text that other game classes read. The URL, push and
 * social strings start as defaults, and ConnectionCode replaces them when its JSON loads.
 * CHARA_DATA is filled in Start with four strings per character.
 */
using UnityEngine;

[System.Serializable]
public class DataCode : MonoBehaviour {
	//定数
	public const int CHARA_MAX = 15;
	public const int LEVEL_MAX = 100;
	public const int CELL_MAX = 100;
	
	public const float STOCK_SCORE_MAX = 999.99f;
	
	//変数
	public static string IOS_STORE_URL = "http://www.yahoo.ne.jp";
	public static string ANDROID_STORE_URL = "http://www.goo.ne.jp";
	
	public static string IOS_REVIEW_URL = "http://www.yahoo.ne.jp";
	public static string ANDROID_REVIEW_URL = "http://www.goo.ne.jp";
	
	public static string LOCAL_PUSH_SHORT = "デフォルトテキスト";
	public static string LOCAL_PUSH_MIDIUM = "デフォルトテキスト";
	public static string LOCAL_PUSH_LONG = "デフォルトテキスト";
	
	
	public static string SOCIAL_MESSAGE = "デフォルトテキスト";
	
	public static int TRAP_CENTER_COUNT = 6;
	public static int TRAP_CENTER_COUNT_RAND = 0;
	public static int TRAP_REFLESH_COUNT = 3;
	public static float TRAP_TIME = 0.5f;
	public static int INTERSTITIAL_COUNT = 9999;
	public static int REVIEW_TO_BONUS_COUNT = 3;
	public static int REVIEW_TO_BONUS = 0;
	
	public static float LEVEL_GET_SCORE_FIRST_NUM = 0.23f;
	public static float LEVEL_GET_CALC = 1.15f;
	public static float LEVEL_UP_SCORE_FIRST_NUM = 20f;
	public static float LEVEL_UP_CALC = 1.2f;
	public static int BONUS_SCORE = 300;

	public static int TAPJOY_CPE_LV = -1;

	//キャラ関連
	public static float FIRST_CHARA_WAIT_TIME = 1f;
	public static float SECOND_CHARA_WAIT_TIME = 1.5f;
	public static float CHARA_MOVE_TIME = 1f;
	
	/// <summary>
	/// Sized CHARA_MAX * 4 = 60 until Start replaces it with a literal table of the same length.
	/// </summary>
	public static string[] CHARA_DATA = new string[(CHARA_MAX ) * 4];
	
	public static int OSUSUME = 0;
	
	public virtual void Start () {
		
		// Each character i uses entries i*4 to i*4+3: an open type ("0" or "1"), a number used by
		// some type "0" rows, an unlock level used by type "1" rows, and the message. For example,
		// character 3 uses entries 12 to 15: "1", "", "32" and its line.
		CHARA_DATA =
			new string[] {
			    //=============================================
			    //各キャラのデータ
			    //=============================================
			    "0", "9999", "", "麻酔が心地いいんじゃコラ！",
				"0", "9999", "", "因数分解わからんのじゃコラ！",
				"0", "9999", "", "浴衣の帯がキッツキツなんじゃいワレ！",
				"1", "", "32", "鬼軍曹を狙うとはベストオブ笑止！！！",
				"1", "", "10", "痔の治療がいっちゃん得意やがな。",
				"1", "", "7", "クソ暑いんじゃ、\n扇風機置いたらんかい！",
				"0", "3", "", "ワシ、人工血液なんだが、、、\n吸うんかいワレ！",
				"1", "", "20", "無重力がたまらんの～～～。",
				"1", "", "3", "おい小池車掌！！！\n扉少し開いとんじゃボケ！",
				"0", "1", "", "あたすがそんなうめーごと\n吸われっぺかよ！",
				"1", "", "15", "一回ぐらいワシみたいに寝とるヤツ\n見たことあるやろ！",
				"1", "", "25", "座銀でシースー食いたいな・・・。",
				"0", "2", "", "テレビの中から出てきとんのやで？\nビビらんかいワレ！",
				"1", "", "39", "ご主人たま、私がクソ不味くなる\n魔法をかけちゃいますね！",
				"0", "9999","", "おい！貴様！！！！！\n返り討ちにしてやんよ！"
			};
	}

	public virtual void Main () {
	}
}
