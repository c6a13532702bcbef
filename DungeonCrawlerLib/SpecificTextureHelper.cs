/*
 * Precomputes the source rectangles of a grid of square tiles separated by a fixed gap, so
 * GetTileRect returns a tile's rectangle by index, counting left to right then top to bottom.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    public class SpecificTextureHelper
    {
        public Rectangle[] cachedTileRects;

        public SpecificTextureHelper(Texture2D specificTexture, int size, int spacing)
        {
            // Rounds up a partial cell: width 100, size 16, spacing 2 gives 100/18 = 5 remainder
            // 10, so 6 columns, the last at x = 90.
            int numColumns = specificTexture.Width / (size + spacing) + (specificTexture.Width % (size + spacing) == 0 ? 0 : 1);
            int numRows = specificTexture.Height / (size + spacing) + (specificTexture.Height % (size + spacing) == 0 ? 0 : 1);

            cachedTileRects = new Rectangle[numRows * numColumns];

            for (int rowNum = 0; rowNum < numRows; rowNum++)
            {
                for (int colNum = 0; colNum < numColumns; colNum++)
                {
                    int x = colNum * (size + spacing);
                    int y = rowNum * (size + spacing);

                    cachedTileRects[colNum + rowNum * numColumns] = new Rectangle(x, y, size, size);
                }
            }
        }

        /// <summary>
        /// An index outside the cached array throws IndexOutOfRangeException.
        /// </summary>
        public Rectangle GetTileRect(int index)
        {
            return cachedTileRects[index];
        }
    }
}
