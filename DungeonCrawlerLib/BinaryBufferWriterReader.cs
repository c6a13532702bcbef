/*
 * Packs game values into a caller-owned byte array and unpacks them again, using a shared ref
 * index as the cursor that each call advances by the bytes it handles. Integers go most
 * significant byte first, enums and small counts go as single bytes, and strings go as a
 * byte-length prefix plus UTF-16 bytes. Composite types are written as a fixed sequence of these
 * primitive calls. Nothing in the stream names a field or type, so the ReadX calls must come in
 * the same order and with the same types as the Write calls. The caller must size data for
 * everything written, since no method checks for room.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    public class BinaryBufferWriterReader
    {
        #region Write Methods for Serialization
        /// <summary>
        /// Big-endian layout: 258 is stored as bytes 0, 0, 1, 2 from index onward, and -1 as four
        /// 255 bytes, since each cast keeps only the low eight bits of the shifted value.
        /// </summary>
        public static void Write(int value, ref int index, byte[] data)
        {
            data[index] = (byte)(value >> 24);
            data[index + 1] = (byte)(value >> 16);
            data[index + 2] = (byte)(value >> 8);
            data[index + 3] = (byte)value;

            // Moving index past the four bytes lets the next Write append directly after this
            // value; every method here follows the same rule.
            index += 4;
        }

        /// <summary>
        /// Each byte is shifted back to its position and ORed in; a leading 255 lands in the sign
        /// bit, so negative values written by Write(int) come back unchanged.
        /// </summary>
        public static int ReadInt32(ref int index, byte[] data)
        {
            int value = data[index] << 24;
            value |= data[index + 1] << 16;
            value |= data[index + 2] << 8;
            value |= data[index + 3];

            index += 4;

            return value;
        }

        /// <summary>
        /// The float's bits travel as an int: FloatValue is set on the IntToFloat converter, and
        /// its IntValue is then written with the big-endian int layout, four bytes in all.
        /// </summary>
        public static void Write(float value, ref int index, byte[] data)
        {
            IntToFloat converter = new IntToFloat()
            {
                FloatValue = value
            };

            Write(converter.IntValue, ref index, data);
        }

        /// <summary>
        /// Mirrors Write(float): reads four bytes as an int, places it in IntValue and returns
        /// FloatValue from the same converter.
        /// </summary>
        public static float ReadFloat(ref int index, byte[] data)
        {
            int rawValue = ReadInt32(ref index, data);

            IntToFloat converter = new IntToFloat()
            {
                IntValue = rawValue
            };

            return converter.FloatValue;
        }

        /// <summary>
        /// Two bytes, high byte first: 300 is written as 1 then 44.
        /// </summary>
        public static void Write(ushort value, ref int index, byte[] data)
        {
            data[index] = (byte)(value >> 8);
            data[index + 1] = (byte)(value);

            index += 2;
        }

        /// <summary>
        /// Combines the two bytes in an int before narrowing, so the bytes 1 and 44 read back as
        /// 300.
        /// </summary>
        public static ushort ReadUInt16(ref int index, byte[] data)
        {
            int value = data[index] << 8;
            value |= data[index + 1];

            index += 2;

            return (ushort)value;
        }

        public static void Write(byte value, ref int index, byte[] data)
        {
            data[index] = value;

            index += 1;
        }

        public static byte ReadByte(ref int index, byte[] data)
        {
            byte value = data[index];

            index += 1;

            return value;
        }

        /// <summary>
        /// One byte per bool, 1 for true and 0 for false.
        /// </summary>
        public static void Write(bool value, ref int index, byte[] data)
        {
            data[index] = value ? (byte)1 : (byte)0;

            index += 1;
        }

        /// <summary>
        /// Only a byte of exactly 1 reads as true; any other value, including 2 or 255, reads as
        /// false.
        /// </summary>
        public static bool ReadBool(ref int index, byte[] data)
        {
            bool value = data[index] == 1;

            index += 1;

            return value;
        }

        /// <summary>
        /// Channels go as raw bytes in R, G, B, A order, four bytes with no byte swapping.
        /// </summary>
        public static void Write(Color value, ref int index, byte[] data)
        {
            data[index] = value.R;
            data[index + 1] = value.G;
            data[index + 2] = value.B;
            data[index + 3] = value.A;

            index += 4;
        }

        public static Color ReadColor(ref int index, byte[] data)
        {
            Color value = new Color();

            value.R = data[index];
            value.G = data[index + 1];
            value.B = data[index + 2];
            value.A = data[index + 3];

            index += 4;

            return value;
        }

        /// <summary>
        /// Sixteen bytes: X, Y, Width and Height as big-endian ints, in the same order
        /// ReadRectangle reads them.
        /// </summary>
        public static void Write(Rectangle value, ref int index, byte[] data)
        {
            Write(value.X, ref index, data);
            Write(value.Y, ref index, data);
            Write(value.Width, ref index, data);
            Write(value.Height, ref index, data);
        }

        public static Rectangle ReadRectangle(ref int index, byte[] data)
        {
            int x = ReadInt32(ref index, data);
            int y = ReadInt32(ref index, data);
            int width = ReadInt32(ref index, data);
            int height = ReadInt32(ref index, data);

            return new Rectangle()
            {
                X = x, 
                Y = y,
                Width = width,
                Height = height
            };
        }

        /// <summary>
        /// The layout is x, y, throwInPixels, then the four color bytes; ReadMapLight reads the
        /// first three back as ints, so this order must stay in step with it.
        /// </summary>
        public static void Write(MapLight value, ref int index, byte[] data)
        {
            Write(value.x, ref index, data);
            Write(value.y, ref index, data);
            Write(value.throwInPixels, ref index, data);
            Write(value.color, ref index, data);
        }

        public static MapLight ReadMapLight(ref int index, byte[] data)
        {
            int x = ReadInt32(ref index, data);
            int y = ReadInt32(ref index, data);
            int throwInPixels = ReadInt32(ref index, data);
            Color color = ReadColor(ref index, data);

            return new MapLight()
            {
                x = x,
                y = y,
                color = color,
                throwInPixels = throwInPixels
            };
        }

        /// <summary>
        /// Eight bytes, X before Y; most composite writers below embed this layout.
        /// </summary>
        public static void Write(Point value, ref int index, byte[] data)
        {
            Write(value.X, ref index, data);
            Write(value.Y, ref index, data);
        }

        public static Point ReadPoint(ref int index, byte[] data)
        {
            int x = ReadInt32(ref index, data);
            int y = ReadInt32(ref index, data);

            return new Point()
            {
                X = x,
                Y = y
            };
        }

        /// <summary>
        /// Layout: point (8 bytes), behaviour byte, id count byte, one byte per id, difficulty
        /// count byte, one byte per difficulty. Two ids and one difficulty take 8 + 1 + 1 + 2 + 1 +
        /// 1 = 14 bytes. Counts, ids and enum values must each fit in 0 to 255, because only the
        /// low byte is kept.
        /// </summary>
        public static void Write(EnemySpawnPoint value, ref int index, byte[] data)
        {
            Write(value.spawnPoint, ref index, data);
            Write((byte)value.spawnBehaviour, ref index, data);
            Write((byte)value.enemyIds.Length, ref index, data);
            for (int i = 0; i < value.enemyIds.Length; i++)
            {
                Write((byte)value.enemyIds[i], ref index, data);
            }
            Write((byte)value.difficulties.Length, ref index, data);
            for (int i = 0; i < value.difficulties.Length; i++)
            {
                Write((byte)value.difficulties[i], ref index, data);
            }
        }

        /// <summary>
        /// Reads each count first so the array is sized before its bytes are consumed; ids are
        /// widened from byte back to int, and difficulties are cast back from their byte values.
        /// </summary>
        public static EnemySpawnPoint ReadEnemySpawnPoint(ref int index, byte[] data)
        {
            Point spawnPoint = ReadPoint(ref index, data);
            EnemySpawnBehaviour spawnBehaviour = (EnemySpawnBehaviour)ReadByte(ref index, data);

            int length = ReadByte(ref index, data);
            int[] enemyIds = new int[length];

            for (int i = 0; i < enemyIds.Length; i++)
            {
                enemyIds[i] = ReadByte(ref index, data);
            }

            int diffLength = ReadByte(ref index, data);
            GameDifficulty[] difficulties = new GameDifficulty[diffLength];

            for (int i = 0; i < difficulties.Length; i++)
            {
                difficulties[i] = (GameDifficulty)ReadByte(ref index, data);
            }

            return new EnemySpawnPoint()
            {
                spawnBehaviour = spawnBehaviour,
                spawnPoint = spawnPoint,
                enemyIds = enemyIds,
                difficulties = difficulties
            };
        }

        /// <summary>
        /// The boss id is one byte and comes before the point, the reverse of the field order in
        /// the struct; nine bytes in all.
        /// </summary>
        public static void Write(BossSpawnPoint value, ref int index, byte[] data)
        {
            Write((byte)value.bossId, ref index, data);
            Write(value.spawnPoint, ref index, data);
        }

        public static BossSpawnPoint ReadBossSpawnPoint(ref int index, byte[] data)
        {
            int bossId = ReadByte(ref index, data);
            Point spawnPoint = ReadPoint(ref index, data);

            return new BossSpawnPoint()
            {
                bossId = bossId,
                spawnPoint = spawnPoint
            };
        }

        /// <summary>
        /// A 16-byte rectangle, the length-prefixed name, then one bool byte.
        /// </summary>
        public static void Write(DungeonExit value, ref int index, byte[] data)
        {
            Write(value.boundingRect, ref index, data);
            Write(value.exitName, ref index, data);
            Write(value.isBossExit, ref index, data);
        }

        public static DungeonExit ReadDungeonExit(ref int index, byte[] data)
        {
            Rectangle boundingRect = ReadRectangle(ref index, data);
            string exitName = ReadString(ref index, data);
            bool isBossExit = ReadBool(ref index, data);

            return new DungeonExit()
            {
                exitName = exitName,
                boundingRect = boundingRect,
                isBossExit = isBossExit
            };
        }

        /// <summary>
        /// Rectangle, name, bool, then level as a four-byte int that ReadDungeonStairs reads back
        /// with ReadInt32, then the spawn type as one byte.
        /// </summary>
        public static void Write(DungeonStairs value, ref int index, byte[] data)
        {
            Write(value.boundingRect, ref index, data);
            Write(value.dungeonName, ref index, data);
            Write(value.isBossStair, ref index, data);
            Write(value.level, ref index, data);
            Write((byte)value.spawnTypeForStair, ref index, data);
        }

        public static DungeonStairs ReadDungeonStairs(ref int index, byte[] data)
        {
            Rectangle boundingRect = ReadRectangle(ref index, data);
            string dungeonName = ReadString(ref index, data);
            bool isBossStair = ReadBool(ref index, data);
            int level = ReadInt32(ref index, data);
            DungeonSpawnPointType spawnTypeForStair = (DungeonSpawnPointType)ReadByte(ref index, data);

            return new DungeonStairs()
            {
                spawnTypeForStair = spawnTypeForStair,
                level = level,
                isBossStair = isBossStair,
                dungeonName = dungeonName,
                boundingRect = boundingRect
            };
        }

        /// <summary>
        /// An eight-byte point followed by the type as one byte.
        /// </summary>
        public static void Write(DungeonSpawnPoint value, ref int index, byte[] data)
        {
            Write(value.spawnPoint, ref index, data);
            Write((byte)value.type, ref index, data);
        }

        public static DungeonSpawnPoint ReadDungeonSpawnPoint(ref int index, byte[] data)
        {
            Point spawnPoint = ReadPoint(ref index, data);
            DungeonSpawnPointType type = (DungeonSpawnPointType)ReadByte(ref index, data);

            return new DungeonSpawnPoint()
            {
                type = type,
                spawnPoint = spawnPoint
            };
        }

        /// <summary>
        /// The point first, then the length-prefixed name.
        /// </summary>
        public static void Write(DungeonEntranceSpawnPoint value, ref int index, byte[] data)
        {
            Write(value.spawnPoint, ref index, data);
            Write(value.spawnPointName, ref index, data);
        }

        public static DungeonEntranceSpawnPoint ReadDungeonEntranceSpawnPoint(ref int index, byte[] data)
        {
            Point spawnPoint = ReadPoint(ref index, data);
            string spawnPointName = ReadString(ref index, data);

            return new DungeonEntranceSpawnPoint()
            {
                spawnPointName = spawnPointName,
                spawnPoint = spawnPoint
            };
        }

        /// <summary>
        /// Unlike the spawn point writers, the name comes before the point here, and
        /// ReadScriptPoint follows the same order.
        /// </summary>
        public static void Write(ScriptPoint value, ref int index, byte[] data)
        {
            Write(value.name, ref index, data);
            Write(value.point, ref index, data);
        }

        public static ScriptPoint ReadScriptPoint(ref int index, byte[] data)
        {
            string name = ReadString(ref index, data);
            Point point = ReadPoint(ref index, data);

            return new ScriptPoint()
            {
                name = name,
                point = point
            };
        }

        /// <summary>
        /// The name first, then the 16-byte rectangle.
        /// </summary>
        public static void Write(ScriptRegion value, ref int index, byte[] data)
        {
            Write(value.name, ref index, data);
            Write(value.region, ref index, data);
        }

        public static ScriptRegion ReadScriptRegion(ref int index, byte[] data)
        {
            string name = ReadString(ref index, data);
            Rectangle region = ReadRectangle(ref index, data);

            return new ScriptRegion()
            {
                name = name,
                region = region
            };
        }

        /// <summary>
        /// The prefix counts bytes, not characters: Encoding.Unicode is UTF-16, so "Hi" writes a
        /// length of 4 followed by four bytes, eight bytes in all. A null string writes only a zero
        /// length.
        /// </summary>
        public static void Write(string value, ref int index, byte[] data)
        {
            if (value != null)
            {
                byte[] strBytes = Encoding.Unicode.GetBytes(value);
                Write(strBytes.Length, ref index, data);
                // CopyTo leaves index unchanged, so the next line moves it past the string bytes.
                strBytes.CopyTo(data, index);
                index += strBytes.Length;
            }
            else
                Write(0, ref index, data);
        }

        /// <summary>
        /// A zero length is written for both null and empty strings; reading one returns null
        /// without consuming more bytes, so an empty string comes back as null.
        /// </summary>
        public static string ReadString(ref int index, byte[] data)
        {
            string value = null;

            int len = ReadInt32(ref index, data);

            if (len > 0)
            {
                byte[] strBytes = new byte[len];
                Array.Copy(data, index, strBytes, 0, len);
                index += len;

                value = Encoding.Unicode.GetString(strBytes, 0, len);
            }

            return value;
        }

        /// <summary>
        /// Writes the name, GenerationCount, then every point in GenerationStarts. The reader takes
        /// exactly GenerationCount points, so that count must equal the list's length, or every
        /// later value is read from the wrong offset.
        /// </summary>
        public static void Write(MapHeader value, ref int index, byte[] data)
        {
            Write(value.MapName, ref index, data);
            Write(value.GenerationCount, ref index, data);
            for (int i = 0; i < value.GenerationStarts.Count; i++)
            {
                Write(value.GenerationStarts[i], ref index, data);
            }
        }

        /// <summary>
        /// Reads GenerationCount points into GenerationStarts; a count of zero reads none.
        /// </summary>
        public static MapHeader ReadMapHeader(ref int index, byte[] data)
        {
            MapHeader value = new MapHeader();
            value.MapName = ReadString(ref index, data);
            value.GenerationCount = ReadInt32(ref index, data);
            for (int i = 0; i < value.GenerationCount; i++)
            {
                value.GenerationStarts.Add(ReadPoint(ref index, data));
            }
            return value;
        }

        /// <summary>
        /// One byte holds every value of the flags enum, since All is 255.
        /// </summary>
        public static void Write(CharacterClass characterClass, ref int index, byte[] data)
        {
            Write((byte)characterClass, ref index, data);
        }

        public static CharacterClass ReadCharacterClass(ref int index, byte[] data)
        {
            return (CharacterClass)ReadByte(ref index, data);
        }

        /// <summary>
        /// Eight clothing layers in a fixed order, eight bytes each, 64 bytes in all.
        /// </summary>
        public static void Write(CharacterDefinition characterDef, ref int index, byte[] data)
        {
            Write(characterDef.baseLayer, ref index, data);
            Write(characterDef.feetLayer, ref index, data);
            Write(characterDef.hairLayer, ref index, data);
            Write(characterDef.hatLayer, ref index, data);
            Write(characterDef.pantsLayer, ref index, data);
            Write(characterDef.shieldLayer, ref index, data);
            Write(characterDef.topLayer, ref index, data);
            Write(characterDef.weaponLayer, ref index, data);
        }

        /// <summary>
        /// Object initializer members run in written order, which keeps these reads aligned with
        /// the layer order of the writer above.
        /// </summary>
        public static CharacterDefinition ReadCharacterDefinition(ref int index, byte[] data)
        {
            return new CharacterDefinition()
            {
                baseLayer = ReadClothingDef(ref index, data),
                feetLayer = ReadClothingDef(ref index, data),
                hairLayer = ReadClothingDef(ref index, data),
                hatLayer = ReadClothingDef(ref index, data),
                pantsLayer = ReadClothingDef(ref index, data),
                shieldLayer = ReadClothingDef(ref index, data),
                topLayer = ReadClothingDef(ref index, data),
                weaponLayer = ReadClothingDef(ref index, data)
            };
        }

        /// <summary>
        /// X then Y, as big-endian ints.
        /// </summary>
        public static void Write(ClothingDef clothing, ref int index, byte[] data)
        {
            Write(clothing.X, ref index, data);
            Write(clothing.Y, ref index, data);
        }

        public static ClothingDef ReadClothingDef(ref int index, byte[] data)
        {
            int X = ReadInt32(ref index, data);
            int Y = ReadInt32(ref index, data);

            return new ClothingDef(X, Y);
        }

        /// <summary>
        /// The enum is stored as its low byte, so only values from 0 to 255 round-trip; the same
        /// holds for the StoryState, EnemyType and DropType writers below.
        /// </summary>
        public static void Write(ItemType itemType, ref int index, byte[] data)
        {
            Write((byte)itemType, ref index, data);
        }

        public static ItemType ReadItemType(ref int index, byte[] data)
        {
            return (ItemType)ReadByte(ref index, data);
        }

        public static void Write(StoryState storyState, ref int index, byte[] data)
        {
            Write((byte)storyState, ref index, data);
        }

        public static StoryState ReadStoryState(ref int index, byte[] data)
        {
            return (StoryState)ReadByte(ref index, data);
        }

        /// <summary>
        /// Sixteen bytes: the four int views of the Guid taken from the GuidToInt converter, each
        /// written big-endian in the order 1 to 4.
        /// </summary>
        public static void Write(Guid guid, ref int index, byte[] data)
        {
            GuidToInt converter = new GuidToInt();
            converter.GuidValue = guid;

            Write(converter.IntValue1, ref index, data);
            Write(converter.IntValue2, ref index, data);
            Write(converter.IntValue3, ref index, data);
            Write(converter.IntValue4, ref index, data);
        }

        /// <summary>
        /// Fills the converter's four ints in the same order as the writer before reading the Guid
        /// back from it.
        /// </summary>
        public static Guid ReadGuid(ref int index, byte[] data)
        {
            GuidToInt converter = new GuidToInt();

            converter.IntValue1 = ReadInt32(ref index, data);
            converter.IntValue2 = ReadInt32(ref index, data);
            converter.IntValue3 = ReadInt32(ref index, data);
            converter.IntValue4 = ReadInt32(ref index, data);

            return converter.GuidValue;
        }

        public static void Write(EnemyType type, ref int index, byte[] data)
        {
            Write((byte)type, ref index, data);
        }

        public static EnemyType ReadEnemyType(ref int index, byte[] data)
        {
            return (EnemyType)ReadByte(ref index, data);
        }

        public static void Write(DropType type, ref int index, byte[] data)
        {
            Write((byte)type, ref index, data);
        }

        public static DropType ReadDropType(ref int index, byte[] data)
        {
            return (DropType)ReadByte(ref index, data);
        }

        /// <summary>
        /// The point, the spawn chance as a four-byte float, then the item string.
        /// </summary>
        internal static void Write(BreakableSpawnPoint breakableSpawnPoint, ref int index, byte[] data)
        {
            Write(breakableSpawnPoint.Location, ref index, data);
            Write(breakableSpawnPoint.SpawnChance, ref index, data);
            Write(breakableSpawnPoint.BreakbleItemString, ref index, data);
        }

        /// <summary>
        /// Initializer order matches the writer: point, float, then string.
        /// </summary>
        public static BreakableSpawnPoint ReadBreakableSpawnPoint(ref int index, byte[] data)
        {
            return new BreakableSpawnPoint()
            {
                Location = ReadPoint(ref index, data),
                SpawnChance = ReadFloat(ref index, data),
                BreakbleItemString = ReadString(ref index, data),
            };
        }

        #endregion
    }
}
