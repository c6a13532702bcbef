/*
 * Particle whose data lives only in four prebuilt vertices plus DeadTime and Layer.
 * SetParticleValues takes every motion, scale, colour, timing, rotation and position value as an
 * argument instead of reading fields. Unlike Particle2, it keeps no in-use flag, and nothing here
 * changes its static particlesInUse count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    public class Particle3
    {
        public static int particlesInUse;

        public float DeadTime;
        public byte Layer;
        public ParticleVertexDefinition2 vertex0;
        public ParticleVertexDefinition2 vertex1;
        public ParticleVertexDefinition2 vertex2;
        public ParticleVertexDefinition2 vertex3;

        /// <summary>
        /// Each vertex gets the same arguments and differs only in its corner offset: vertex0 (0.5,
        /// 0.5), vertex1 (-0.5, 0.5), vertex2 (-0.5, -0.5), vertex3 (0.5, -0.5), the same order
        /// Particle2 uses.
        /// </summary>
        public void SetParticleValues(Vector2 acceleration, Vector2 velocity, float createTime, float lifeTime, float rotationPerSecond, float startScale, float endScale, Color startColor, Color endColor, float rotation, Vector2 position)
        {
            Vector2 rightTopVertex = new Vector2(0.5f, 0.5f);
            Vector2 leftTopVertex = new Vector2(-0.5f, 0.5f);
            Vector2 leftBottomVertex = new Vector2(-0.5f, -0.5f);
            Vector2 rightBottomVertex = new Vector2(0.5f, -0.5f);
            vertex0 = new ParticleVertexDefinition2(acceleration, velocity, createTime, lifeTime, rotationPerSecond, startScale, endScale, startColor, endColor, rightTopVertex, rotation, position);
            vertex1 = new ParticleVertexDefinition2(acceleration, velocity, createTime, lifeTime, rotationPerSecond, startScale, endScale, startColor, endColor, leftTopVertex, rotation, position);
            vertex2 = new ParticleVertexDefinition2(acceleration, velocity, createTime, lifeTime, rotationPerSecond, startScale, endScale,startColor,endColor, leftBottomVertex, rotation, position);
            vertex3 = new ParticleVertexDefinition2(acceleration, velocity, createTime, lifeTime, rotationPerSecond, startScale, endScale, startColor, endColor, rightBottomVertex, rotation, position);
        }
    }
}
