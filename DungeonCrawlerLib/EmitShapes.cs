using System;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Picks where inside an emitter's shape a new particle starts, relative to the emitter.
    /// </summary>
    public static class EmitShapes
    {
        public static Vector2 GetParticlePosition(SimpleRNG random, EmitterDefinition emitterDefinition)
        {
            switch (emitterDefinition.Shape)
            {
                case EmitterShape.Rectangle:
                    // Uniform inside the RadiusOrWidth x Height rectangle centred on Position.
                    return emitterDefinition.Position + new Vector2(
                        RandomHelper.GetRandomFloatValue(random, -0.5f, 0.5f) * emitterDefinition.RadiusOrWidth,
                        RandomHelper.GetRandomFloatValue(random, -0.5f, 0.5f) * emitterDefinition.Height);
                case EmitterShape.Circle:
                    // The square root of the radius draw spreads the points evenly over the area.
                    float angle = RandomHelper.GetRandomFloatValue(random, 0, MathHelper.TwoPi);
                    float distance = (float)Math.Sqrt(random.GetUniform()) * emitterDefinition.RadiusOrWidth;
                    return emitterDefinition.Position + new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * distance;
                default:
                    return emitterDefinition.Position;
            }
        }
    }
}
