using System.IO;
using System.Linq;
using Xunit;

// Ads, remote settings, the review bonus and suspend/resume, played through the start.
public class ServiceTests
{
	// The ad plug-ins' messages that a run printed, one string a line.
	static string Ads(string output)
	{
		return string.Join("\n", output.Split('\n').Where(line => line.StartsWith("[message] AdMob")).Select(line => line.Substring(15)));
	}

	[Fact]
	public void SmallTrapsHideTheBannerAndCountUpToTheCentreTrap()
	{
		string dir = GameRun.NewDir();
		File.WriteAllText(Path.Combine(dir, "RemoteSettings.json"), "{\"AndroidInterstitialCount\": 2}");
		string output = GameRun.Run(dir, "wait 3\nINPUT_BUTTON_LIB\nINPUT_BUTTON_CELL_0\nINPUT_BUTTON_LIB\nINPUT_BUTTON_CELL_0\nINPUT_BUTTON_LIB\nINPUT_BUTTON_CELL_0\nwait 1\nINPUT_BUTTON_LIB\nlook\nINPUT_BUTTON_TRAP\nlook\n");
		string small = "SmartBannerCode: show 1\nBannerCode: hide\nSmartBannerCode: hide 1\nBannerCode: show\n";
		string interstitial = "SmartBannerCode: show 1\nInterstitialCode: show\nBannerCode: hide\nSmartBannerCode: hide 1\nBannerCode: show\n";
		string refresh = "SmartBannerCode: show 1\nBannerCode: hide\nSmartBannerCode: hide 1\nSmartBannerCode: destroy 1\nSmartBannerCode: init 1\nBannerCode: show\n";
		string centre = "BannerCode: hide\nSmartBannerCode: show 0\nBannerCode: show\nSmartBannerCode: hide 0\nSmartBannerCode: destroy 0\nSmartBannerCode: init 0\nInterstitialCode: destroy\nInterstitialCode: init";
		Assert.EndsWith("BannerCode: destroy\nBannerCode: init\nBannerCode: show\n" + small + interstitial + refresh + interstitial + small + centre, Ads(output));
		string[] looks = output.Split("\nSystem\n");
		Assert.Contains("\nprefabTrapCenterBase(Clone)\n", looks[1]);
		// The centre trap takes no other button.
		Assert.Contains("\nprefabGirlBase(Clone)\n", looks[1]);
		Assert.Contains("\nprefabTrapCenterBase(Clone) (off)\n", looks[2]);
	}

	[Fact]
	public void RemoteSettingsReplaceDataCodesValuesByName()
	{
		string dir = GameRun.NewDir();
		File.WriteAllText(Path.Combine(dir, "RemoteSettings.json"), "{\"AndroidOsusume\": 1, \"AndroidTrapCenterCount\": 1, \"AndroidTrapTime\": 3}");
		string output = GameRun.Run(dir, "wait 3\nlook\nINPUT_BUTTON_OSUSUME3\nINPUT_BUTTON_LIB\nlook\nwait 3\nlook\n");
		string[] looks = output.Split("\nSystem\n");
		Assert.Contains("prefabIntroBase(Clone)/anim/base/INPUT_BUTTON_OSUSUME0\n", looks[1]);
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.jalmezo.pixelmap2\n", looks[1]);
		// The first trap is a centre trap; its tear shows after the 3 s given, not DataCode's 0.5 s.
		Assert.Contains("\nprefabTrapCenterBase(Clone) (off)\n", looks[2]);
		Assert.Contains("\nprefabTrapCenterBase(Clone)\n", looks[3]);
		Assert.DoesNotContain("show 1", Ads(output));
	}

	[Fact]
	public void TheReviewPopupGivesItsBonusOnceAndOpensTheStorePage()
	{
		string dir = GameRun.NewDir();
		File.WriteAllText(Path.Combine(dir, "RemoteSettings.json"), "{\"AndroidReviewToBonus\": 1, \"AndroidReviewToBonusCount\": 1}");
		Assert.Contains("\nprefabReviewStarBase(Clone) (off)\n", GameRun.Run(dir, "wait 3\nlook\n"));
		GameRun.SetPref(dir, "data_stock_score", "800");

		string[] looks = GameRun.Run(dir, "wait 3\nlook\nINPUT_BUTTON_REVIEW_NO\nlook\n").Split("\nSystem\n");
		Assert.Contains("[text] prefabReviewStarBase(Clone)/anim/base/text: ", looks[0]);
		Assert.Contains("\nprefabReviewStarBase(Clone)\n", looks[1]);
		Assert.Contains("\nprefabReviewStarBase(Clone) (off)\n", looks[2]);
		Assert.Equal("800", GameRun.Prefs(dir)["data_stock_score"]);

		string output = GameRun.Run(dir, "wait 3\nINPUT_BUTTON_REVIEW_YES\nlook\n");
		Assert.Contains("[url] https://apps.example.com/android/app\n", output);
		Assert.Contains("\nprefabReviewStarBase(Clone) (off)\n", output);
		Assert.Equal("999.99", GameRun.Prefs(dir)["data_stock_score"]);
		Assert.Equal("1", GameRun.Prefs(dir)["data_is_review"]);

		Assert.Contains("\nprefabReviewStarBase(Clone) (off)\n", GameRun.Run(dir, "wait 3\nlook\n"));
	}

	[Fact]
	public void SuspendSchedulesTheNotificationsOnceTheBootHasBegunAndResumeTellsAnalytics()
	{
		string output = GameRun.Run(GameRun.NewDir(), "pause\nresume\nwait 3\npause\nresume\n");
		Assert.EndsWith("=== OnApplicationPause is Suspend!\n[message] SimpleAndroidNotificationsCode: CancelAll\n"
			+ "[message] SimpleAndroidNotificationsCode: ScheduleNormal_short そろそろ戻ってきてね\n"
			+ "[message] SimpleAndroidNotificationsCode: ScheduleNormal_midium 新しい娘っ子が待ってるよ\n"
			+ "[message] SimpleAndroidNotificationsCode: ScheduleNormal_long ずっと待ってるんじゃコラ！\n"
			+ "[message] IgaworksAOS: suspend\n=== OnApplicationPause is Resume!\n[message] IgaworksAOS: resume\n", output);
		Assert.Equal(3, output.Split("OnApplicationPause").Length);
	}
}
