/*
 * Extends UIElementConfig with status bar settings: text visibility, bar, shade, background and
 * shadow colors, and the font as a raw int.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
	public class UIStatusBarConfig : UIElementConfig
	{
		// The enum is not serialized. This is a stopgap
		int fontEnumVal;
		/// <summary>
		/// Callers convert this int to and from the font enum themselves.
		/// </summary>
		public int FontEnumVal { get { return fontEnumVal; } set { fontEnumVal = value; } }

		public bool IsTextVisible { get; set; }

		public Color BarColor { get; set; }
		public Color DarkBarColor { get; set; }
		public Color LightBarColor { get; set; }
		public Color BackgroundColor { get; set; }
		public Color ShadowColor { get; set; }
	}
}
