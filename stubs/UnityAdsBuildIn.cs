// Stand-in for the Unity Ads plug-in (UnityAdsBuildIn): no ads are shown here.
public class UnityAdsBuildIn
{
	// インセンティブのフラグ
	static bool incentive = false;

	public static void initialize(string gameId)
	{
		System.Console.WriteLine("[ads] initialize " + gameId);
	}

	public static bool isShowing()
	{
		return false;
	}

	public static bool checkIncentive()
	{
		return incentive;
	}

	public static void setIncentive(bool flag)
	{
		incentive = flag;
	}
}
