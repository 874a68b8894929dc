using System.IO;
using Xunit;

// A round of play, the dead screen and the result screen, played through the start.
public class PlayTests
{
	// Title, help (the first START), play; the loading popup fills; a tap; then a tap after each
	// PAGER: character 14 comes within ten of them and a tap on it ends the round; 6 s later the
	// result screen shows INPUT_BUTTON_NEXT.
	const string ROUND = "wait 3\nINPUT_BUTTON_START\nINPUT_BUTTON_BACK\nwait 3\ntap\n"
		+ "INPUT_BUTTON_PAGER\ntap\nINPUT_BUTTON_PAGER\ntap\nINPUT_BUTTON_PAGER\ntap\nINPUT_BUTTON_PAGER\ntap\nINPUT_BUTTON_PAGER\ntap\n"
		+ "INPUT_BUTTON_PAGER\ntap\nINPUT_BUTTON_PAGER\ntap\nINPUT_BUTTON_PAGER\ntap\nINPUT_BUTTON_PAGER\ntap\nINPUT_BUTTON_PAGER\ntap\nwait 6\n";

	[Fact]
	public void ARoundLoadsScoresTapsLetsCharactersGoAndEndsOnATapOnCharacter14()
	{
		string output = GameRun.Run(GameRun.NewDir(), ROUND);
		string play = output.Substring(output.IndexOf("[anim] prefabPlayBase(Clone)/popupLoading/anim: popup_in"));
		Assert.StartsWith("[anim] prefabPlayBase(Clone)/popupLoading/anim: popup_in\n[message] AdMobSmartBannerCode: show 1\n[message] AdMobBannerCode: hide\n[audio] System/AudioBGM: bgmClip1(Clone) volume 1\n[anim] prefabPlayBase(Clone)/popupLoading/anim: popup_out\n", play);
		Assert.Contains("[vibrate]\n", play);
		Assert.Contains("[text] prefabPlayBase(Clone)/anim/base/scoreBase/num: 0<size=80>.23</size>\n", play);
		Assert.Contains("[text] prefabPlayBase(Clone)/anim/base/scoreBase/num: 0<size=80>.46</size>\n", play);
		Assert.Matches("room_in\n\\[anim\\] prefabCharaBase\\d+\\(Clone\\): room_out\n", play);
		string last = play.Substring(play.IndexOf("[anim] prefabCharaBase14(Clone): room_in"));
		Assert.Contains("[anim] prefabPlayBase(Clone)/anim/base/objectMarkBikkuriBase: mark_bikkuri_in\n=== SAVE DATA ===\n[anim] prefabDeadBase(Clone)/anim/base/hands/anim: hands\n", last);
		Assert.DoesNotContain("scoreBase/num:", last);

		// A device whose locale writes a decimal comma shows the score the same way.
		output = GameRun.Run(GameRun.NewDir(), ROUND, locale: "de_DE.UTF-8");
		Assert.Contains("[text] prefabPlayBase(Clone)/anim/base/scoreBase/num: 0<size=80>.23</size>\n", output);
	}

	[Fact]
	public void OfflineTheNetworkPopupOpensInsteadAndLoadingStartsOver()
	{
		string[] looks = GameRun.Run(GameRun.NewDir(), "wait 3\nINPUT_BUTTON_START\nINPUT_BUTTON_BACK\nwait 3\nlook\nINPUT_BUTTON_NETWORK_OK\nlook\nwait 1\nlook\nwait 1\nlook\n", null, true).Split("\nSystem\n");
		Assert.Contains("\nprefabNetworkBase(Clone)\n", looks[1]);
		Assert.Contains("\nprefabNetworkBase(Clone) (off)\n", looks[2]);
		Assert.Contains("\nprefabNetworkBase(Clone) (off)\n", looks[3]);
		Assert.Contains("\nprefabNetworkBase(Clone)\n", looks[4]);
		Assert.DoesNotContain("bgmClip1", string.Join("", looks));
	}

	[Fact]
	public void TheConfigPopupTogglesSoundClosesAndGoesToTheTitle()
	{
		string dir = GameRun.NewDir();
		string output = GameRun.Run(dir, "wait 3\nINPUT_BUTTON_START\nINPUT_BUTTON_BACK\nwait 3\nINPUT_BUTTON_CONFIG\nlook\nINPUT_BUTTON_SOUND_ON\nlook\nINPUT_BUTTON_CLOSE\nINPUT_BUTTON_CONFIG\nINPUT_BUTTON_SOUND_OFF\nINPUT_BUTTON_INTRO\nlook\n");
		string[] looks = output.Split("\nSystem\n");
		Assert.Contains("[anim] prefabPlayBase(Clone)/popupConfig/anim: popup_in\n", looks[0]);
		Assert.Contains("popupConfig/anim/base/INPUT_BUTTON_SOUND_ON\n", looks[1]);
		Assert.EndsWith("seClip0(Clone) volume 0", looks[1]);
		Assert.Contains("popupConfig/anim/base/INPUT_BUTTON_SOUND_OFF\n", looks[2]);
		Assert.Contains("[anim] prefabPlayBase(Clone)/popupConfig/anim: popup_out\n[message] AdMobSmartBannerCode: hide 1\n", looks[2]);
		Assert.Contains("\nprefabIntroBase(Clone)\n", looks[3]);
		Assert.Equal("1", GameRun.Prefs(dir)["data_volume"]);
	}

	[Fact]
	public void LosingKeepsTheScoreWithTheStockCappedAndOpensTheResultThroughTheDeadScreen()
	{
		string dir = GameRun.NewSave();
		GameRun.SetPref(dir, "data_hi_score", "500");
		GameRun.SetPref(dir, "data_stock_score", "999.9");
		string[] looks = GameRun.Run(dir, ROUND + "look\n").Split("\nSystem\n");
		Assert.Contains("[anim] prefabDeadBase(Clone)/anim/base/hands/anim: hands\n[audio] System/AudioSE3: seClip4(Clone) volume 1\n", looks[0]);
		Assert.Contains("\nprefabResultBase(Clone)/anim/base/INPUT_BUTTON_NEXT\n", looks[1]);
		Assert.Contains("\nprefabResultBase(Clone)/anim/base/message0 (off)\n", looks[1]);
		Assert.Equal("500", GameRun.Prefs(dir)["data_hi_score"]);
		Assert.Equal("999.99", GameRun.Prefs(dir)["data_stock_score"]);

		// Left alone, some "!" ends the round on an ordinary character.
		looks = GameRun.Run(dir, "wait 3\nINPUT_BUTTON_START\nINPUT_BUTTON_BACK\nwait 120\nlook\n").Split("\nSystem\n");
		Assert.Contains("\nprefabResultBase(Clone)/anim/base/message0\n", looks[1]);
		Assert.Contains("\nprefabResultBase(Clone)/anim/base/message1 (off)\n", looks[1]);
	}

	[Fact]
	public void TheResultInjectsTheStockIntoTheGaugeAndLevelsUp()
	{
		string dir = GameRun.NewSave();
		GameRun.SetPref(dir, "data_level", "2");
		GameRun.SetPref(dir, "data_stock_score", "990");
		File.WriteAllText(Path.Combine(dir, "RemoteSettings.json"), "{\"SystemTapJoyCPELV\": 3}");
		string injects = "";
		for(int i = 0; i < 20; i++) injects += "INPUT_BUTTON_TYUUNYUU\n";
		string output = GameRun.Run(dir, ROUND + "look\nINPUT_BUTTON_NEXT\nINPUT_BUTTON_RESULT_NEXT\n" + injects + "look\nwait 1\nlook\nINPUT_BUTTON_CLOSE\nlook\nINPUT_BUTTON_NEW_CHARA_OK\nINPUT_BUTTON_RETRY\nlook\n");
		string[] looks = output.Split("\nSystem\n");
		Assert.Contains("\nprefabResultBase(Clone)/anim/base/message1\n", looks[1]);
		Assert.Contains("[anim] prefabResultBase(Clone)/popupResult/anim: popup_in\n", looks[1]);
		Assert.Contains("[text] prefabResultBase(Clone)/popupTyuuNyuu/anim/base/gauge/gauge_side0/num: 2\n[text] prefabResultBase(Clone)/popupTyuuNyuu/anim/base/gauge/gauge_side1/num: 3\n", looks[1]);
		Assert.Equal(21, looks[1].Split("[anim] prefabResultBase(Clone)/popupTyuuNyuu/anim/base/gauge: gauge_zoom").Length);
		Assert.DoesNotContain("popupLevelUp/anim: popup_in", looks[1]);
		Assert.Contains("[anim] prefabResultBase(Clone)/popupLevelUp/anim: popup_in\n", looks[2]);
		Assert.Contains("[tapjoy] ActionComplete YOUR_TAPJOY_ACTION_ID\n", looks[3]);
		Assert.Contains("prefabNewCharaBase(Clone)/anim/base/text \"1体の新しい娘っ子が解放されました！\"", looks[4]);
		Assert.Contains("gauge_side0/num \"3\"", looks[4]);
		Assert.Contains("\nprefabPlayBase(Clone)\n", looks[5]);
		Assert.Equal("3", GameRun.Prefs(dir)["data_level"]);
		Assert.Equal("0", GameRun.Prefs(dir)["data_gauge_score"]);
		Assert.Equal("1", GameRun.Prefs(dir)["data_open[8]"]);

		// A device whose locale writes a decimal comma shows the result's scores the same way.
		output = GameRun.Run(GameRun.NewDir(), ROUND + "INPUT_BUTTON_NEXT\n", locale: "de_DE.UTF-8");
		Assert.Matches("popupResult/anim/base/scoreBase/num0: \\d+<size=80>\\.\\d\\d</size>\n", output);
	}
}
