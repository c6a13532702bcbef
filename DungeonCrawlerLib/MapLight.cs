/*
 * Integer x, y position with a pixel throw and XNA Color.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct MapLight
    {
        public int x;
        public int y;

        public int throwInPixels;
        public Color color;
    }
}
