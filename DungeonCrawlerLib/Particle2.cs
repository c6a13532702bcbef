/*
 * Pooled particle whose in-use flag is guarded by a lock on the instance, with a static count of
 * allocated particles shared by all instances. AllocateIfFree claims a free particle and raises
 * the count; Release clears the flag and lowers the count; Update calls Release once the
 * particle's age passes LifeTime. SetParticleValues copies the current motion, scale, colour and
 * timing fields into four corner vertices, so it must run after those fields are set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    public class Particle2 : PooledObject
    {
        /// <summary>
        /// Changed only through Interlocked, so increments and decrements from different threads
        /// are not lost.
        /// </summary>
        public static int particlesInUse;
        public bool inUse;
        public Vector2 Position;
        public Vector2 Velocity, Acceleration;
        public Color Color,StartColor,EndColor;
        public float createTime, LifeTime,Rotation,RotationPerSecond, StartScale,EndScale,Scale;
        public byte Layer;

        public ParticleVertexDefinition2 vertex0;
        public ParticleVertexDefinition2 vertex1;
        public ParticleVertexDefinition2 vertex2;
        public ParticleVertexDefinition2 vertex3;

        /// <summary>
        /// All four vertices carry the same particle data and differ only in the corner taken from
        /// the X and Z of the quad vectors: vertex0 (0.5, 0.5), vertex1 (-0.5, 0.5), vertex2 (-0.5,
        /// -0.5), vertex3 (0.5, -0.5).
        /// </summary>
        public void SetParticleValues()
        {
            Vector3 nn = new Vector3(-0.5f, 0, -0.5f), np = new Vector3(-0.5f, 0, 0.5f), pn = new Vector3(0.5f, 0, -0.5f), pp = new Vector3(0.5f, 0, 0.5f);
            Vector2 rightTop = new Vector2(pp.X, pp.Z), leftTop = new Vector2(np.X, np.Z), leftBottom = new Vector2(nn.X, nn.Z), rightBottom = new Vector2(pn.X, pn.Z); 
            vertex0 = new ParticleVertexDefinition2(Acceleration, Velocity, createTime, LifeTime, RotationPerSecond, StartScale, EndScale, StartColor, EndColor, rightTop, Rotation, Position);
            vertex1 = new ParticleVertexDefinition2(Acceleration, Velocity, createTime, LifeTime, RotationPerSecond, StartScale, EndScale, StartColor, EndColor, leftTop, Rotation, Position);
            vertex2 = new ParticleVertexDefinition2(Acceleration, Velocity, createTime, LifeTime, RotationPerSecond, StartScale, EndScale, StartColor, EndColor, leftBottom, Rotation, Position);
            vertex3 = new ParticleVertexDefinition2(Acceleration, Velocity, createTime, LifeTime, RotationPerSecond, StartScale, EndScale, StartColor, EndColor, rightBottom, Rotation, Position);

        }
        /// <summary>
        /// Expects a time on the same clock as createTime; with createTime 10 and LifeTime 2 the
        /// particle is released at any time above 12, and an age of exactly 2 keeps it alive. It
        /// does not check inUse first, so updating an already released particle calls Release
        /// again.
        /// </summary>
        public void Update(float totalGameTime)
        {
            float age = totalGameTime - createTime;
            if (age > LifeTime)
            {
                Release();
            }
        }

        private void ResetAndSetInUse()
        {
            inUse = true;
        }

        /// <summary>
        /// Decrements the shared count whether or not inUse was set, so each call should pair with
        /// one successful AllocateIfFree.
        /// </summary>
        public void Release()
        {
            lock (this)
            {
                inUse = false;
                System.Threading.Interlocked.Decrement(ref particlesInUse);
            }
        }

        /// <summary>
        /// The check and the claim happen under one lock, so two callers cannot both take the same
        /// free particle; if it is already in use, it returns false and changes nothing.
        /// </summary>
        public bool AllocateIfFree()
        {
            lock (this)
            {
                if (!InUse)
                {
                    ResetAndSetInUse();
                    System.Threading.Interlocked.Increment(ref particlesInUse);
                    return true;
                }
                else
                    return false;
            }
        }

        public bool InUse
        {
            get { return inUse; }
        }
    }
}
