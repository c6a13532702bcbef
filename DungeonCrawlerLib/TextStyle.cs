/*
 * Normal, Bordered or Shadow; Normal is 0 and the default.
 */
namespace DungeonCrawlerLib
{
    public enum TextStyle
    {
        Normal,
        Bordered,
        Shadow
    }
}
