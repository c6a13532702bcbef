/*
 * Window settings built on UIElementConfig: tile width and height, a tile size and a source tile
 * coordinate, all plain properties.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public class UIWindowConfig : UIElementConfig
    {
        private int tileWidth;
        public int TileWidth
        {
            get { return tileWidth; }
            set { tileWidth = value; }
        }
        private int tileHeight;
        public int TileHeight
        {
            get { return tileHeight; }
            set { tileHeight = value; }
        }
        /// <summary>
        /// Optional in content, so a config without it loads with a TileSize of 0.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public int TileSize
        {
            get;
            set;
        }

        private Point sourceTileCoord;
        public Point SourceTileCoord
        {
            get { return sourceTileCoord; }
            set { sourceTileCoord = value; }
        }
    }
}
