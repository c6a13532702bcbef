/*
 * Three exit kinds; Story is 0 and the default value.
 */
namespace DungeonCrawlerLib
{
    public enum GameExitType
    {
        Story,
        Crawl,
        Multiplayer
    }
}
