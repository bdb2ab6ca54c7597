// Stand-in for the engine's Random (UnityEngine), written for this project.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random ();
		static int lastSeed;

		// Setting it starts the one generator over, so a test can repeat a run.
		public static int seed {
			get { return lastSeed; }
			set {
				lastSeed = value;
				generator = new System.Random (value);
			}
		}

		// In [0, 1], both ends included.
		public static float value {
			get { return generator.Next (0x1000001) / (float)0x1000000; }
		}

		// max excluded.
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}

		// Both ends included.
		public static float Range (float min, float max)
		{
			return min + (max - min) * value;
		}
	}
}
