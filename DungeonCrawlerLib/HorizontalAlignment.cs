namespace DungeonCrawlerLib
{
    /// <summary>
    /// Horizontal alignment within a container
    /// </summary>
    public enum HorizontalAlignment
    {
        /// <summary>
        /// Left alignment. X is the left of the object.
        /// </summary>
        Left,

        /// <summary>
        /// Horizontally centered. X is the center of the object.
        /// </summary>
        Centered,

        /// <summary>
        /// Right justification. X is the right justification of the object.
        /// </summary>
        Right
    }
}
