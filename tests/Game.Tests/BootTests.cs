using System.Collections.Generic;
using System.IO;
using Xunit;

// The boot job, played through the start.
public class BootTests
{
	[Fact]
	public void FirstRunMakesASaveReadsTheDataTableAndOpensTheTitleAndASecondRunContinuesIt()
	{
		string dir = GameRun.NewDir();
		string first = GameRun.Run(dir, "wait 1.5\nlook\nwait 1.5\nlook\npause\n");
		string[] looks = first.Split("\nSystem\n");
		Assert.Contains("=== RESET DATA ===", looks[0]);
		Assert.DoesNotContain("\nprefabIntroBase(Clone)\n", looks[1]);
		Assert.Contains("[anim] prefabFadeBase(Clone)/anim: fade_out", looks[1]);
		Assert.Contains("prefabIntroBase(Clone)/anim/base/level_text \"現在のレベル 1\"", looks[2]);
		Assert.Contains("prefabIntroBase(Clone)/anim/base/INPUT_BUTTON_SOUND_ON\n", looks[2]);
		Assert.Contains("[message] SimpleAndroidNotificationsCode: ScheduleNormal_short そろそろ戻ってきてね", first);
		Assert.Contains("[message] SimpleAndroidNotificationsCode: ScheduleNormal_long ずっと待ってるんじゃコラ！", first);

		Dictionary<string, string> prefs = GameRun.Prefs(dir);
		Assert.Equal("1", prefs["data_launch_count"]);
		Assert.Equal("1", prefs["data_level"]);
		Assert.Equal("1", prefs["data_volume"]);
		string open = "", fresh = "";
		for(int i = 0; i < 15; i++)
		{
			open += prefs["data_open[" + i + "]"];
			fresh += prefs["data_new[" + i + "]"];
		}
		Assert.Equal("111000000000001", open);
		Assert.Equal("001000000000000", fresh);

		string second = GameRun.Run(dir, "wait 3\n");
		Assert.Contains("=== CONTINUE DATA ===", second);
		Assert.Equal("2", GameRun.Prefs(dir)["data_launch_count"]);
		Assert.Equal(prefs["data_start_unixtime"], GameRun.Prefs(dir)["data_start_unixtime"]);
	}

	[Fact]
	public void ABrokenDataTableOpensTheErrorPopupAndCloseTriesAgain()
	{
		string program = GameRun.NewDir();
		foreach(string file in Directory.GetFiles(Path.GetDirectoryName(GameRun.Program), "Game.*")) File.Copy(file, Path.Combine(program, Path.GetFileName(file)));
		Directory.CreateDirectory(Path.Combine(program, "Resources", "Datas"));
		File.WriteAllText(Path.Combine(program, "Resources", "Datas", "dataJson.txt"), "{\"ios_store_url\": \"not all eight keys\"}");

		string dir = GameRun.NewDir();
		string output = GameRun.Run(dir, "wait 3\nINPUT_BUTTON_CLOSE\nwait 3\nlook\n", Path.Combine(program, "Game.dll"));
		string popup_in = "[anim] prefabResourceBase(Clone)/popupError/anim: popup_in";
		Assert.Equal(2, output.Split(popup_in).Length - 1);
		Assert.True(output.IndexOf("popupError/anim: popup_out") > output.IndexOf(popup_in));
		Assert.DoesNotContain("prefabIntroBase", output);
		Assert.Equal("0", GameRun.Prefs(dir)["data_launch_count"]);
	}
}
