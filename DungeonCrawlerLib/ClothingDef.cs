/*
 * Pair of integers picking a clothing cell; Unset is a fixed (52, 22) value, and ToString joins
 * the pair with an underscore, so (3, 5) becomes "3_5".
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct ClothingDef
    {
        public int X;
        public int Y;

        public static ClothingDef Unset = new ClothingDef(){X = 52, Y=22};
        public ClothingDef(int x, int y)
        {
            X = x;
            Y = y;
        }

        public ClothingDef(Point point)
        {
            X = point.X;
            Y = point.Y;
        }

        public override string ToString()
        {
            return string.Format("{0}_{1}",X,Y);
        }
    }
}
