// Stand-in for Boo.Lang's runtime services (Boo.Lang is not served by NuGet): only the string
// addition that the converted UnityScript files call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, object right) => left + right;
	}
}
