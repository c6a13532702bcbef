/*
 * Five quality tiers numbered 0 (Common) to 4 (Quest).
 */
namespace DungeonCrawlerLib
{
    public enum ItemQuality
    {
        Common,
        Uncommon,
        Rare,
        Legendary,
        Quest
    }
}
