/*
 * Declares two empty classes, one in DungeonCrawlerLib and one in its Pathing namespace.
 */
namespace DungeonCrawlerLib
{
    class AStarComparators
    {
    }
}

namespace DungeonCrawlerLib.Pathing
{ 
    class ReverseOrderedArray
    {
    }
}
