/*
 * Carries a hub map as public fields: its size, several int tile layers and a pathing map, plus
 * lists of spawns, music triggers, exits and effects. Each layer is stored flat with width *
 * height entries. CreateMapArrays is the only code here that allocates the arrays and lists, so it
 * must run before any of them is used.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace DungeonCrawlerLib
{
    public class HubWorldMapFile
    {
        public int width;
        public int height;
        /// <summary>
        /// Not set by CreateMapArrays, so it keeps whatever value it had before.
        /// </summary>
        public int DefaultTile;
        public int[] buildingsAboveTiles;
        public int[] terrainAboveTiles;
        public int[] buildingsDetailTiles;
        public int[] buildingsTiles;
        public int[] terrainDetailTiles;
        public int[] terrainRoadsTiles;
        public int[] terrainTiles;

        public int[] pathingMap;

        public List<Point> playerSpawnPoints;
        public List<NPCSpawn> npcSpawns;
        public List<MusicTriggerRect> musicTriggers;
        public List<GameExit> gameExits;
        public List<GameMapEffect> mapEffects;

        /// <summary>
        /// Calling it again replaces every array and list, dropping earlier data; a 40 by 30 map
        /// gets 1200 entries per layer.
        /// </summary>
        public void CreateMapArrays(int width, int height)
        {
            this.width = width;
            this.height = height;

            buildingsAboveTiles = new int[width * height];
            terrainAboveTiles = new int[width * height];
            buildingsDetailTiles = new int[width * height];
            buildingsTiles = new int[width * height];
            terrainDetailTiles = new int[width * height];
            terrainRoadsTiles = new int[width * height];
            terrainTiles = new int[width * height];

            pathingMap = new int[width * height];

            playerSpawnPoints = new List<Point>();
            npcSpawns = new List<NPCSpawn>();
            musicTriggers = new List<MusicTriggerRect>();
            gameExits = new List<GameExit>();
            mapEffects = new List<GameMapEffect>();
        }
    }
}
