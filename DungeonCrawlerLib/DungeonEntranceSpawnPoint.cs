/*
 * Pairs a map Point with a named dungeon entrance spawn point.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct DungeonEntranceSpawnPoint
    {
        public Point spawnPoint;
        public string spawnPointName;

    }
}
