/*
 * Holds one map's data: eight integer tile layers of equal size, lists of spawn and pickup points,
 * lights, pickup counts with minimum and maximum regen seconds, and music cues. On a new instance
 * the arrays and lists start null. CreateMapArrays must run before they are filled, and calling it
 * again replaces all existing layer and list data.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public class MultiplayerMapFile
    {
        // the different tile layers
        public int width;
        public int height;
        public int DefaultTile;
        public int[] buildingsAboveTiles;
        public int[] terrainAboveTiles;
        public int[] buildingsDetailTiles;
        public int[] buildingsTiles;
        public int[] terrainDetailTiles;
        public int[] terrainRoadsTiles;
        public int[] terrainTiles;
        public int[] pathingMap;
        
        /// <summary>
        /// This is the only field with an initializer, so a new map has white ambient light before
        /// any loading or CreateMapArrays call.
        /// </summary>
        public Color ambientLightColor = Color.White;
        public List<MultiplayerSpawnPoint> freeForAllSpawnPoints;
        public List<MultiplayerSpawnPoint> teamPlayerSpawnPoints;
        public List<Point> healthPickupSpawnPoints;
        public List<Point> energyPickupSpawnPoints;
        public List<MapLight> mapLights;
        public int healthPickups;
        public int minHealthPickupRegenSeconds;
        public int maxHealthPickupRegenSeconds;
        public int energyPickups;
        public int minEnergyPickupRegenSeconds;
        public int maxEnergyPickupRegenSeconds;
        /// <summary>
        /// With XNA content loading, a missing musicCues element is accepted and leaves this field
        /// at its prior value.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public List<string> musicCues;

        /// <summary>
        /// Each layer gets width * height entries, so a 64 by 32 map allocates 2048 zeroed ints per
        /// layer; every list, musicCues included, starts empty.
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
            freeForAllSpawnPoints = new List<MultiplayerSpawnPoint>();
            teamPlayerSpawnPoints = new List<MultiplayerSpawnPoint>();
            healthPickupSpawnPoints = new List<Point>();
            energyPickupSpawnPoints = new List<Point>();
            mapLights = new List<MapLight>();
            musicCues = new List<string>();
        }
    }
}
