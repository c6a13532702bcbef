/*
 * Pairs a particle effect file name with its emitter configurations.
 */
namespace DungeonCrawlerLib
{
    public class ParticleEffectDefinition
    {
        public string fileName;
        public EmitterConfiguration[] emitterConfigurations;
    }
}
