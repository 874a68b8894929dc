// Stand-in for the SocialConnector share plug-in: prints what would be shared.
public class SocialConnector
{
	public static void Share(string text, string url)
	{
		System.Console.WriteLine("[share] " + text + " " + url);
	}
}
