/*
 * Scroll bar settings added to UIElementConfig: background and bar colours, visible and total item
 * counts, and a BarBorder value.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public class UIScrollBarConfig : UIElementConfig
    {
        public Color BackgroundColor { get; set; }
        public Color BarColor { get; set; }
        public int VisibleCount { get; set; }
        public int ItemCount { get; set; }
        public int BarBorder { get; set; }
    }
}
