using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
	public class TextureHelpers
	{
		/// <summary>
		/// The default 16-pixel cell with a 1-pixel gap.
		/// </summary>
		static int spriteSize = 16;
		static int spriteSpacing = 1;

		public static Rectangle GetSpriteSheetRect(int x, int y)
		{
			return GetSpriteSheetRect(x, y, spriteSize, spriteSpacing);
		}

		/// <summary>
		/// Gets the default sprite sheet rect
		/// </summary>
		/// <param name="point">X and Y coordinate</param>
		/// <returns></returns>
		public static Rectangle GetSpriteSheetRect(Point point)
		{
			return GetSpriteSheetRect(point.X, point.Y, spriteSize, spriteSpacing);
		}

		/// <summary>
		/// Gets the default sprite sheet rect with specified size and spacing
		/// </summary>
		/// <param name="point">X and Y coordinate</param>
		/// <param name="spriteSize">Sprite size</param>
		/// <param name="spriteSpacing">Sprite spacing</param>
		/// <returns></returns>
		public static Rectangle GetSpriteSheetRect(Point point, int spriteSize, int spriteSpacing)
		{
			return GetSpriteSheetRect(point.X, point.Y, spriteSize, spriteSpacing);
		}

		/// <summary>
		/// Gets a rectangle for a item on a spritesheet
		/// </summary>
		/// <param name="x">The x index of the item</param>
		/// <param name="y">The y index of the item</param>
		/// <param name="spriteSize">The size of an item</param>
		/// <param name="spriteSpacing">The amount of space between each item</param>
		/// <returns></returns>
		public static Rectangle GetSpriteSheetRect(int x, int y, int spriteSize, int spriteSpacing)
		{
			// Each cell takes size plus spacing pixels. Example: x=2, size 16, spacing 1 gives
			// valX=34.
			int valX = x * (spriteSize + spriteSpacing);
			int valY = y * (spriteSize + spriteSpacing);

			return new Rectangle(valX, valY, spriteSize, spriteSize);
		}

		public static void GetTextureCoords(Vector2 textureSize, int x, int y, int itemSize, int spacing, 
			out Vector2 topLeft, out Vector2 topRight, out Vector2 bottomRight, out Vector2 bottomLeft)
		{
			// Out parameters must be assigned on every path.
			topLeft = topRight = bottomLeft = bottomRight = Vector2.Zero;

			float widthScale = 1f / textureSize.X;
			// Half a texel, added so samples land on texel centres and do not bleed from
			// neighbours.
			float widthHalf = widthScale / 2f;

			float heightScale = 1f / textureSize.Y;
			float heightHalf = heightScale / 2f;

			int pixelX = x * (itemSize + spacing);
			int pixelY = y * (itemSize + spacing);

			int pixelEndX = pixelX + itemSize;
			int pixelEndY = pixelY + itemSize;

			topLeft = new Vector2(pixelX * widthScale + widthHalf, pixelY * heightScale + heightHalf);
			topRight = new Vector2(pixelEndX * widthScale + widthHalf, pixelY * heightScale + heightHalf);
			// The bottom edge has no half-texel offset, unlike the top.
			bottomRight = new Vector2(pixelEndX * widthScale + widthHalf, pixelEndY * heightScale);
			bottomLeft = new Vector2(pixelX * widthScale + widthHalf, pixelEndY * heightScale);
		}
	}
}
