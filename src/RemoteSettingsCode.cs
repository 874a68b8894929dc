/*
 * Copies values from Unity's remote settings service into static fields. Start subscribes
 * handleRemoteUpdate to RemoteSettings.Updated, and each update reads every key, falling back to a
 * DataCode default when the key is absent. The copy ends by setting updateFinish to 12345, a flag
 * that shows the fields have been filled.
 */
using UnityEngine;

// リモート設定の受け取り
public class RemoteSettingsCode : MonoBehaviour
{
	// 受け取り終わったら12345（MainProcessCodeがDataCodeへ入れ替える）
	static public int updateFinish = 0;
	
	// 受け取った値（名前はアンダーバーを除いたキー）
	static public int _AndroidTrapCenterCount = 0;
	static public int _AndroidTrapCenterCountRand = 0;
	static public int _AndroidTrapRefleshCount = 0;
	static public float _AndroidTrapTime = 0;
	static public int _AndroidInterstitialCount = 0;
	static public int _AndroidReviewToBonus = 0;
	static public int _AndroidReviewToBonusCount = 0;
	static public int _AndroidOsusume = 0;
	static public float _SystemLevelGetScoreFirstNum = 0;
	static public float _SystemLevelGetCalc = 0;
	static public float _SystemLevelUpScoreFirstNum = 0;
	static public float _SystemLevelUpCalc = 0;
	static public int _SystemBonusScore = 0;
	static public float _SystemFirstCharaWaitTime = 0;
	static public float _SystemSecondCharaWaitTime = 0;
	static public float _SystemCharaMoveTime = 0;
	static public int _SystemTapJoyCPELV = 0;
	
	// 更新を待つ
	public virtual void Start()
	{
		// Updates raised before this Start runs are not received.
		RemoteSettings.Updated += new RemoteSettings.UpdatedEventHandler(handleRemoteUpdate);
	}
	
	// 更新が来たら値を読む（ない値は今の値のまま）
	public virtual void handleRemoteUpdate()
	{
		// An absent key yields the DataCode default, not the field's previous value, so a later
		// update that lacks a key resets that field to its default.
		_AndroidTrapCenterCount = RemoteSettings.GetInt("AndroidTrapCenterCount", DataCode.TRAP_CENTER_COUNT);
		_AndroidTrapCenterCountRand = RemoteSettings.GetInt("AndroidTrapCenterCountRand", DataCode.TRAP_CENTER_COUNT_RAND);
		_AndroidTrapRefleshCount = RemoteSettings.GetInt("AndroidTrapRefleshCount", DataCode.TRAP_REFLESH_COUNT);
		// Times and level formula values are floats, read with GetFloat so their fractions
		// survive. The count-like values use GetInt.
		_AndroidTrapTime = RemoteSettings.GetFloat("AndroidTrapTime", DataCode.TRAP_TIME);
		_AndroidInterstitialCount = RemoteSettings.GetInt("AndroidInterstitialCount", DataCode.INTERSTITIAL_COUNT);
		_AndroidReviewToBonus = RemoteSettings.GetInt("AndroidReviewToBonus", DataCode.REVIEW_TO_BONUS);
		_AndroidReviewToBonusCount = RemoteSettings.GetInt("AndroidReviewToBonusCount", DataCode.REVIEW_TO_BONUS_COUNT);
		_AndroidOsusume = RemoteSettings.GetInt("AndroidOsusume", DataCode.OSUSUME);
		_SystemLevelGetScoreFirstNum = RemoteSettings.GetFloat("SystemLevelGetScoreFirstNum", DataCode.LEVEL_GET_SCORE_FIRST_NUM);
		_SystemLevelGetCalc = RemoteSettings.GetFloat("SystemLevelGetCalc", DataCode.LEVEL_GET_CALC);
		_SystemLevelUpScoreFirstNum = RemoteSettings.GetFloat("SystemLevelUpScoreFirstNum", DataCode.LEVEL_UP_SCORE_FIRST_NUM);
		_SystemLevelUpCalc = RemoteSettings.GetFloat("SystemLevelUpCalc", DataCode.LEVEL_UP_CALC);
		_SystemBonusScore = RemoteSettings.GetInt("SystemBonusScore", DataCode.BONUS_SCORE);
		_SystemFirstCharaWaitTime = RemoteSettings.GetFloat("SystemFirstCharaWaitTime", DataCode.FIRST_CHARA_WAIT_TIME);
		_SystemSecondCharaWaitTime = RemoteSettings.GetFloat("SystemSecondCharaWaitTime", DataCode.SECOND_CHARA_WAIT_TIME);
		_SystemCharaMoveTime = RemoteSettings.GetFloat("SystemCharaMoveTime", DataCode.CHARA_MOVE_TIME);
		_SystemTapJoyCPELV = RemoteSettings.GetInt("SystemTapJoyCPELV", DataCode.TAPJOY_CPE_LV);
		
		// This is set last, so once a reader sees 12345 all seventeen fields are already written.
		// Nothing here resets it, so later updates leave it at 12345.
		updateFinish = 12345;
	}
}
