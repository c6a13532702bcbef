/*
 * Two states; Stopped is 0, so a default-initialized status reads Stopped.
 */
namespace DungeonCrawlerLib
{
    public enum EffectStatus
    {
        Stopped,
        Playing
    }
}
