using System.Linq;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Text flow as it continues on new lines. 
    /// </summary>
    public enum VerticalOrientation
    {
        /// <summary>
        /// Split text flow from inside out. Bigger stuff goes at the top and smaller stuff is below it.
        /// </summary>
        Top,

        /// <summary>
        /// Split text flow from bottom to top. Bigger stuff goes at the bottom and smaller stuff is above it. 
        /// </summary>
        Bottom,

        /// <summary>
        /// Split text flow from inside out vertically centered. 
        /// </summary>
        Center
    }
}
