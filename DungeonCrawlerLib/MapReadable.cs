/*
 * Pairs a string name with a map Point.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct MapReadable
    {
        public string name;
        public Point point;
    }
}
