namespace DungeonCrawlerLib
{
    /// <summary>
    /// Vertical justification of text
    /// </summary>
    public enum VerticalJustification
    {
        /// <summary>
        /// Top justification. Y is at the top of the text. 
        /// </summary>
        Top,

        /// <summary>
        /// Vertically centered. Y is at the center of the text.
        /// </summary>
        Centered,

        /// <summary>
        /// Bottom justification. Y is at the bottom of the text. 
        /// </summary>
        Bottom
    }
}
