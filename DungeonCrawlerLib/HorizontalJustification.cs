namespace DungeonCrawlerLib
{
    /// <summary>
    /// Horizontal justification of text
    /// </summary>
    public enum HorizontalJustification
    {
        /// <summary>
        /// X is the left of text.
        /// </summary>
        Left,

        /// <summary>
        /// Horizontally centered. X is the center of the text.
        /// </summary>
        Centered,

        /// <summary>
        /// Right justification. X is the right justification of the text.
        /// </summary>
        Right
    }
}
