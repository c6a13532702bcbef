/*
 * Plain value record of two indices and two integer costs, with no H cost.
 */
namespace DungeonCrawlerLib
{
    public struct AStarNode3
    {
        public int worldIndex;
        public int parentIndex;
        public int G;
        public int F;
    }
}
