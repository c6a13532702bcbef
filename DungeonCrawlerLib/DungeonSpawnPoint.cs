/*
 * Spawn position with a type; default type is ComingFromBelow, value 0.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct DungeonSpawnPoint
    {
        public Point spawnPoint;

        public DungeonSpawnPointType type;

        
    }
}
