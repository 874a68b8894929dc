/*
 * Turns up to two touches per frame into integer codes by raycasting from the main camera and
 * mapping the hit object's name through getInputCode. The code goes into static per-finger slots:
 * input_down_status when a finger goes down, input_status when it lifts. Slots are written only on
 * those two phases, so a code stays until the next such touch or until clearInput zeroes both
 * arrays.
 */
using UnityEngine;

// インプット処理
public class InputCode : MonoBehaviour
{
	// 指を離したときのインプットコード（2本分）
	static public int[] input_status = new int[2];
	
	// 指を置いたときのインプットコード（2本分）
	static public int[] input_down_status = new int[2];
	
	// タッチを読む
	public virtual void Update()
	{
		// カウンタ変数
		int i = 0;
		
		// 2本まで
		for(i=0; (i<Input.touchCount) && (i<2); i++)
		{
			// Slot i follows the touch index, so a second finger writes slot 1 and any third
			// finger is ignored.
			Touch touch = Input.GetTouch(i);
			
			// 指の下のオブジェクトからコードを決める（ボタンがなければ1000）
			int code = 1000;
			RaycastHit hit;
			if(Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit) == true)
			{
				// A hit on an object named INPUT_BUTTON_CELL_7 gives 30000007. An unknown name
				// gives 1000, the same as touching nothing.
				code = getInputCode(hit.collider.gameObject.name);
			}
			
			if(touch.phase == TouchPhase.Began) input_down_status[i] = code;
			if(touch.phase == TouchPhase.Ended) input_status[i] = code;
		}
	}
	
	// ボタンの名前からコードへ
	public virtual int getInputCode(string name)
	{
		// セルは30000000 + 番号
		if(name.StartsWith("INPUT_BUTTON_CELL_")) return 30000000 + int.Parse(name.Substring(18));
		
		// The cell prefix is checked first, and its text after the 18th character goes through
		// int.Parse, which throws if it is not a number.
		switch(name)
		{
			case "INPUT_BUTTON_REVIEW": return 10000000;
			case "INPUT_BUTTON_SOUND_ON": return 10000010;
			case "INPUT_BUTTON_SOUND_OFF": return 10000020;
			case "INPUT_BUTTON_VIB_ON": return 10000030;
			case "INPUT_BUTTON_VIB_OFF": return 10000040;
			case "INPUT_BUTTON_SHARE": return 10000050;
			case "INPUT_BUTTON_START": return 10000100;
			case "INPUT_BUTTON_LIB": return 10000120;
			case "INPUT_BUTTON_BACK": return 10000130;
			// BACK and INTRO share 10000130, so a reader of the code cannot tell them apart.
			case "INPUT_BUTTON_INTRO": return 10000130;
			case "INPUT_BUTTON_RETRY": return 10000140;
			case "INPUT_BUTTON_CLOSE": return 10000150;
			case "INPUT_BUTTON_LEFT": return 10000160;
			case "INPUT_BUTTON_RIGHT": return 10000170;
			case "INPUT_BUTTON_CONFIG": return 10000180;
			case "INPUT_BUTTON_HELP": return 10000190;
			case "INPUT_BUTTON_PAGER": return 10000220;
			case "INPUT_BUTTON_NEXT": return 10000230;
			case "INPUT_BUTTON_RESULT_NEXT": return 10000240;
			case "INPUT_BUTTON_TYUUNYUU": return 10000250;
			case "INPUT_BUTTON_TRAP": return 10000300;
			case "INPUT_BUTTON_REVIEW_NO": return 10000400;
			case "INPUT_BUTTON_REVIEW_YES": return 10000410;
			case "INPUT_BUTTON_NETWORK_OK": return 10000420;
			case "INPUT_BUTTON_NEW_CHARA_OK": return 10000430;
			case "INPUT_BUTTON_OSUSUME0": return 10000500;
			case "INPUT_BUTTON_OSUSUME1": return 10000510;
			case "INPUT_BUTTON_OSUSUME2": return 10000520;
			case "INPUT_BUTTON_OSUSUME3": return 10000530;
			case "INPUT_BUTTON_POLICY": return 10000900;
		}
		
		return 1000;
	}
	
	// 今回のフレーム分のインプットを消す
	static public void clearInput()
	{
		// カウンタ変数
		int i = 0;
		
		// Zero differs from 1000: 0 means no touch was recorded, while 1000 means a touch landed
		// on no button.
		for(i=0; i<2; i++)
		{
			input_status[i] = 0;
			input_down_status[i] = 0;
		}
	}
}
