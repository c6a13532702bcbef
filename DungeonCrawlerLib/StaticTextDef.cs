/*
 * Describes a piece of static text by its content, font index, style, style width, colours and
 * source rectangle, and provides value equality operators.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
	public struct StaticTextDef
	{
		public string text;
		public int font;
		public TextStyle style;
		public int styleWidth;
		public Color textColor;
		public Color styleColor;
		public Rectangle sourceRect;

		/// <summary>
		/// Equality compares every field except sourceRect, so two definitions that differ only in
		/// their rectangle count as equal. != is the exact negation of ==.
		/// </summary>
		public static bool operator ==(StaticTextDef textDef1, StaticTextDef textDef2)
		{
			return textDef1.text == textDef2.text &&
				textDef1.font == textDef2.font &&
				textDef1.style == textDef2.style &&
				textDef1.styleWidth == textDef2.styleWidth &&
				textDef1.textColor == textDef2.textColor &&
				textDef1.styleColor == textDef2.styleColor;
		}

		public static bool operator !=(StaticTextDef textDef1, StaticTextDef textDef2)
		{
			return textDef1.text != textDef2.text ||
				textDef1.font != textDef2.font ||
				textDef1.style != textDef2.style ||
				textDef1.styleWidth != textDef2.styleWidth ||
				textDef1.textColor != textDef2.textColor ||
				textDef1.styleColor != textDef2.styleColor;
		}
	}
}
