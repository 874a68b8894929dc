using System.IO;
using Xunit;

// The title, help, library and character detail jobs, played through the start.
public class ScreenTests
{
	const string TITLE = "prefabIntroBase(Clone)/anim/base/";
	const string CELLS = "prefabLibBase(Clone)/anim/base/anim/base/";
	const string GIRL = "prefabGirlBase(Clone)/anim/base/";

	[Fact]
	public void TitleButtonsToggleSoundReviewShareAndOpenThePolicy()
	{
		string dir = GameRun.NewDir();
		string[] looks = GameRun.Run(dir, "wait 3\nlook\nINPUT_BUTTON_SOUND_ON\nlook\nINPUT_BUTTON_REVIEW\nINPUT_BUTTON_SHARE\nINPUT_BUTTON_POLICY\nINPUT_BUTTON_OSUSUME0\n").Split("\nSystem\n");
		Assert.Contains(TITLE + "label_mini_new_chara\n", looks[1]);
		Assert.Contains(TITLE + "INPUT_BUTTON_SOUND_ON\n", looks[1]);
		Assert.Contains(TITLE + "INPUT_BUTTON_OSUSUME0 (off)\n", looks[1]);
		Assert.Contains("[audio] System/AudioSE0: seClip0(Clone) volume 0", looks[1]);
		Assert.Contains(TITLE + "INPUT_BUTTON_SOUND_ON (off)\n", looks[2]);
		Assert.Contains(TITLE + "INPUT_BUTTON_SOUND_OFF\n", looks[2]);
		Assert.Contains("[url] https://apps.example.com/android/app\n", looks[2]);
		Assert.Contains("[message] AndroidImageShare: setText いっしょに遊ぼう！ https://apps.example.com/android/app\n[message] AndroidImageShare: setImage share_image.png\n[message] AndroidImageShare: share\n", looks[2]);
		Assert.Contains("[url] http://www.melrefen.jp/SelvoBex/web/pp.html\n", looks[2]);
		Assert.Equal(3, looks[2].Split("[url]").Length);
		Assert.Equal("0", GameRun.Prefs(dir)["data_volume"]);
		Assert.Equal("1", GameRun.Prefs(dir)["data_is_review"]);

		string second = GameRun.Run(dir, "wait 3\nlook\nINPUT_BUTTON_SOUND_OFF\n");
		Assert.Contains("[audio] System/AudioBGM: bgmClip0(Clone) volume 0", second);
		Assert.Contains(TITLE + "INPUT_BUTTON_SOUND_ON (off)\n", second);
		Assert.Contains("[audio] System/AudioSE0: seClip0(Clone) volume 1", second);
		Assert.Equal("1", GameRun.Prefs(dir)["data_volume"]);
	}

	[Fact]
	public void AHundredTapsOnTheTitleOpenEveryCharacter()
	{
		string taps = "";
		for(int i = 0; i < 100; i++) taps += "tap\n";
		string[] looks = GameRun.Run(GameRun.NewDir(), "wait 3\nINPUT_BUTTON_LIB\nlook\nINPUT_BUTTON_BACK\n" + taps + "INPUT_BUTTON_LIB\nlook\n").Split("\nSystem\n");
		Assert.Equal(11, looks[1].Split("/face_lock\n").Length - 1);
		Assert.Equal(0, looks[2].Split("/face_lock\n").Length - 1);
	}

	[Fact]
	public void HelpTurnsItsThreePagesAndGoesBackToWhereItCameFrom()
	{
		string output = GameRun.Run(GameRun.NewDir(), "wait 3\nINPUT_BUTTON_HELP\nINPUT_BUTTON_LEFT\nINPUT_BUTTON_RIGHT\nINPUT_BUTTON_RIGHT\nINPUT_BUTTON_RIGHT\nINPUT_BUTTON_LEFT\nINPUT_BUTTON_LEFT\nINPUT_BUTTON_LEFT\nINPUT_BUTTON_BACK\nlook\n");
		string pages = string.Join(",", System.Array.ConvertAll(output.Split("[anim] prefabHelpBase(Clone)/anim/base/anim: "), part => part.Split('\n')[0]));
		Assert.EndsWith(",base_right,base_right2,base_left2,base_left", pages);
		Assert.Contains("\nprefabIntroBase(Clone)\n", output.Split("\nSystem\n")[1]);

		output = GameRun.Run(GameRun.NewDir(), "wait 3\nINPUT_BUTTON_START\nlook\nINPUT_BUTTON_BACK\nlook\nINPUT_BUTTON_INTRO\nINPUT_BUTTON_START\nlook\n");
		string[] looks = output.Split("\nSystem\n");
		Assert.Contains("\nprefabHelpBase(Clone)\n", looks[1]);
		Assert.Contains("\nprefabPlayBase(Clone)\n", looks[2]);
		Assert.Contains("\nprefabPlayBase(Clone)\n", looks[3]);
	}

	[Fact]
	public void LibraryShowsTheCellsTurnsPagesAndOpensADetailWithTheLineThatClearsItsNewFlag()
	{
		string dir = GameRun.NewDir();
		string output = GameRun.Run(dir, "wait 3\nINPUT_BUTTON_LIB\nlook\nINPUT_BUTTON_RIGHT\nINPUT_BUTTON_CELL_2\nINPUT_BUTTON_LIB\nlook\nINPUT_BUTTON_RIGHT\nINPUT_BUTTON_LEFT\nINPUT_BUTTON_BACK\nlook\n");
		string[] looks = output.Split("\nSystem\n");
		Assert.Contains(CELLS + "set0/INPUT_BUTTON_CELL_2/new\n", looks[1]);
		Assert.Contains(CELLS + "set0/INPUT_BUTTON_CELL_3/face_hide\n", looks[1]);
		Assert.Contains(CELLS + "set1/INPUT_BUTTON_CELL_13/face_lock\n", looks[1]);
		Assert.Contains(CELLS + "set1/INPUT_BUTTON_CELL_14/face_lock (off)\n", looks[1]);
		Assert.Contains("[anim] prefabLibBase(Clone)/anim/base/anim: base_right\n", looks[1]);
		Assert.Contains("[text] " + GIRL + "text: 浴衣の帯がキッツキツなんじゃいワレ！\n", looks[1]);
		Assert.Contains(CELLS + "set0/INPUT_BUTTON_CELL_2/new (off)\n", looks[2]);
		// Back from the detail on the second page: right does nothing, left turns back.
		Assert.DoesNotContain("base_right", looks[2]);
		Assert.Contains("[anim] prefabLibBase(Clone)/anim/base/anim: base_left\n", looks[2]);
		Assert.Contains("\nprefabIntroBase(Clone)\n", looks[3]);
		Assert.Equal("0", GameRun.Prefs(dir)["data_new[2]"]);
	}

	[Fact]
	public void LibraryOpensTheCharactersWhoseDaysHavePassed()
	{
		string dir = GameRun.NewSave();
		GameRun.SetPref(dir, "data_start_unixtime", "" + (int.Parse(GameRun.Prefs(dir)["data_start_unixtime"]) - 2 * 86400 - 60));
		// The review popup keeps the title from opening them first.
		File.WriteAllText(Path.Combine(dir, "RemoteSettings.json"), "{\"AndroidReviewToBonus\": 1, \"AndroidReviewToBonusCount\": 0}");

		string[] looks = GameRun.Run(dir, "wait 3\nlook\nINPUT_BUTTON_REVIEW_NO\nINPUT_BUTTON_LIB\nlook\nINPUT_BUTTON_NEW_CHARA_OK\nlook\n").Split("\nSystem\n");
		Assert.DoesNotContain("新しい娘っ子", looks[0]);
		Assert.Contains("\nprefabReviewStarBase(Clone)\n", looks[1]);
		Assert.Contains("prefabNewCharaBase(Clone)/anim/base/text \"2体の新しい娘っ子が解放されました！\"", looks[2]);
		Assert.Contains("\nprefabNewCharaBase(Clone)\n", looks[2]);
		Assert.Contains(CELLS + "set1/INPUT_BUTTON_CELL_9/new\n", looks[2]);
		Assert.Contains(CELLS + "set1/INPUT_BUTTON_CELL_12/face_lock (off)\n", looks[2]);
		Assert.Contains("\nprefabNewCharaBase(Clone) (off)\n", looks[3]);
		Assert.Equal("1", GameRun.Prefs(dir)["data_open[12]"]);
	}

	[Fact]
	public void DetailShowsTheHintOfALockedCharacter()
	{
		string output = GameRun.Run(GameRun.NewDir(), "wait 3\nINPUT_BUTTON_LIB\nINPUT_BUTTON_CELL_3\nlook\nINPUT_BUTTON_LIB\nINPUT_BUTTON_CELL_6\nlook\nINPUT_BUTTON_LIB\nlook\n");
		string[] looks = output.Split("\nSystem\n");
		Assert.Contains(GIRL + "charas/chara3\n", looks[1]);
		Assert.Contains(GIRL + "charas/chara0 (off)\n", looks[1]);
		Assert.Contains(GIRL + "girl_dark\n", looks[1]);
		Assert.Contains(GIRL + "girl_question\n", looks[1]);
		Assert.Contains(GIRL + "text \"レベル32達成で解放！\"", looks[1]);
		// Character 6 opens three days after the first start, which was this run.
		Assert.Matches("text \"あと、(3日と0時間0分0秒|2日と23時間59分5\\d秒)で解放！\"", looks[2]);
		Assert.Contains("\nprefabLibBase(Clone)\n", looks[3]);
	}
}
