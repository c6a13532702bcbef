/*
 * Pairs a room id with integer x, y coordinates.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct MetaFileRoom
    {
        public int x;
        public int y;
        public int roomId;
    }
}
