/*
 * Three effect modes; Static is 0 and the default value.
 */
namespace DungeonCrawlerLib
{
    public enum EffectType
    {
        Static,
        StaticNoRotation,
        Following
    }
}
