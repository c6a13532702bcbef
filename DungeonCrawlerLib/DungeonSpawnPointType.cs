/*
 * Three arrival directions; ComingFromBelow is 0 and the default value.
 */
namespace DungeonCrawlerLib
{
    public enum DungeonSpawnPointType
    {
        ComingFromBelow,
        ComingFromAbove,
        ComingFromOutside
    }
}
