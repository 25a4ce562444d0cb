// Stand-in of UnityEngine.Time: game time follows the real clock, scaled by timeScale (deltaTime capped at 1/3 s as Unity does).
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastReal;
		internal static float s_fixedTime;
		internal const float fixedDeltaTime = 0.02f;
		internal static int frameCount;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Tick()
		{
			double now = clock.Elapsed.TotalSeconds;
			float real = (float)System.Math.Min(now - lastReal, 1.0 / 3.0);
			lastReal = now;
			deltaTime = real * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}
}
