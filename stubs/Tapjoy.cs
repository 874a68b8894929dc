// Stand-in for the Tapjoy plug-in (TapjoyUnity.Tapjoy): prints the completed action.
namespace TapjoyUnity
{
	public class Tapjoy
	{
		public static void ActionComplete(string actionID)
		{
			System.Console.WriteLine("[tapjoy] ActionComplete " + actionID);
		}
	}
}
