/*
 * Converts a dungeon map to and from a flat byte array. ReadMapFromBuffer and WriteMapToBuffer
 * walk the same fixed sequence of sections, and each helper takes one position counter by ref so
 * it starts where the previous helper stopped. The header fields and meta rooms come first.
 * Count-prefixed lists follow: lights, spawns, exits, stairs, script points and regions, music
 * cues and breakable spawns. Seven run-length encoded tile layers come last. The byte stream has
 * no section markers, so both sequences must stay in identical order, and any new field has to be
 * added to both at the same position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Has no fields; all state travels through the DungeonMapFile and the counter passed by ref
    /// into each static method.
    /// </summary>
    public class DungeonMapPresser
    {
        #region Reading
        /// <summary>
        /// Builds a new DungeonMapFile from buffer, beginning at offset start. The bytes must be
        /// laid out as WriteMapToBuffer produces them. No length, marker or version is checked, so
        /// a wrong start offset makes every section after it parse the wrong bytes.
        /// </summary>
        public static DungeonMapFile ReadMapFromBuffer(byte[] buffer, int start)
        {
            DungeonMapFile dungeonMapFile = new DungeonMapFile();
            // The map arrays are created with the fixed arguments 128 and 128 before the header is
            // read. The tile readers at the end fill whatever lengths this call gives the arrays,
            // not the width and height read from the buffer.
            dungeonMapFile.CreateMapArrays(128, 128);

            // Local cursor handed by ref to every reader; start itself is not changed, and the
            // final position is not returned to the caller.
            int counter = start;

            // These calls mirror WriteMapToBuffer call for call; swapping two of them would make
            // each one parse the other's bytes.
            ReadBaseDataFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadMetaFilesFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadMapLightsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadPlayerSpawnsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadEnemySpawnsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadBossSpawnsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadDungeonExitsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadDungeonStairsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadDungeonSpawnPointsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadDungeonEntrancePointsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadDungeonScriptPointsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadDungeonScriptRegionsFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadMusicCuesFromBuffer(dungeonMapFile, buffer, ref counter);
            ReadBreakableSpawnPointsFromBuffer(dungeonMapFile, buffer, ref counter);

            // Tile layers come after all lists, in this order: above detail, above, wall detail,
            // wall, floor detail, floor, then the pathing map; the writer uses the same order.
            ReadTileDataFromBuffer(dungeonMapFile.aboveDetailTiles, buffer, ref counter);
            ReadTileDataFromBuffer(dungeonMapFile.aboveTiles, buffer, ref counter);
            ReadTileDataFromBuffer(dungeonMapFile.wallDetailTiles, buffer, ref counter);
            ReadTileDataFromBuffer(dungeonMapFile.wallTiles, buffer, ref counter);
            ReadTileDataFromBuffer(dungeonMapFile.floorDetailTiles, buffer, ref counter);
            ReadTileDataFromBuffer(dungeonMapFile.floorTiles, buffer, ref counter);
            ReadTileDataFromBuffer(dungeonMapFile.pathingMap, buffer, ref counter);

            return dungeonMapFile;
        }

        /// <summary>
        /// Reads an int count, then that many breakable spawn points, appending each to the map's
        /// list in buffer order. A count of zero reads nothing more and leaves the list unchanged.
        /// Every count-prefixed reader below follows this pattern with its own list and element
        /// reader.
        /// </summary>
        private static void ReadBreakableSpawnPointsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int spawnPoints = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            for (int i = 0; i < spawnPoints; i++)
            {
                dungeonMapFile.breakableSpawnPoints.Add(BinaryBufferWriterReader.ReadBreakableSpawnPoint(ref index, buffer));
            }
        }

        /// <summary>
        /// Lights are stored as a count followed by that many MapLight records.
        /// </summary>
        private static void ReadMapLightsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int mapLights = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            for (int i = 0; i < mapLights; i++)
            {
                dungeonMapFile.mapLights.Add(BinaryBufferWriterReader.ReadMapLight(ref index, buffer));
            }
        }

        /// <summary>
        /// Player spawns are stored as plain Points, one per entry after the count.
        /// </summary>
        private static void ReadPlayerSpawnsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int playerSpawnPositions = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            for (int i = 0; i < playerSpawnPositions; i++)
            {
                dungeonMapFile.playerSpawnPositions.Add(BinaryBufferWriterReader.ReadPoint(ref index, buffer));
            }
        }

        private static void ReadEnemySpawnsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int enemySpawnPointCount = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            for (int i = 0; i < enemySpawnPointCount; i++)
            {
                dungeonMapFile.enemySpawnPoints.Add(BinaryBufferWriterReader.ReadEnemySpawnPoint(ref index, buffer));
            }
        }

        /// <summary>
        /// Boss spawns sit between enemy spawns and exits in the stream; their position must match
        /// WriteBossSpawnPointsIntoBuffer.
        /// </summary>
        private static void ReadBossSpawnsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int bossSpawnPointCount = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            for (int i = 0; i < bossSpawnPointCount; i++)
            {
                dungeonMapFile.bossSpawnPoints.Add(BinaryBufferWriterReader.ReadBossSpawnPoint(ref index, buffer));
            }
        }

        private static void ReadDungeonExitsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int exitCount = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            for (int i = 0; i < exitCount; i++)
            {
                dungeonMapFile.dungeonExits.Add(BinaryBufferWriterReader.ReadDungeonExit(ref index, buffer));
            }
        }

        private static void ReadDungeonStairsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int stairCount = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            for (int i = 0; i < stairCount; i++)
            {
                dungeonMapFile.dungeonStairs.Add(BinaryBufferWriterReader.ReadDungeonStairs(ref index, buffer));
            }
        }

        /// <summary>
        /// Dungeon spawn points are read before entrance spawn points, the same order the writer
        /// uses, even though both are spawn lists.
        /// </summary>
        private static void ReadDungeonSpawnPointsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int spawnCount = BinaryBufferWriterReader.ReadInt32(ref index, buffer);

            for (int i = 0; i < spawnCount; i++)
            {
                dungeonMapFile.dungeonSpawnPoints.Add(BinaryBufferWriterReader.ReadDungeonSpawnPoint(ref index, buffer));
            }
        }

        private static void ReadDungeonEntrancePointsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int entranceSpawns = BinaryBufferWriterReader.ReadInt32(ref index, buffer);

            for (int i = 0; i < entranceSpawns; i++)
            {
                dungeonMapFile.dungeonEntranceSpawnPoints.Add(BinaryBufferWriterReader.ReadDungeonEntranceSpawnPoint(ref index, buffer));
            }
        }

        private static void ReadDungeonScriptPointsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int scripts = BinaryBufferWriterReader.ReadInt32(ref index, buffer);

            for (int i = 0; i < scripts; i++)
            {
                dungeonMapFile.dungeonScriptPoints.Add(BinaryBufferWriterReader.ReadScriptPoint(ref index, buffer));
            }
        }

        /// <summary>
        /// Script regions follow script points; each region's layout is defined by
        /// ReadScriptRegion.
        /// </summary>
        private static void ReadDungeonScriptRegionsFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int regions = BinaryBufferWriterReader.ReadInt32(ref index, buffer);

            for (int i = 0; i < regions; i++)
            {
                dungeonMapFile.dungeonScriptRegions.Add(BinaryBufferWriterReader.ReadScriptRegion(ref index, buffer));
            }
        }

        /// <summary>
        /// Music cues are a count followed by that many strings in BinaryBufferWriterReader's
        /// string encoding.
        /// </summary>
        private static void ReadMusicCuesFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            int musicCues = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            for (int i = 0; i < musicCues; i++)
            {
                dungeonMapFile.musicCues.Add(BinaryBufferWriterReader.ReadString(ref index, buffer));
            }
        }

        /// <summary>
        /// Decodes run-length entries into tileData until every slot is filled. Each entry is three
        /// bytes: a 16-bit tile value, low byte first, then a one-byte repeat count. For example,
        /// the bytes 2C 01 03 give 0x2C | 0x01 &lt;&lt; 8 = 300, which is written into the next
        /// three slots, and index moves on by 3. The runs must add up exactly to tileData.Length,
        /// which holds for data written by WriteTileDataIntoBuffer from an array of the same
        /// length.
        /// </summary>
        private static void ReadTileDataFromBuffer(int[] tileData, byte[] buffer, ref int index)
        {
            int i = 0;
            while(i < tileData.Length)
            {
                // Bytes are unsigned, so the combined value lies between 0 and 65535, the same
                // range the writer accepts.
                int tileValue = buffer[index];
                tileValue |= buffer[index + 1] << 8;

                // Run length is 1 to 255 as written by WriteTileDataIntoBuffer, which never emits
                // a zero-length run.
                int repeatCount = buffer[index + 2];

                // The index advances once per three-byte entry, not once per tile, so a long run
                // of equal tiles costs only three bytes.
                index+= 3;

                for (int j = 0; j < repeatCount; j++)
                {
                    tileData[i] = tileValue;
                    i++;
                }
            }
        }

        /// <summary>
        /// Reads the meta entry: an int level, an int room count, then for each room its roomId, x
        /// and y as three ints. A fresh MetaFileEntry replaces whatever the map held before.
        /// </summary>
        private static void ReadMetaFilesFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            MetaFileEntry mfe = new MetaFileEntry();

            mfe.level = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            int length = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            for (int j = 0; j < length; j++)
            {
                int roomId = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
                int x = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
                int y = BinaryBufferWriterReader.ReadInt32(ref index, buffer);

                // Rooms are appended in buffer order, which is the order WriteMetaFilesIntoBuffer
                // wrote them.
                mfe.roomList.Add(new MetaFileRoom() { roomId = roomId, x = x, y = y });
            }

            dungeonMapFile.metaFileEntry = mfe;
        }

        /// <summary>
        /// Reads the header fields in a fixed order: width, height, DefaultTile, tileCount, seed,
        /// isBossLevel, ambientLightColor, name, enemyLevel. Each field's byte size is decided by
        /// BinaryBufferWriterReader, so changing how one type is encoded there shifts every field
        /// after it.
        /// </summary>
        private static void ReadBaseDataFromBuffer(DungeonMapFile dungeonMapFile, byte[] buffer, ref int index)
        {
            dungeonMapFile.width = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            dungeonMapFile.height = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            dungeonMapFile.DefaultTile = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            dungeonMapFile.tileCount = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            dungeonMapFile.seed = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
            dungeonMapFile.isBossLevel = BinaryBufferWriterReader.ReadBool(ref index, buffer);
            dungeonMapFile.ambientLightColor = BinaryBufferWriterReader.ReadColor(ref index, buffer);
            // The name is the only variable-length header field; the enemyLevel read after it
            // depends on the string reader advancing index by the string's full encoded length.
            dungeonMapFile.name = BinaryBufferWriterReader.ReadString(ref index, buffer);
            dungeonMapFile.enemyLevel = BinaryBufferWriterReader.ReadInt32(ref index, buffer);
        }
        #endregion

        #region Writing
        /// <summary>
        /// Writes the map into compressionBuffer from compressionCounter onward and leaves the
        /// counter just past the last byte, so the caller reads the end position from it. No size
        /// check happens here; the caller must supply a buffer large enough for every section,
        /// including up to three bytes per tile for each layer.
        /// </summary>
        public static void WriteMapToBuffer(DungeonMapFile dungeonMapFile, byte[] compressionBuffer, ref int compressionCounter)
        {
            // The section order here is the contract with ReadMapFromBuffer; it must match that
            // method line for line.
            WriteBaseDataIntoBuffer(dungeonMapFile, compressionBuffer, ref compressionCounter);
            WriteMetaFilesIntoBuffer(dungeonMapFile, compressionBuffer, ref compressionCounter);
            WriteMapLightsIntoBuffer(dungeonMapFile.mapLights, compressionBuffer, ref compressionCounter);
            WritePlayerSpawnsIntoBuffer(dungeonMapFile.playerSpawnPositions, compressionBuffer, ref compressionCounter);
            WriteEnemySpawnsIntoBuffer(dungeonMapFile.enemySpawnPoints, compressionBuffer, ref compressionCounter);
            WriteBossSpawnPointsIntoBuffer(dungeonMapFile.bossSpawnPoints, compressionBuffer, ref compressionCounter);
            WriteDungeonExitsIntoBuffer(dungeonMapFile.dungeonExits, compressionBuffer, ref compressionCounter);
            WriteDungeonStairsIntoBuffer(dungeonMapFile.dungeonStairs, compressionBuffer, ref compressionCounter);
            WriteDungeonSpawnPointsIntoBuffer(dungeonMapFile.dungeonSpawnPoints, compressionBuffer, ref compressionCounter);
            WriteDungeonEntranceSpawnPointIntoBuffer(dungeonMapFile.dungeonEntranceSpawnPoints, compressionBuffer, ref compressionCounter);
            WriteDungeonScriptPointsIntoBuffer(dungeonMapFile.dungeonScriptPoints, compressionBuffer, ref compressionCounter);
            WriteDungeonScriptRegionsIntoBuffer(dungeonMapFile.dungeonScriptRegions, compressionBuffer, ref compressionCounter);
            WriteMusicCuesIntoBuffer(dungeonMapFile.musicCues, compressionBuffer, ref compressionCounter);
            WriteBreakableSpawnPointsIntoBuffer(dungeonMapFile.breakableSpawnPoints, compressionBuffer, ref compressionCounter);

            // Same seven layers in the same order as the reader: above detail, above, wall detail,
            // wall, floor detail, floor, pathing map.
            WriteTileDataIntoBuffer(dungeonMapFile.aboveDetailTiles, compressionBuffer, ref compressionCounter);
            WriteTileDataIntoBuffer(dungeonMapFile.aboveTiles, compressionBuffer, ref compressionCounter);
            WriteTileDataIntoBuffer(dungeonMapFile.wallDetailTiles, compressionBuffer, ref compressionCounter);
            WriteTileDataIntoBuffer(dungeonMapFile.wallTiles, compressionBuffer, ref compressionCounter);
            WriteTileDataIntoBuffer(dungeonMapFile.floorDetailTiles, compressionBuffer, ref compressionCounter);
            WriteTileDataIntoBuffer(dungeonMapFile.floorTiles, compressionBuffer, ref compressionCounter);
            WriteTileDataIntoBuffer(dungeonMapFile.pathingMap, compressionBuffer, ref compressionCounter);
        }

        /// <summary>
        /// Writes the list count first so the reader knows how many elements follow. The Write
        /// overload chosen by the element type decides each element's byte layout, and it must
        /// match the corresponding Read method. The remaining list writers follow this same
        /// pattern.
        /// </summary>
        private static void WriteBreakableSpawnPointsIntoBuffer(List<BreakableSpawnPoint> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        private static void WriteMapLightsIntoBuffer(List<MapLight> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        /// <summary>
        /// Points are written through the Point overload of Write, which must match ReadPoint in
        /// the reader.
        /// </summary>
        private static void WritePlayerSpawnsIntoBuffer(List<Point> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        private static void WriteEnemySpawnsIntoBuffer(List<EnemySpawnPoint> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        /// <summary>
        /// Written between enemy spawns and exits, matching ReadBossSpawnsFromBuffer's position in
        /// the read sequence.
        /// </summary>
        private static void WriteBossSpawnPointsIntoBuffer(List<BossSpawnPoint> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        private static void WriteDungeonExitsIntoBuffer(List<DungeonExit> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        private static void WriteDungeonStairsIntoBuffer(List<DungeonStairs> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }
        
        private static void WriteDungeonSpawnPointsIntoBuffer(List<DungeonSpawnPoint> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        /// <summary>
        /// The entrance spawn list is written after the dungeon spawn list, matching the reader.
        /// </summary>
        private static void WriteDungeonEntranceSpawnPointIntoBuffer(List<DungeonEntranceSpawnPoint> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        private static void WriteDungeonScriptPointsIntoBuffer(List<ScriptPoint> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        private static void WriteDungeonScriptRegionsIntoBuffer(List<ScriptRegion> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        /// <summary>
        /// Each cue goes through the string overload of Write; an empty list writes only the count
        /// 0.
        /// </summary>
        private static void WriteMusicCuesIntoBuffer(List<string> list, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(list.Count, ref compressionCounter, compressionBuffer);

            for (int i = 0; i < list.Count; i++)
            {
                BinaryBufferWriterReader.Write(list[i], ref compressionCounter, compressionBuffer);
            }
        }

        /// <summary>
        /// Mirrors ReadMetaFilesFromBuffer: level, room count, then roomId, x and y for each room
        /// as three ints.
        /// </summary>
        private static void WriteMetaFilesIntoBuffer(DungeonMapFile dungeonMapFile, byte[] compressionBuffer, ref int compressionCounter)
        {
            MetaFileEntry mfe = dungeonMapFile.metaFileEntry;
            BinaryBufferWriterReader.Write(mfe.level, ref compressionCounter, compressionBuffer);
            BinaryBufferWriterReader.Write(mfe.roomList.Count, ref compressionCounter, compressionBuffer);

            for (int j = 0; j < mfe.roomList.Count; j++)
            {
                MetaFileRoom room = mfe.roomList[j];
                BinaryBufferWriterReader.Write(room.roomId, ref compressionCounter, compressionBuffer);
                BinaryBufferWriterReader.Write(room.x, ref compressionCounter, compressionBuffer);
                BinaryBufferWriterReader.Write(room.y, ref compressionCounter, compressionBuffer);
            }
        }

        /// <summary>
        /// Must stay field for field in step with ReadBaseDataFromBuffer, including the string name
        /// sitting before enemyLevel.
        /// </summary>
        private static void WriteBaseDataIntoBuffer(DungeonMapFile dungeonMapFile, byte[] compressionBuffer, ref int compressionCounter)
        {
            BinaryBufferWriterReader.Write(dungeonMapFile.width, ref compressionCounter, compressionBuffer);
            BinaryBufferWriterReader.Write(dungeonMapFile.height, ref compressionCounter, compressionBuffer);
            BinaryBufferWriterReader.Write(dungeonMapFile.DefaultTile, ref compressionCounter, compressionBuffer);
            BinaryBufferWriterReader.Write(dungeonMapFile.tileCount, ref compressionCounter, compressionBuffer);
            BinaryBufferWriterReader.Write(dungeonMapFile.seed, ref compressionCounter, compressionBuffer);
            BinaryBufferWriterReader.Write(dungeonMapFile.isBossLevel, ref compressionCounter, compressionBuffer);
            BinaryBufferWriterReader.Write(dungeonMapFile.ambientLightColor, ref compressionCounter, compressionBuffer);
            BinaryBufferWriterReader.Write(dungeonMapFile.name, ref compressionCounter, compressionBuffer);
            BinaryBufferWriterReader.Write(dungeonMapFile.enemyLevel, ref compressionCounter, compressionBuffer);
        }

        /// <summary>
        /// Run-length encodes tileData, turning each run of equal neighbours into three bytes:
        /// value low byte, value high byte, count. Example: 300 tiles all equal to 5 produce two
        /// entries, 05 00 FF for the first 255 tiles and 05 00 2D for the remaining 45. An array
        /// with no repeats costs three bytes per tile.
        /// </summary>
        private static void WriteTileDataIntoBuffer(int[] tileData, byte[] compressionBuffer, ref int compressionCounter)
        {
            for (int i = 0; i < tileData.Length; i++)
            {
                int tileValue = tileData[i];
                int repeatCount = 1;

                // Values outside 0 to 65535 do not fit the two value bytes, so the write throws.
                // Entries already written stay in compressionBuffer, and compressionCounter stays
                // advanced past them.
                if (tileValue < 0 || tileValue > 65535)
                {
                    throw new Exception("Can't compress this tile value");
                }

                // Counts equal values forward from the next tile, stopping at the first different
                // value or at the end of the array.
                for (int j = i + 1; j < tileData.Length; j++)
                {
                    int nextTile = tileData[j];

                    if (nextTile != tileValue)
                    {
                        break;
                    }

                    repeatCount++;
                    // The cap keeps the count within one byte; the rest of a longer run starts a
                    // new entry on a later outer pass.
                    if (repeatCount == 255)
                    {
                        break;
                    }
                }

                // Casting to byte keeps the low 8 bits, so the value is stored little-endian; for
                // example, 300 becomes 2C then 01.
                compressionBuffer[compressionCounter] = (byte)(tileValue);
                compressionBuffer[compressionCounter + 1] = (byte)(tileValue >> 8);
                compressionBuffer[compressionCounter + 2] = (byte)(repeatCount);
                compressionCounter += 3;

                // Example: a run of 255 starting at 0 sets i to 254, and the next entry then
                // starts at 255.
                i += (repeatCount - 1); //the increment will push i to the next tile value position ( we subtract 1 since thats how many tiles we've already processed )
            }
        }


        #endregion
    }
}
