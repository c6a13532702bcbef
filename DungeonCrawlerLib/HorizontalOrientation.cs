using System.Linq;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Text flow as it continues on new lines. 
    /// </summary>
    public enum HorizontalOrientation
    {
        /// <summary>
        /// Continue flow to the right and then new lines are added below. 
        /// </summary>
        Left,

        /// <summary>
        /// Continue flow to the left and then new lines are added below. 
        /// </summary>
        Right,

        /// <summary>
        /// Split text flow from inside out to the left and right each line centered at center.X and then new lines are added below. 
        /// </summary>
        Center
    }
}
