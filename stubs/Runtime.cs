// Stand-in for the Boo and UnityScript runtimes that compiled UnityScript calls: string
// concatenation and parseFloat.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, object right) => left + right;
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat(int value) => value;
	}
}
