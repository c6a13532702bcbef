/*
 * Pairs a spawn Point with a portal name.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct TownPortalSpawn
    {
        public Point SpawnPoint;
        public string PortalName;
    }
}
