// Stand-in of UnityEngine.Screen: size from GAME_SCREEN ("WxH", default 1280x720).
using System;

namespace UnityEngine
{
	public static class Screen
	{
		static readonly string[] size = (Environment.GetEnvironmentVariable("GAME_SCREEN") ?? "1280x720").Split('x');

		public static int width { get { return int.Parse(size[0]); } }
		public static int height { get { return int.Parse(size[1]); } }
		public static bool showCursor { get; set; } = true;
	}
}
