/*
 * Value record of a location, a float spawn chance and an item string.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct BreakableSpawnPoint
    {
        public Point Location;
        public float SpawnChance;
        public string BreakbleItemString;
    }
}
