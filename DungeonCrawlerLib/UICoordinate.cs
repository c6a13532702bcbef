using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// A UI position or size kept in two forms: a Vector2 relative part and a Point absolute part,
    /// in pixels.
    /// </summary>
    public struct UICoordinate
    {
        internal Vector2 relativeCoord;
        internal Point absoluteCoord;

        public Vector2 RelativeCoord
        {
            get { return relativeCoord; }
            set { relativeCoord = value; }
        }

        public Point AbsoluteCoord
        {
            get { return absoluteCoord; }
            set { absoluteCoord = value; }
        }

        /// <summary>
        /// Sets both parts together. The default struct value has both parts at zero.
        /// </summary>
        public UICoordinate(Vector2 relative, Point absolute)
        {
            relativeCoord = relative;
            absoluteCoord = absolute;
        }

        /// <summary>
        /// The point inside bounds that this coordinate names: the top-left, plus the relative part
        /// times the size, plus the absolute part in pixels.
        /// </summary>
        public Point GetPosition(Rectangle bounds)
        {
            return new Point(bounds.X + (int)(relativeCoord.X * bounds.Width) + absoluteCoord.X,
                bounds.Y + (int)(relativeCoord.Y * bounds.Height) + absoluteCoord.Y);
        }
    }
}
