/*
 * Three potion kinds; None is 0 and the default value.
 */
namespace DungeonCrawlerLib
{
    public enum PotionType
    {
        None,
        Health,
        Conjuring
    }
}
