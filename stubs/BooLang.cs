// Stand-in for Boo.Lang's RuntimeServices.Coerce (the Boo.Lang package is not served).
namespace Boo.Lang.Runtime
{
	public class RuntimeServices
	{
		// 型が合っていればそのまま、違えば変換する
		public static object Coerce(object value, System.Type toType)
		{
			if(value == null || toType.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, toType, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
