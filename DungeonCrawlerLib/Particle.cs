/*
 * A pooled particle that moves, changes color and scale over its lifetime, and releases itself
 * when that lifetime runs out. AllocateIfFree claims a free instance and Release frees it; both
 * run under a lock on that instance and both adjust the shared particlesInUse count. Update
 * applies acceleration to velocity and velocity to position, then blends color and scale by the
 * fraction of LifeTime already elapsed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    public class Particle : PooledObject
    {
        /// <summary>
        /// Shared by every particle and changed atomically, since each particle locks only itself.
        /// </summary>
        public static int particlesInUse = 0;
        public bool inUse;

        /// <summary>
        /// Relative to the position of
        /// the effect object that owns
        /// this particle
        /// </summary>
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;
        public Color Color;
        public Color StartColor;
        public Color EndColor;
        public float elapsedParticleTime;
        public float LifeTime;
        public float Rotation;
        public float RotationPerSecond;
        public float StartScale;
        public float EndScale;
        public float Scale;
        public byte Layer;

        public void Update(float gameTimeElapsed)
        {
            // The fraction is taken before this step's time is added, so the first update uses
            // StartColor and StartScale exactly; with LifeTime 2 and 0.5 elapsed, color and scale
            // are 25% of the way to their end values.
            float lerpAmount = this.elapsedParticleTime / this.LifeTime;

            this.elapsedParticleTime += gameTimeElapsed;

            // Velocity changes before position, so this step's movement already uses the new
            // velocity.
            this.Velocity.X += this.Acceleration.X * gameTimeElapsed;
            this.Velocity.Y += this.Acceleration.Y * gameTimeElapsed;

            this.Position.X += (this.Velocity.X * gameTimeElapsed);
            this.Position.Y += (this.Velocity.Y * gameTimeElapsed);

            this.Color = Color.Lerp(this.StartColor, this.EndColor, lerpAmount);

            this.Rotation += this.RotationPerSecond * gameTimeElapsed;

            this.Scale = MathHelper.Lerp(this.StartScale, this.EndScale, lerpAmount);

            // The test is strictly greater, so a particle lives through an update that lands
            // exactly on LifeTime.
            if (this.elapsedParticleTime > this.LifeTime)
            {
                this.Release();
            }
        }

        /// <summary>
        /// Resets only the flag and the clock; position, velocity, colors and the other fields keep
        /// their last values until the caller sets them.
        /// </summary>
        private void ResetAndSetInUse()
        {
            this.inUse = true;
            this.elapsedParticleTime = 0;
        }

        public void Release()
        {
            lock (this)
            {
                this.inUse = false;
                System.Threading.Interlocked.Decrement(ref particlesInUse);
            }
        }

        public bool AllocateIfFree()
        {
            bool retVal;

            // The lock makes the check and the claim one step, so two threads cannot both take the
            // same free particle.
            lock (this)
            {
                if (this.inUse == false)
                {
                    this.ResetAndSetInUse();
                    System.Threading.Interlocked.Increment(ref particlesInUse);
                    retVal = true;
                }
                else
                    retVal = false;
            }

            return retVal;
        }

        public bool InUse
        {
            get { return this.inUse; }
        }
    }
}
