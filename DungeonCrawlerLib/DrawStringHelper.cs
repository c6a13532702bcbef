/*
 * Draws single strings or stacks of lines with a SpriteBatch, anchored at a point by horizontal
 * and vertical alignment, and drawn plain, with a drop shadow or with a diagonal border. The short
 * overloads fill in defaults and lead to one of the two full DrawText methods. Those measure the
 * text, move the top edge for vertical alignment, and hand each line to a justification helper
 * that shifts X and calls DrawStyledText. The line helpers take the position by ref and step Y
 * down by each line's measured height, so a stack of lines ends up one below another.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
	public static class DrawStringHelper
	{
		/// <summary>
		/// Each of these overloads forwards to the full single-string DrawText, using Color.Black
		/// for an omitted background colour, Normal for an omitted style and 2 for an omitted style
		/// width.
		/// </summary>
		public static void DrawText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, HorizontalAlignment horizontalAlignment, VerticleAlignment verticalAlignment, Color textColor) { DrawText(spriteBatch, font, text, position, horizontalAlignment, verticalAlignment, textColor, Color.Black, TextStyle.Normal, 2); }
		public static void DrawText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, HorizontalAlignment horizontalAlignment, VerticleAlignment verticalAlignment, Color textColor, TextStyle style) { DrawText(spriteBatch, font, text, position, horizontalAlignment, verticalAlignment, textColor, Color.Black, style, 2); }
		public static void DrawText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, HorizontalAlignment horizontalAlignment, VerticleAlignment verticalAlignment, Color textColor, TextStyle style, int styleWidth) { DrawText(spriteBatch, font, text, position, horizontalAlignment, verticalAlignment, textColor, Color.Black, style , styleWidth); }
		public static void DrawText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, HorizontalAlignment horizontalAlignment, VerticleAlignment verticalAlignment, Color textColor, Color backgroundColor) { DrawText(spriteBatch, font, text, position, horizontalAlignment, verticalAlignment, textColor, backgroundColor, TextStyle.Normal, 2); }
		public static void DrawText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, HorizontalAlignment horizontalAlignment, VerticleAlignment verticalAlignment, Color textColor, Color backgroundColor, TextStyle style) { DrawText(spriteBatch, font, text, position, horizontalAlignment, verticalAlignment, textColor, backgroundColor, style, 2); }
		public static void DrawText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, HorizontalAlignment horizontalAlignment, VerticleAlignment verticalAlignment, Color textColor, Color backgroundColor, TextStyle style, int styleWidth)
		{
			Vector2 size = font.MeasureString(text);
			// The cast to int drops any fraction of Y, so the text's top edge falls on a whole
			// pixel row.
			int yValue = (int)position.Y;

			// Bottom moves the top edge up by the full measured height and Center by half of it,
			// truncated to int. Top, or any other value, leaves it unchanged. For example, Y 100
			// with a height of 25 gives 75 for Bottom and 100 - 12 = 88 for Center.
			if (verticalAlignment == VerticleAlignment.Bottom)
				yValue = yValue - (int)size.Y;
			else if (verticalAlignment == VerticleAlignment.Center)
				yValue = yValue - (int)(size.Y / 2);
			// position is this method's own copy, so when the line helper advances Y through ref,
			// the caller does not see the change.
			position.Y = yValue;

			// Any value other than Left or Centered falls through to right-justified.
			if (horizontalAlignment == HorizontalAlignment.Left)
				DrawTextLeftJustified(spriteBatch, font, text, ref position, textColor, backgroundColor, style, styleWidth);
			else if (horizontalAlignment == HorizontalAlignment.Centered)
				DrawTextCentered(spriteBatch, font, text, ref position, textColor, backgroundColor, style, styleWidth);
			else
				DrawTextRightJustified(spriteBatch, font, text, ref position, textColor, backgroundColor, style, styleWidth);
		}

		/// <summary>
		/// These overloads forward to the full multi-line DrawText, with Normal as the default
		/// style and 2 as the default width.
		/// </summary>
		public static void DrawText(SpriteBatch spriteBatch, SpriteFont font, string[] texts, Vector2 position, HorizontalAlignment horizontalAlignment, VerticleAlignment verticalAlignment, Color textColor, Color backgroundColor) { DrawText(spriteBatch, font, texts, position, horizontalAlignment, verticalAlignment, textColor, backgroundColor, TextStyle.Normal, 2); }
		public static void DrawText(SpriteBatch spriteBatch, SpriteFont font, string[] texts, Vector2 position, HorizontalAlignment horizontalAlignment, VerticleAlignment verticalAlignment, Color textColor, Color backgroundColor, TextStyle style) { DrawText(spriteBatch, font, texts, position, horizontalAlignment, verticalAlignment, textColor, backgroundColor, style, 2); }
		public static void DrawText(SpriteBatch spriteBatch, SpriteFont font, string[] texts, Vector2 position, HorizontalAlignment horizontalAlignment, VerticleAlignment verticalAlignment, Color textColor, Color backgroundColor, TextStyle style, int styleWidth)
		{
			Vector2 size = new Vector2();

			for (int i = 0; i < texts.Length; i++)
			{
				Vector2 textSize = font.MeasureString(texts[i]);
				size.X = size.X < textSize.X ? textSize.X : size.X;
				size.Y = size.Y + textSize.Y;
			}

			int yValue = (int)position.Y;

			if (verticalAlignment == VerticleAlignment.Bottom)
				yValue = yValue - (int)size.Y;
			else if (verticalAlignment == VerticleAlignment.Center)
				yValue = yValue - (int)(size.Y / 2);
			position.Y = yValue;

			// Horizontal alignment is applied to each line against the same X, so lines of
			// different widths are each centred or right-aligned on their own.
			if (horizontalAlignment == HorizontalAlignment.Left)
				DrawTextLeftJustified(spriteBatch, font, texts, position, textColor, backgroundColor, style, styleWidth);
			else if (horizontalAlignment == HorizontalAlignment.Centered)
				DrawTextCentered(spriteBatch, font, texts, position, textColor, backgroundColor, style, styleWidth);
			else
				DrawTextRightJustified(spriteBatch, font, texts, position, textColor, backgroundColor, style, styleWidth);
		}

		/// <summary>
		/// Each array helper passes its local position to the line helper by ref, so every drawn
		/// line advances Y and the next line starts directly below it.
		/// </summary>
		private static void DrawTextLeftJustified(SpriteBatch spriteBatch, SpriteFont font, string[] texts, Vector2 position, Color textColor, Color backgroundColor, TextStyle style, int styleWidth)
		{
			for (int i = 0; i < texts.Length; i++)
			{
				string text = texts[i];
				DrawTextLeftJustified(spriteBatch, font, text, ref position, textColor, backgroundColor, style, styleWidth);
			}
		}

		/// <summary>
		/// Left-justified text starts at position.X as given.
		/// </summary>
		private static void DrawTextLeftJustified(SpriteBatch spriteBatch, SpriteFont font, string specificString, ref Vector2 position, Color textColor, Color backgroundColor, TextStyle style, int styleWidth)
		{
			DrawStyledText(spriteBatch, font, specificString, textColor, backgroundColor, style, styleWidth, position);
			position.Y = position.Y + font.MeasureString(specificString).Y;
		}

		private static void DrawTextCentered(SpriteBatch spriteBatch, SpriteFont font, string[] texts, Vector2 position, Color textColor, Color backgroundColor, TextStyle style, int styleWidth)
		{
			for (int i = 0; i < texts.Length; i++)
			{
				string text = texts[i];
				DrawTextCentered(spriteBatch, font, text, ref position, textColor, backgroundColor, style, styleWidth);
			}
		}

		private static void DrawTextCentered(SpriteBatch spriteBatch, SpriteFont font, string specificString, ref Vector2 position, Color textColor, Color backgroundColor, TextStyle style, int styleWidth)
		{
			Vector2 pos = position;
			pos.X = pos.X - font.MeasureString(specificString).X / 2;

			DrawStyledText(spriteBatch, font, specificString, textColor, backgroundColor, style, styleWidth, pos);
			position.Y = position.Y + font.MeasureString(specificString).Y;
		}

		private static void DrawTextRightJustified(SpriteBatch spriteBatch, SpriteFont font, string[] texts, Vector2 position, Color textColor, Color backgroundColor, TextStyle style, int styleWidth)
		{
			for (int i = 0; i < texts.Length; i++)
			{
				string text = texts[i];
				DrawTextRightJustified(spriteBatch, font, text, ref position, textColor, backgroundColor, style, styleWidth);
			}
		}

		private static void DrawTextRightJustified(SpriteBatch spriteBatch, SpriteFont font, string specificString, ref Vector2 position, Color textColor, Color backgroundColor, TextStyle style, int styleWidth)
		{
			Vector2 pos = position;
			pos.X = pos.X - font.MeasureString(specificString).X;

			DrawStyledText(spriteBatch, font, specificString, textColor, backgroundColor, style, styleWidth, pos);
			position.Y = position.Y + font.MeasureString(specificString).Y;
		}

		/// <summary>
		/// Normal draws the text once. Bordered and Shadow use styleWidth as their pixel offset and
		/// an alpha of 1, which leaves both colours as given. Any other style value draws nothing.
		/// </summary>
		private static void DrawStyledText(SpriteBatch spriteBatch, SpriteFont font, string specificString, Color textColor, Color backgroundColor, TextStyle style, int styleWidth, Vector2 specificTextPos)
		{
			if (style == TextStyle.Normal)
			{
				spriteBatch.DrawString(font, specificString, specificTextPos, textColor);
			}
			else if (style == TextStyle.Bordered)
			{
				DrawBorderedText(font, specificString, specificTextPos, textColor, backgroundColor, spriteBatch, 1f, styleWidth);
			}
			else if (style == TextStyle.Shadow)
			{
				DrawShadowedText(font, specificString, specificTextPos, textColor, backgroundColor, spriteBatch, 1f, styleWidth);
			}
		}

		/// <summary>
		/// Multiplying a Color by a float scales all four channels, alpha included, so
		/// transitionAlpha fades the text and its shadow together. The shadow copy is queued first,
		/// offset right and down by the same amount on both axes.
		/// </summary>
		private static void DrawShadowedText(SpriteFont font, string text, Vector2 position, Color color, Color backgroundColor, SpriteBatch spriteBatch, float transitionAlpha, int shadowOffsetPixels)
		{
			Color textColor = color * transitionAlpha;
			Color shadowColor = backgroundColor * transitionAlpha;

			// Draw the background shadow text
			spriteBatch.DrawString(font, text, position + new Vector2(shadowOffsetPixels, shadowOffsetPixels), shadowColor);

			// Draw the foreground text
			spriteBatch.DrawString(font, text, position, textColor);
		}

		/// <summary>
		/// The border is made of four copies in the background colour, each shifted diagonally, and
		/// the text is queued last at the unshifted position.
		/// </summary>
		private static void DrawBorderedText(SpriteFont font, string text, Vector2 position, Color color, Color backgroundColor, SpriteBatch spriteBatch, float transitionAlpha, int shadowOffsetPixels)
		{
			Color textColor = color * transitionAlpha;
			Color shadowColor = backgroundColor * transitionAlpha;

			// Draw the four shadow pieces
			spriteBatch.DrawString(font, text, position - new Vector2(shadowOffsetPixels, shadowOffsetPixels), shadowColor);
			// Subtracting a vector with one negated component flips that axis. With an offset of
			// 2, this copy lands at (-2,+2) from position, and the next two land at (+2,-2) and
			// (+2,+2).
			spriteBatch.DrawString(font, text, position - new Vector2(shadowOffsetPixels, -shadowOffsetPixels), shadowColor);
			spriteBatch.DrawString(font, text, position - new Vector2(-shadowOffsetPixels, shadowOffsetPixels), shadowColor);
			spriteBatch.DrawString(font, text, position - new Vector2(-shadowOffsetPixels, -shadowOffsetPixels), shadowColor);

			// Draw the foreground text
			spriteBatch.DrawString(font, text, position, textColor);
		}

		/// <summary>
		/// Uses a border offset of 2 when none is given.
		/// </summary>
		private static void DrawBorderedText(SpriteFont font, string text, Vector2 position, Color color, Color backgroundColor, SpriteBatch spriteBatch, float transitionAlpha) { DrawBorderedText(font, text, position, color, backgroundColor, spriteBatch, transitionAlpha, 2); }
	}
}
