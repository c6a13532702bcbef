/*
 * Spawn Point with a team flag and team id.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct MultiplayerSpawnPoint
    {
        public Point spawnPoint;
        public bool isTeamSpawn;
        public int teamId;
    }
}
