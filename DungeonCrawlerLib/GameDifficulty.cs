/*
 * Five difficulty levels numbered 0 (Casual) to 4 (Impossible) in order.
 */
namespace DungeonCrawlerLib
{
    public enum GameDifficulty
    {
        Casual,
        Easy,
        Normal,
        Hard,
        Impossible
    }
}
