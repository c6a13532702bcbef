/*
 * Integer-valued circle with a test for overlap against an axis-aligned rectangle.
 */
using System;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
	public struct Circle
	{
		int x;
		int y;
		int radius;

		public int X { get { return x; } set { x = value; } }
		public int Y { get { return y; } set { y = value; } }
		public int Radius { get { return radius; } set { radius = value; } }

		public Circle(int x, int y, int radius)
		{
			this.x = x;
			this.y = y;
			this.radius = radius;
		}

		/// <summary>
		/// Folds the circle into the rectangle's first quadrant using absolute distances from its
		/// center. Beyond half-extent plus radius on either axis means no hit. Within the
		/// half-extent on either axis means a hit. Otherwise the distance to the nearest corner
		/// decides. Example: circle (0,0) radius 5 against a 4x4 rect centered at (6,6). 6 is
		/// neither beyond 7 nor within 2, and the corner distance squared is 32, above 25, so the
		/// result is false.
		/// </summary>
		public bool Intersects(Rectangle rect)
		{
			// http://stackoverflow.com/questions/401847/circle-rectangle-collision-detection-intersection

			var circleDistance = new Point();

			circleDistance.X = Math.Abs(x - rect.Center.X);
			circleDistance.Y = Math.Abs(y - rect.Center.Y);

			if (circleDistance.X > (rect.Width / 2 + radius)) { return false; }
			if (circleDistance.Y > (rect.Height / 2 + radius)) { return false; }

			if (circleDistance.X <= (rect.Width / 2)) { return true; }
			if (circleDistance.Y <= (rect.Height / 2)) { return true; }

			var cornerDistance_sq = (circleDistance.X - rect.Width / 2) * (circleDistance.X - rect.Width / 2) + (circleDistance.Y - rect.Height / 2) * (circleDistance.Y - rect.Height / 2);

			return (cornerDistance_sq <= (radius * radius));
		}
	}
}
