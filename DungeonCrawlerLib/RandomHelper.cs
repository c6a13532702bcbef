/*
 * Picks random floats and colours by scaling one uniform draw from SimpleRNG across a range from
 * min to max.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
	public class RandomHelper
	{
		public static float GetRandomFloatValue(SimpleRNG random, float min, float max)
		{
			return (float)((random.GetUniform()) * (max - min) + min);
		}

		public static Color GetRandomColor(SimpleRNG random, Color min, Color max)
		{
			// A single amount is shared by all four channels, which keeps the result on the
			// straight line between the two colours. For example, R from 100 to 200 at 0.5 gives
			// 150, truncated to int.
			int differenceR = max.R - min.R; int differenceG = max.G - min.G; int differenceB = max.B - min.B; int differenceA = max.A - min.A;

			float amount = (float)random.GetUniform();

			return new Color(min.R + (int)(differenceR * amount), min.G + (int)(differenceG * amount), min.B + (int)(differenceB* amount), min.A + (int)(differenceA * amount));
		}
	}
}
