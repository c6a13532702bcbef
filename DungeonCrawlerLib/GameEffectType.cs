/*
 * Only member is Particle, value 0, so every default value is Particle.
 */
namespace DungeonCrawlerLib
{
    public enum GameEffectType
    {
        Particle
    }
}
