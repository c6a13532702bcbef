namespace DungeonCrawlerLib
{
    /// <summary>
    /// Vertical alignment within a container
    /// </summary>
    public enum VerticleAlignment
    {
        /// <summary>
        /// Vertical alignment is at the top of the container
        /// </summary>
        Top,

        /// <summary>
        /// Vertical alignment is in the center of the container
        /// </summary>
        Center,

        /// <summary>
        /// Vertical alignment is at the bottom of the container
        /// </summary>
        Bottom
    }
}
