/*
 * Value record of a spawn point and a boss id, serialized with a one-byte id.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct BossSpawnPoint
    {
        public Point spawnPoint;
        public int bossId;
    }
}
