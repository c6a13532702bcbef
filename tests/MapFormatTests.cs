/*
 * Checks that DungeonMapPresser writes a fully populated dungeon map into a byte buffer and reads
 * every field, list and tile layer back. It also checks that tile values outside two bytes are
 * refused. BinaryBufferWriterReader's big-endian packing of each value type is tested, including
 * how it reads null strings and non-one bools. The tests also cover clearing of map files, array
 * sizing across the map file kinds, and the centre positions of map objects.
 */
using System;
using System.Collections.Generic;
using DungeonCrawlerLib;
using Microsoft.Xna.Framework;
using Xunit;

namespace DungeonCrawler.Tests
{
    public class MapFormatTests
    {
        /// <summary>
        /// Sets every field away from its default and puts one entry in each list, so a field lost
        /// in the round trip shows up.
        /// </summary>
        private static DungeonMapFile FilledMap()
        {
            var map = new DungeonMapFile();
            // 128 × 128 gives 16384 tiles per layer.
            map.CreateMapArrays(128, 128);
            map.DefaultTile = 7;
            map.tileCount = 99;
            map.seed = -12345;
            map.isBossLevel = true;
            map.ambientLightColor = new Color(10, 20, 30, 40);
            map.name = "Crypt";
            map.enemyLevel = 6;
            map.metaFileEntry = new MetaFileEntry() { level = 3 };
            map.metaFileEntry.roomList.Add(new MetaFileRoom() { roomId = 4, x = 5, y = 6 });
            map.mapLights.Add(new MapLight() { x = 1, y = 2, throwInPixels = 64, color = Color.Orange });
            map.playerSpawnPositions.Add(new Point(3, 4));
            map.enemySpawnPoints.Add(new EnemySpawnPoint() { spawnPoint = new Point(5, 6), spawnBehaviour = EnemySpawnBehaviour.Wander, enemyIds = new[] { 2, 9 }, difficulties = new[] { GameDifficulty.Hard } });
            map.bossSpawnPoints.Add(new BossSpawnPoint() { bossId = 3, spawnPoint = new Point(7, 8) });
            map.dungeonExits.Add(new DungeonExit() { boundingRect = new Rectangle(1, 2, 3, 4), exitName = "out", isBossExit = true });
            map.dungeonStairs.Add(new DungeonStairs() { boundingRect = new Rectangle(5, 6, 7, 8), dungeonName = "down", isBossStair = true, level = 2, spawnTypeForStair = (DungeonSpawnPointType)1 });
            map.dungeonSpawnPoints.Add(new DungeonSpawnPoint() { spawnPoint = new Point(9, 10), type = (DungeonSpawnPointType)1 });
            map.dungeonEntranceSpawnPoints.Add(new DungeonEntranceSpawnPoint() { spawnPoint = new Point(11, 12), spawnPointName = "gate" });
            map.dungeonScriptPoints.Add(new ScriptPoint() { name = "lever", point = new Point(13, 14) });
            map.dungeonScriptRegions.Add(new ScriptRegion() { name = "trap", region = new Rectangle(15, 16, 17, 18) });
            map.musicCues.Add("boss theme");
            map.breakableSpawnPoints.Add(new BreakableSpawnPoint() { Location = new Point(19, 20), SpawnChance = 0.25f, BreakbleItemString = "vase" });

            // Runs longer than 255, values above one byte, and every layer different.
            int[][] layers = { map.aboveDetailTiles, map.aboveTiles, map.wallDetailTiles, map.wallTiles, map.floorDetailTiles, map.floorTiles, map.pathingMap };
            for (int layer = 0; layer < layers.Length; layer++)
                for (int i = 0; i < layers[layer].Length; i++)
                    layers[layer][i] = i < 1000 ? 65535 - layer : (i / 300 + layer) % 4;
            return map;
        }

        [Fact]
        public void DungeonMap_IsWrittenAndReadBackWhole()
        {
            DungeonMapFile map = FilledMap();
            // A 1 MiB buffer, large enough for seven 16384-tile layers.
            var buffer = new byte[1 << 20];
            // Writing and reading both start at offset 10, which checks that the start index is
            // honoured rather than assumed to be 0.
            int end = 10;
            DungeonMapPresser.WriteMapToBuffer(map, buffer, ref end);

            DungeonMapFile read = DungeonMapPresser.ReadMapFromBuffer(buffer, 10);

            // One tuple compares all the scalar header fields at once.
            Assert.Equal((128, 128, 7, 99, -12345, true, map.ambientLightColor, "Crypt", 6), (read.width, read.height, read.DefaultTile, read.tileCount, read.seed, read.isBossLevel, read.ambientLightColor, read.name, read.enemyLevel));
            Assert.Equal(3, read.metaFileEntry.level);
            Assert.Equal(map.metaFileEntry.roomList, read.metaFileEntry.roomList);
            Assert.Equal(map.mapLights, read.mapLights);
            Assert.Equal(map.playerSpawnPositions, read.playerSpawnPositions);
            // Checked field by field, with the id and difficulty arrays compared by content.
            EnemySpawnPoint enemy = Assert.Single(read.enemySpawnPoints);
            Assert.Equal((new Point(5, 6), EnemySpawnBehaviour.Wander), (enemy.spawnPoint, enemy.spawnBehaviour));
            Assert.Equal(new[] { 2, 9 }, enemy.enemyIds);
            Assert.Equal(new[] { GameDifficulty.Hard }, enemy.difficulties);
            Assert.Equal(map.bossSpawnPoints, read.bossSpawnPoints);
            Assert.Equal(map.dungeonExits, read.dungeonExits);
            Assert.Equal(map.dungeonStairs, read.dungeonStairs);
            Assert.Equal(map.dungeonSpawnPoints, read.dungeonSpawnPoints);
            Assert.Equal(map.dungeonEntranceSpawnPoints, read.dungeonEntranceSpawnPoints);
            ScriptPoint scriptPoint = Assert.Single(read.dungeonScriptPoints);
            Assert.Equal(("lever", new Point(13, 14)), (scriptPoint.name, scriptPoint.point));
            ScriptRegion scriptRegion = Assert.Single(read.dungeonScriptRegions);
            Assert.Equal(("trap", new Rectangle(15, 16, 17, 18)), (scriptRegion.name, scriptRegion.region));
            Assert.Equal(map.musicCues, read.musicCues);
            Assert.Equal(map.breakableSpawnPoints, read.breakableSpawnPoints);
            Assert.Equal(map.aboveDetailTiles, read.aboveDetailTiles);
            Assert.Equal(map.aboveTiles, read.aboveTiles);
            Assert.Equal(map.wallDetailTiles, read.wallDetailTiles);
            Assert.Equal(map.wallTiles, read.wallTiles);
            Assert.Equal(map.floorDetailTiles, read.floorDetailTiles);
            Assert.Equal(map.floorTiles, read.floorTiles);
            Assert.Equal(map.pathingMap, read.pathingMap);
        }

        [Fact]
        public void DungeonMap_RefusesTileValuesOutsideTwoBytes()
        {
            // −1 and 65536 lie just outside the two-byte range 0 to 65535.
            foreach (int tile in new[] { -1, 65536 })
            {
                DungeonMapFile map = FilledMap();
                // One bad tile in an otherwise valid map is enough.
                map.floorTiles[5] = tile;
                int end = 0;
                // xUnit's Throws needs the exact type Exception, not a subclass.
                Assert.Throws<Exception>(() => DungeonMapPresser.WriteMapToBuffer(map, new byte[1 << 20], ref end));
            }
        }

        [Fact]
        public void Buffer_PacksValuesBigEndianAndReadsThemBack()
        {
            var data = new byte[512];
            int index = 0;
            // The int goes out high byte first: 0x01020304 becomes the bytes 1, 2, 3, 4.
            BinaryBufferWriterReader.Write(0x01020304, ref index, data);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, data[..4]);
            BinaryBufferWriterReader.Write(-7.5f, ref index, data);
            BinaryBufferWriterReader.Write((ushort)0xABCD, ref index, data);
            // The int takes bytes 0 to 3 and the float 4 to 7, so the ushort lands at bytes 8 and
            // 9, again high byte first.
            Assert.Equal(new byte[] { 0xAB, 0xCD }, data[8..10]);
            BinaryBufferWriterReader.Write((byte)200, ref index, data);
            BinaryBufferWriterReader.Write(true, ref index, data);
            BinaryBufferWriterReader.Write(new Color(1, 2, 3, 4), ref index, data);
            BinaryBufferWriterReader.Write(new Rectangle(-1, 2, 30, 40), ref index, data);
            BinaryBufferWriterReader.Write(new Point(-5, 6), ref index, data);
            // Non-ASCII letters check that multi-byte characters survive.
            BinaryBufferWriterReader.Write("Grüße", ref index, data);
            Guid guid = Guid.NewGuid();
            BinaryBufferWriterReader.Write(guid, ref index, data);
            var header = new MapHeader() { MapName = "Hub", GenerationCount = 2, GenerationStarts = new List<Point> { new Point(1, 2), new Point(3, 4) } };
            BinaryBufferWriterReader.Write(header, ref index, data);
            BinaryBufferWriterReader.Write(CharacterDefinition.testDefinition, ref index, data);
            BinaryBufferWriterReader.Write(CharacterClass.Cleric | CharacterClass.Enemy, ref index, data);
            BinaryBufferWriterReader.Write(ItemType.Gem, ref index, data);
            BinaryBufferWriterReader.Write(StoryState.FishDelivery, ref index, data);
            BinaryBufferWriterReader.Write(EnemyType.RangedSkeleton, ref index, data);
            BinaryBufferWriterReader.Write(DropType.QuestItem, ref index, data);

            // Reads must follow the write order exactly, each one advancing index past its value.
            index = 0;
            Assert.Equal(0x01020304, BinaryBufferWriterReader.ReadInt32(ref index, data));
            Assert.Equal(-7.5f, BinaryBufferWriterReader.ReadFloat(ref index, data));
            Assert.Equal(0xABCD, BinaryBufferWriterReader.ReadUInt16(ref index, data));
            Assert.Equal(200, BinaryBufferWriterReader.ReadByte(ref index, data));
            Assert.True(BinaryBufferWriterReader.ReadBool(ref index, data));
            Assert.Equal(new Color(1, 2, 3, 4), BinaryBufferWriterReader.ReadColor(ref index, data));
            Assert.Equal(new Rectangle(-1, 2, 30, 40), BinaryBufferWriterReader.ReadRectangle(ref index, data));
            Assert.Equal(new Point(-5, 6), BinaryBufferWriterReader.ReadPoint(ref index, data));
            Assert.Equal("Grüße", BinaryBufferWriterReader.ReadString(ref index, data));
            Assert.Equal(guid, BinaryBufferWriterReader.ReadGuid(ref index, data));
            MapHeader readHeader = BinaryBufferWriterReader.ReadMapHeader(ref index, data);
            Assert.Equal(("Hub", 2), (readHeader.MapName, readHeader.GenerationCount));
            Assert.Equal(header.GenerationStarts, readHeader.GenerationStarts);
            CharacterDefinition look = BinaryBufferWriterReader.ReadCharacterDefinition(ref index, data);
            Assert.Equal(CharacterDefinition.testDefinition.hairLayer, look.hairLayer);
            Assert.Equal(CharacterDefinition.testDefinition.weaponLayer, look.weaponLayer);
            // A combined flags value must come back as the same combination.
            Assert.Equal(CharacterClass.Cleric | CharacterClass.Enemy, BinaryBufferWriterReader.ReadCharacterClass(ref index, data));
            Assert.Equal(ItemType.Gem, BinaryBufferWriterReader.ReadItemType(ref index, data));
            Assert.Equal(StoryState.FishDelivery, BinaryBufferWriterReader.ReadStoryState(ref index, data));
            Assert.Equal(EnemyType.RangedSkeleton, BinaryBufferWriterReader.ReadEnemyType(ref index, data));
            Assert.Equal(DropType.QuestItem, BinaryBufferWriterReader.ReadDropType(ref index, data));
        }

        [Fact]
        public void Buffer_ReadsNullAndEmptyStringsAsNullAndAnyByteButOneAsFalse()
        {
            var data = new byte[16];
            int index = 0;
            BinaryBufferWriterReader.Write((string)null, ref index, data);
            BinaryBufferWriterReader.Write("", ref index, data);
            // Put directly into the buffer, so the bool read sees a byte other than 0 or 1.
            data[index] = 2;

            index = 0;
            Assert.Null(BinaryBufferWriterReader.ReadString(ref index, data));
            // An empty string comes back as null, just like a null string.
            Assert.Null(BinaryBufferWriterReader.ReadString(ref index, data));
            Assert.False(BinaryBufferWriterReader.ReadBool(ref index, data));
            // The bool took one byte, so the two strings took eight bytes between them.
            Assert.Equal(9, index);
        }

        [Fact]
        public void MapFiles_AreLaidOutAndCleared()
        {
            DungeonMapFile map = FilledMap();
            // Tile layers and the tile count are zeroed and the spawn lists emptied.
            map.ClearMap();
            Assert.All(map.floorTiles, tile => Assert.Equal(0, tile));
            Assert.All(map.pathingMap, tile => Assert.Equal(0, tile));
            Assert.Equal(0, map.tileCount);
            Assert.Empty(map.enemySpawnPoints);
            Assert.Empty(map.breakableSpawnPoints);
            // musicCues is left with one entry rather than emptied like the other lists.
            Assert.Single(map.musicCues);

            var overworld = new OverworldMapFile();
            overworld.CreateMapArrays(10, 8);
            // Arrays are sized width × height: 10 × 8 = 80, and below 4 × 3 = 12, 5 × 5 = 25 and 2
            // × 7 = 14.
            Assert.Equal(80, overworld.waterPathingMap.Length);
            Assert.Empty(overworld.readables);
            var hub = new HubWorldMapFile();
            hub.CreateMapArrays(4, 3);
            Assert.Equal(12, hub.pathingMap.Length);
            Assert.Empty(hub.gameExits);
            var multiplayer = new MultiplayerMapFile();
            multiplayer.CreateMapArrays(5, 5);
            Assert.Equal(25, multiplayer.terrainTiles.Length);
            Assert.Empty(multiplayer.musicCues);
            var simple = new SimpleMapFile();
            simple.CreateMapArrays(2, 7);
            Assert.Equal((2, 7, 14), (simple.width, simple.height, simple.wallTiles.Length));
        }

        [Fact]
        public void MapObjects_GiveTheCentreOfTheirRectangle()
        {
            var rect = new Rectangle(10, 20, 5, 9);
            // Whole-number halving gives 10 + 5/2 = 12 and 20 + 9/2 = 24, not 12.5 and 24.5.
            var centre = new Vector2(12, 24);
            Assert.Equal(centre, new Blockable() { boundingRect = rect }.Position);
            Assert.Equal(centre, new DungeonEntrance() { boundingRect = rect }.Position);
            Assert.Equal(centre, new DungeonExit() { boundingRect = rect }.Position);
            Assert.Equal(centre, new DungeonStairs() { boundingRect = rect }.Position);
        }
    }
}
