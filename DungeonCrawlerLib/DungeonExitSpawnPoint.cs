/*
 * Pairs a named dungeon exit with its map Point location.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct DungeonExitSpawnPoint
    {
        public string exitName;
        public Point exitLocation;

    }

}
