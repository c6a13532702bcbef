/*
 * Data-only quest item settings: three strings and a sprite coordinate point, all plain
 * auto-properties with no checks.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    public class QuestItemConfig
    {
        public string ItemString { get; set; }
        public string ItemName { get; set; }
        public string ItemDesc { get; set; }
        public Point SpriteCoords { get; set; }
    }
}
