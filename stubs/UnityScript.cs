// Stand-in for UnityScript's built-in functions (UnityScript.Lang.UnityBuiltins).
namespace UnityScript.Lang
{
	public class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value);
		}
	}
}
