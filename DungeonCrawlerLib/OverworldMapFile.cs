/*
 * Overworld map data: fourteen flat integer grids for terrain, building and roof layers plus land
 * and water pathing, and fourteen lists of placed objects such as spawn points, dungeon links,
 * triggers, regions and readables. There is no constructor, so on a new instance every grid and
 * list stays null until CreateMapArrays sizes the grids from the map dimensions and creates empty
 * lists; tiles and objects can only be added after that call.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public class OverworldMapFile
    {
        public int width;
        public int height;

        public int DefaultTile;

        /// <summary>
        /// Once CreateMapArrays has run, each grid holds width * height ints; a 100 by 80 map gives
        /// 8000 entries per layer.
        /// </summary>
        public int[] buildingRoofDetailTiles;
        public int[] buildingRoofOverlayTiles;
        public int[] buildingsRoofTiles;
        public int[] buildingsAboveTiles;
        public int[] terrainAboveTiles;
        public int[] buildingsDetailTiles;
        public int[] buildingsRugsTiles;
        public int[] buildingsTiles;
        public int[] terrainDetailTiles;
        public int[] terrainFencesTiles;
        public int[] terrainRoadsTiles;
        public int[] terrainTiles;
        public int[] pathingMap;
        public int[] waterPathingMap;


        /// <summary>
        /// Every list below starts empty after CreateMapArrays and is filled separately.
        /// </summary>
        public List<Point> playerSpawnPoints;
        public List<DungeonEntrance> dungeonEntrances;
        public List<DungeonExitSpawnPoint> dungeonExits;
        public List<NPCSpawn> npcSpawns;
        public List<Rectangle> roofHideRegions;
        public List<Point> boatMoorings;
        public List<Point> boatLandings;
        public List<MusicTriggerRect> musicTriggers;
        public List<TownPortalSpawn> portalSpawns;
        public List<TownPortalGraphic> portalGraphics;
        public List<Rectangle> healingRegions;
        public List<GameMapEffect> mapEffects;
        public List<Blockable> blockables;
        public List<MapReadable> readables;

        /// <summary>
        /// Stores the dimensions and replaces every grid and list, so calling it on a filled map
        /// discards its tiles and placed objects; new grids are all zero, and a zero width or
        /// height gives empty grids.
        /// </summary>
        public void CreateMapArrays(int width, int height)
        {
            this.width = width;
            this.height = height;
            buildingRoofDetailTiles = new int[width * height];
            buildingRoofOverlayTiles = new int[width * height];
            buildingsRoofTiles = new int[width * height];
            buildingsAboveTiles = new int[width * height];
            terrainAboveTiles = new int[width * height];
            buildingsDetailTiles = new int[width * height];
            buildingsRugsTiles = new int[width * height];
            buildingsTiles = new int[width * height];
            terrainDetailTiles = new int[width * height];
            terrainFencesTiles = new int[width * height];
            terrainRoadsTiles = new int[width * height];
            terrainTiles = new int[width * height];
            pathingMap = new int[width * height];
            waterPathingMap = new int[width * height];

            playerSpawnPoints = new List<Point>();
            dungeonEntrances = new List<DungeonEntrance>();
            dungeonExits = new List<DungeonExitSpawnPoint>();
            npcSpawns = new List<NPCSpawn>();
            roofHideRegions = new List<Rectangle>();
            boatMoorings = new List<Point>();
            boatLandings = new List<Point>();
            musicTriggers = new List<MusicTriggerRect>();
            portalSpawns = new List<TownPortalSpawn>();
            portalGraphics = new List<TownPortalGraphic>();
            healingRegions = new List<Rectangle>();
            mapEffects = new List<GameMapEffect>();
            blockables = new List<Blockable>();
            readables = new List<MapReadable>();
        }
    }
}
