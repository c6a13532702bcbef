/*
 * Plain value record of two indices and three integer costs, with no behavior.
 */
namespace DungeonCrawlerLib
{
    public struct AStarNode2
    {
        public int worldIndex;
        public int parentIndex;
        public int G;
        public int H;
        public int F;
    }
}
