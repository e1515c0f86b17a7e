// Stand-in for UnityEngine.Time and Random: game time advanced by the host's frame step, and a
// random stream seeded from UNITY_RANDOM_SEED (default 1) so that a run repeats.
using System;

namespace UnityEngine
{
	public static class Time
	{
		static double s_time;
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)s_time; } }
		public static float fixedTime { get { return (float)s_time; } }
		public static float timeScale { get; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			s_time += deltaTime;
			frameCount++;
		}
	}

	public static class Random
	{
		static System.Random s_rng = new System.Random(int.TryParse(Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED"), out int seed) ? seed : 1);

		public static int Range(int min, int max) { return min < max ? s_rng.Next(min, max) : min > max ? s_rng.Next(max + 1, min + 1) : min; }
		public static float Range(float min, float max) { return min + (float)s_rng.NextDouble() * (max - min); }
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
