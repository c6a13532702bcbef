/*
 * Holds one map as flat tile-layer arrays plus lists of lights, spawn points, exits, stairs,
 * script hooks, breakables and music cues, for saving and loading. CreateMapArrays must run first
 * to size every array and create every list. ClearMap then resets them in place by copying
 * clearMap over each tile layer and emptying the lists. Fields marked ContentSerializer Optional
 * may be absent from stored maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
	/// <summary>
	/// This class is used when saving and loading a map. This data should be enough to write a new map format.
	/// Currently the leading format is Xml.
	/// </summary>
	public class DungeonMapFile
	{
		/// <summary>
		/// Map size in tiles; each tile array holds width * height entries.
		/// </summary>
		public int width;
		public int height;

		public int DefaultTile;

		/// <summary>
		/// Tile layers, all sized width * height by CreateMapArrays and overwritten from clearMap
		/// by ClearMap.
		/// </summary>
		public int[] aboveDetailTiles;
		public int[] aboveTiles;
		public int[] wallDetailTiles;
		public int[] wallTiles;
		public int[] floorDetailTiles;
		public int[] floorTiles;

		/// <summary>
		/// clearMap is the source ClearMap copies into the other arrays; it is not itself reset
		/// there, so its contents survive a clear.
		/// </summary>
		public int[] pathingMap;
		public int[] clearMap;

		[ContentSerializer(Optional = true)]
		public int enemyLevel;

		public int tileCount;

		public int seed;

		public string name;

		[ContentSerializer(Optional = true)]
		public float breakableSpawnChance;

		/// <summary>
		/// Optional, so a map that omits it keeps the false set here.
		/// </summary>
		[ContentSerializer(Optional = true)]
		public bool isBossLevel = false;

		[ContentSerializer(Optional = true)]
		public MetaFileEntry metaFileEntry;

		public Color ambientLightColor = Color.White;

		public List<MapLight> mapLights;

		public List<Point> playerSpawnPositions;

		public List<EnemySpawnPoint> enemySpawnPoints;

		public List<BossSpawnPoint> bossSpawnPoints;

		public List<DungeonExit> dungeonExits;
		public List<DungeonStairs> dungeonStairs;

		public List<DungeonSpawnPoint> dungeonSpawnPoints;
		public List<DungeonEntranceSpawnPoint> dungeonEntranceSpawnPoints;
		
		public List<ScriptPoint> dungeonScriptPoints;
		public List<ScriptRegion> dungeonScriptRegions;

		[ContentSerializer(Optional = true)]
		public List<BreakableSpawnPoint> breakableSpawnPoints;

		/// <summary>
		/// Created by CreateMapArrays but, unlike the other lists, not emptied by ClearMap.
		/// </summary>
		[ContentSerializer(Optional = true)]
		public List<string> musicCues;

		/// <summary>
		/// Creates the map arrays with default values
		/// </summary>
		/// <param name="width">New map width</param>
		/// <param name="height">New map height</param>
		public void CreateMapArrays(int width, int height)
		{
			// Arrays and lists are replaced rather than resized, so earlier map data is dropped.
			// Example: 40 by 30 gives 1200 entries per layer.
			this.width = width;
			this.height = height;

			aboveDetailTiles = new int[width * height];
			aboveTiles = new int[width * height];
			wallDetailTiles = new int[width * height];
			wallTiles = new int[width * height];
			floorDetailTiles = new int[width * height];
			floorTiles = new int[width * height];
			pathingMap = new int[width * height];
			clearMap = new int[width * height];

			mapLights = new List<MapLight>();

			playerSpawnPositions = new List<Point>();
			enemySpawnPoints = new List<EnemySpawnPoint>();
			bossSpawnPoints = new List<BossSpawnPoint>();
			dungeonExits = new List<DungeonExit>();
			dungeonStairs = new List<DungeonStairs>();
			dungeonSpawnPoints = new List<DungeonSpawnPoint>();
			dungeonEntranceSpawnPoints = new List<DungeonEntranceSpawnPoint>();

			dungeonScriptPoints = new List<ScriptPoint>();
			dungeonScriptRegions = new List<ScriptRegion>();

			musicCues = new List<string>();

			breakableSpawnPoints = new List<BreakableSpawnPoint>();
		}

		/// <summary>
		/// Clear the data from the map, resetting floors, walls and tile count
		/// </summary>
		public void ClearMap()
		{
			// CopyTo throws if a target is shorter than clearMap, so all arrays must come from the
			// same CreateMapArrays call. Calling this before CreateMapArrays throws on the null
			// arrays and lists.
			clearMap.CopyTo(aboveDetailTiles, 0);
			clearMap.CopyTo(aboveTiles, 0);
			clearMap.CopyTo(wallDetailTiles, 0);
			clearMap.CopyTo(wallTiles, 0);
			clearMap.CopyTo(floorDetailTiles, 0);
			clearMap.CopyTo(floorTiles, 0);
			clearMap.CopyTo(pathingMap, 0);

			tileCount = 0;

			mapLights.Clear();

			playerSpawnPositions.Clear();
			enemySpawnPoints.Clear();
			bossSpawnPoints.Clear();
			dungeonExits.Clear();
			dungeonStairs.Clear();
			dungeonSpawnPoints.Clear();
			dungeonEntranceSpawnPoints.Clear();

			dungeonScriptPoints.Clear();
			dungeonScriptRegions.Clear();
			 
			breakableSpawnPoints.Clear();
		}
	}
}
