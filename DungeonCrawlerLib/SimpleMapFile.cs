/*
 * Holds a map's size and three layers, each a flat array of width*height ints, which
 * CreateMapArrays sizes.
 */
using System.Xml.Serialization;

namespace DungeonCrawlerLib
{
    public class SimpleMapFile
    {
        public int width;
        public int height;
        public int[] floorTiles;
        public int[] wallTiles;
        public int[] pathingMap;

        /// <summary>
        /// Replaces all three arrays with zero-filled ones, so any earlier contents are discarded.
        /// </summary>
        public void CreateMapArrays(int width, int height)
        {
            this.width = width;
            this.height = height;
            floorTiles = new int[width * height];
            wallTiles = new int[width * height];
            pathingMap = new int[width * height];

        }
    }
}
