// Stand-in of UnityEngine.Debug: Log writes to stdout, LogError to stderr; a release (non-debug) build.
namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.Error.WriteLine(message); }
	}
}
