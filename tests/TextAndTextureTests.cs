/*
 * Checks text drawing and sprite-sheet maths: a one-glyph font is drawn through
 * DrawStringHelper.DrawText with each alignment, a block of lines, a border and a shadow, and the
 * lit bounds and single pixels are compared with expected values. TextureHelpers are checked for
 * cell rectangles and texel coordinates, and SpecificTextureHelper for how it splits a sheet into
 * cells.
 */
using System.Collections.Generic;
using DungeonCrawlerLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace DungeonCrawler.Tests
{
    public class TextAndTextureTests
    {
        /// <summary>
        /// A font whose one glyph, 'A', is a white 8 x 8 square.
        /// </summary>
        private static SpriteFont SquareFont(GraphicsDevice device)
        {
            var texture = new Texture2D(device, 8, 8);
            var white = new Color[64];
            for (int i = 0; i < white.Length; i++)
                white[i] = Color.White;
            texture.SetData(white);
            var square = new List<Rectangle> { new Rectangle(0, 0, 8, 8) };
            // The square serves as bounds and cropping, with zero bearings, width 8, line spacing
            // 8 and no extra spacing, so each 'A' advances exactly 8 pixels and each line is 8
            // tall.
            return new SpriteFont(texture, square, square, new List<char> { 'A' }, 8, 0, new List<Vector3> { new Vector3(0, 8, 0) }, 'A');
        }

        private static Rectangle DrawnArea(GpuTestGame game, System.Action<SpriteBatch, SpriteFont> draw)
        {
            // Clearing first makes the returned area cover only this draw; point sampling keeps
            // the glyph edges hard.
            game.GraphicsDevice.Clear(Color.Black);
            var spriteBatch = new SpriteBatch(game.GraphicsDevice);
            spriteBatch.Begin(samplerState: SamplerState.PointClamp);
            draw(spriteBatch, SquareFont(game.GraphicsDevice));
            spriteBatch.End();
            return GpuTestGame.LitArea(game.ReadBack());
        }

        [Fact]
        public void DrawText_AnchorsOneLineOrABlockOfLinesAtThePoint()
        {
            using (var game = new GpuTestGame())
            {
                var at = new Vector2(100, 100);
                Assert.Equal(new Rectangle(100, 100, 16, 8), DrawnArea(game, (batch, font) => DrawStringHelper.DrawText(batch, font, "AA", at, HorizontalAlignment.Left, VerticleAlignment.Top, Color.White)));
                // "AA" is 16 x 8: centring moves it left 8 and up 4; right and bottom alignment
                // move it the full 16 and 8.
                Assert.Equal(new Rectangle(92, 96, 16, 8), DrawnArea(game, (batch, font) => DrawStringHelper.DrawText(batch, font, "AA", at, HorizontalAlignment.Centered, VerticleAlignment.Center, Color.White)));
                Assert.Equal(new Rectangle(84, 92, 16, 8), DrawnArea(game, (batch, font) => DrawStringHelper.DrawText(batch, font, "AA", at, HorizontalAlignment.Right, VerticleAlignment.Bottom, Color.White)));

                // The block is centred as a whole; each line is centred on its own width.
                string[] lines = { "A", "AAA" };
                // The block is 24 wide, the width of "AAA", and 16 tall, so centring starts it at
                // 100 - 12 = 88 and 100 - 8 = 92.
                Assert.Equal(new Rectangle(88, 92, 24, 16), DrawnArea(game, (batch, font) => DrawStringHelper.DrawText(batch, font, lines, at, HorizontalAlignment.Centered, VerticleAlignment.Center, Color.White, Color.Black)));
                // The single "A" is centred on its own 8 pixels, at 96 to 103, so (90, 95) on its
                // line stays black.
                Assert.Equal(Color.Black, GpuTestGame.At(game.ReadBack(), 90, 95));
                Assert.Equal(new Rectangle(100, 84, 24, 16), DrawnArea(game, (batch, font) => DrawStringHelper.DrawText(batch, font, lines, at, HorizontalAlignment.Left, VerticleAlignment.Bottom, Color.White, Color.Black)));
            }
        }

        [Fact]
        public void DrawText_DrawsBordersAndShadowsInTheBackgroundColour()
        {
            using (var game = new GpuTestGame())
            {
                var at = new Vector2(100, 100);
                // A border of 3 around the 8-pixel square reaches from 97 to 110, 14 pixels, in
                // the background red under the white glyph.
                Assert.Equal(new Rectangle(97, 97, 14, 14), DrawnArea(game, (batch, font) => DrawStringHelper.DrawText(batch, font, "A", at, HorizontalAlignment.Left, VerticleAlignment.Top, Color.White, Color.Red, TextStyle.Bordered, 3)));
                Color[] pixels = game.ReadBack();
                Assert.Equal(Color.Red, GpuTestGame.At(pixels, 97, 97));
                Assert.Equal(Color.Red, GpuTestGame.At(pixels, 110, 97));
                Assert.Equal(Color.White, GpuTestGame.At(pixels, 100, 100));

                // The 8-pixel glyph now lights 10 x 10 from (100, 100), so the shadow falls 2
                // pixels right and down.
                Assert.Equal(new Rectangle(100, 100, 10, 10), DrawnArea(game, (batch, font) => DrawStringHelper.DrawText(batch, font, "A", at, HorizontalAlignment.Left, VerticleAlignment.Top, Color.White, Color.Blue, TextStyle.Shadow)));
                pixels = game.ReadBack();
                Assert.Equal(Color.Blue, GpuTestGame.At(pixels, 109, 109));
                // (109, 109) holds only shadow; (107, 107) is under the glyph drawn over it.
                Assert.Equal(Color.White, GpuTestGame.At(pixels, 107, 107));
            }
        }

        [Fact]
        public void TextureHelpers_FindSheetCellsAndTheirTextureCoordinates()
        {
            // Both fit a stride of cell size plus spacing: 2 x 17 = 34 and 3 x 17 = 51 with the
            // defaults, 3 x 10 = 30 with 8 and 2.
            Assert.Equal(new Rectangle(34, 51, 16, 16), TextureHelpers.GetSpriteSheetRect(2, 3));
            Assert.Equal(new Rectangle(30, 0, 8, 8), TextureHelpers.GetSpriteSheetRect(new Point(3, 0), 8, 2));

            // In texels: half a texel in from the cell's top-left, 16 texels on, no offset at the bottom.
            var size = new Vector2(100, 50);
            TextureHelpers.GetTextureCoords(size, 1, 1, 16, 1, out Vector2 topLeft, out Vector2 topRight, out Vector2 bottomRight, out Vector2 bottomLeft);
            Vector2[] texels = { topLeft * size, topRight * size, bottomRight * size, bottomLeft * size };
            float[] expected = { 17.5f, 17.5f, 33.5f, 17.5f, 33.5f, 33f, 17.5f, 33f };
            for (int i = 0; i < texels.Length; i++)
            {
                // The coordinates are fractions of the texture size, so they are compared to three
                // decimal places.
                Assert.Equal(expected[i * 2], texels[i].X, 3);
                Assert.Equal(expected[i * 2 + 1], texels[i].Y, 3);
            }

            // An 8-pixel cell ends 8 texels on.
            TextureHelpers.GetTextureCoords(size, 1, 1, 8, 1, out _, out topRight, out bottomRight, out _);
            // At a stride of 9, cell (1, 1) starts at 9: right edge 9.5 + 8 = 17.5, bottom 9 + 8 =
            // 17.
            Assert.Equal(new Vector2(17.5f, 17f), bottomRight * size);
        }

        [Fact]
        public void SpecificTextureHelper_CutsTheSheetIntoRowsOfCells()
        {
            using (var game = new GpuTestGame())
            {
                var helper = new SpecificTextureHelper(new Texture2D(game.GraphicsDevice, 100, 40), 16, 2);
                // Six columns by three rows at a stride of 16 + 2 = 18 give 18 cells; index 7 is
                // row 1, column 1 at (18, 18), and index 17 is row 2, column 5 at (90, 36).
                Assert.Equal(18, helper.cachedTileRects.Length);
                Assert.Equal(new Rectangle(18, 18, 16, 16), helper.GetTileRect(7));
                Assert.Equal(new Rectangle(90, 36, 16, 16), helper.GetTileRect(17));
            }
        }
    }
}
