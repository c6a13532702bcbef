/*
 * Pairs a Point with a portal name for a graphic.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct TownPortalGraphic
    {
        public Point GraphicPoint;
        public string PortalName;
    }
}
