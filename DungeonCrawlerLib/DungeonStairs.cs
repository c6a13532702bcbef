/*
 * Holds one stair's content data: its bounding rectangle, dungeon name, level and spawn type, with
 * a position taken from the rectangle's center.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct DungeonStairs
    {
        public Rectangle boundingRect;

        public Vector2 Position
        {
            get { return new Vector2(boundingRect.Center.X,boundingRect.Center.Y); }
        }
        
        public string dungeonName;

        public int level;

        public DungeonSpawnPointType spawnTypeForStair;

        /// <summary>
        /// Optional lets content files omit this field, which then stays false.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public bool isBossStair;
    }
}
