/*
 * Spawns particles from a shared TwoDPixelParticleSystem3 at a steady rate inside a time window
 * and in one-shot bursts at scheduled times. Each particle is placed at a shape offset that is
 * rotated and moved by the followed transform. UpdateConfiguration copies settings from an
 * EmitterConfiguration. Each Update then advances the emitter's clock, refreshes the global
 * position, rotation and rotation matrix, and calls EmitParticle for the steady rate and for any
 * bursts that are due. EmitParticle relies on the matrix built by the latest Update. Emitters are
 * pooled: AllocateIfFree claims and resets a free one under a lock on the instance, and Release
 * frees it.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Base particle emitter
    /// </summary>
    public class BaseParticleEmitter3 : PooledObject
    {
        /// <summary>
        /// Pool flag, changed only under lock(this) by AllocateIfFree and Release.
        /// </summary>
        protected bool inUse;

        /// <summary>
        /// Seeded once in the constructor, and every random draw in EmitParticle and its helpers
        /// comes from it. The same seed and the same sequence of calls therefore give the same
        /// particles.
        /// </summary>
        protected SimpleRNG simpleRandomGen;

        /// <summary>
        /// Source of particle instances. When GetParticle gives null, that particle is skipped.
        /// </summary>
        protected TwoDPixelParticleSystem3 particleSystem;

        /// <summary>
        /// Interval between steady emissions, kept in step with emitPerSecond by the EmitPerSecond
        /// setter. It is TimeSpan.MaxValue when the rate is zero.
        /// </summary>
        protected TimeSpan timePerEmit;

        /// <summary>
        /// Time inside the emit window not yet spent on particles. Update subtracts one interval
        /// per emitted particle and carries the rest into the next frame.
        /// </summary>
        public TimeSpan timeSinceLastEmit;

        #region Emit Config Data

        /// <summary>
        /// Writing through the EmitPerSecond property instead of this field also recomputes
        /// timePerEmit.
        /// </summary>
        private int emitPerSecond;

        /// <summary>
        /// Each particle's lifetime is drawn between these two values, in seconds.
        /// </summary>
        private TimeSpan particleLifeTimeMin;
        private TimeSpan particleLifeTimeMax;

        /// <summary>
        /// Corners of a box from which a direction is drawn per component and then normalized. If
        /// both are zero, particles get no velocity.
        /// </summary>
        private Vector2 minDirection;
        private Vector2 maxDirection;

        private float minSpeed;
        private float maxSpeed;
        /// <summary>
        /// Acceleration range, drawn per component. Unlike direction, it is not normalized.
        /// </summary>
        private Vector2 particleAccelerationMin;
        private Vector2 particleAccelerationMax;

        /// <summary>
        /// When min and max are equal, that color is used directly and no random draw is made.
        /// </summary>
        private Color startColorMin;
        private Color startColorMax;

        private Color endColorMin;
        private Color endColorMax;

        private float startScale;
        private float endScale;

        private float spin;

        private float maxRotation;
        private float minRotation;

        /// <summary>
        /// Draw layer handed to each particle, where it is stored as a byte.
        /// </summary>
        private int layer;

        /// <summary>
        /// Steady emission only runs while emitTimeElapsed lies between startEmitTime and
        /// endEmitTime, both ends included. Bursts ignore this window.
        /// </summary>
        private TimeSpan startEmitTime;

        private TimeSpan endEmitTime;

        /// <summary>
        /// Holds the shape, local position and size that EmitShapes uses to pick each particle's
        /// local spawn offset.
        /// </summary>
        private EmitterDefinition emitterDefinition;

        /// <summary>
        /// Each burst carries an emitted flag, so it fires once per Reset.
        /// </summary>
        private List<EmitBurst> burstEmitList;

        /// <summary>
        /// Transform of the followed object. Every emitted particle is rotated by it and offset by
        /// its position.
        /// </summary>
        private Vector2 globalPosition;
        private float globalRotation;
        /// <summary>
        /// Rotation by the negated globalRotation, rebuilt in each Update and used by EmitParticle.
        /// </summary>
        private Matrix rotationMatrix;

        #endregion

        /// <summary>
        /// Read by the parameterless UpdateConfiguration and by PeekBurstListForChange, so it must
        /// be set before either is called.
        /// </summary>
        public EmitterConfiguration emitterConfiguration;

        public bool isEnabled;

        public int EmitPerSecond
        {
            get
            { return emitPerSecond; }

            set
            {
                emitPerSecond = value;
                if (emitPerSecond == 0)
                {
                    // With MaxValue the loop in Update never finds timeSinceLastEmit greater, so
                    // no steady particles appear.
                    timePerEmit = TimeSpan.MaxValue;
                }
                else
                {
                    // TimeSpan ticks are 100 ns, so 10,000,000 ticks make one second. For example,
                    // 20 per second gives 500,000 ticks (50 ms), and integer division rounds 3 per
                    // second down to 3,333,333 ticks.
                    timePerEmit = new TimeSpan(10000000 / emitPerSecond);
                }
            }
        }

        public EmitterShape Shape
        {
            // The shape properties read and write emitterDefinition, so a change reaches
            // EmitShapes on the next emission.
            get { return emitterDefinition.Shape; }
            set { emitterDefinition.Shape = value; }
        }

        public Vector2 Position
        {
            get { return emitterDefinition.Position; }
            set { emitterDefinition.Position = value; }
        }

        public float RadiusOrWidth
        {
            get { return emitterDefinition.RadiusOrWidth; }
            set { emitterDefinition.RadiusOrWidth = value; }
        }

        public float Height
        {
            get { return emitterDefinition.Height; }
            set { emitterDefinition.Height = value; }
        }

        public List<EmitBurst> BurstEmitList
        {
            get { return burstEmitList; }
            set { burstEmitList = value; }
        }

        public Vector2 GlobalPosition
        {
            get { return globalPosition; }
            set { globalPosition = value; }
        }

        public float GlobalRotation
        {
            get { return globalRotation; }
            set { globalRotation = value; }
        }

        /// <summary>
        /// Set by UpdateConfiguration. When false, both direction corners are zero, so the drawn
        /// vector would be zero, and EmitParticle skips GetVelocity.
        /// </summary>
        protected bool hasDirection;

        /// <summary>
        /// Sets up a leftward, red-to-blue, shrinking circle emitter with a 100-particle burst at 7
        /// seconds. UpdateConfiguration later replaces these values and clears that burst.
        /// </summary>
        public BaseParticleEmitter3(TwoDPixelParticleSystem3 particleSystem, int randomSeed)
        {
            simpleRandomGen = new SimpleRNG();
            simpleRandomGen.SetSeed((uint)randomSeed);

            this.particleSystem = particleSystem;
            startEmitTime = TimeSpan.Zero;
            endEmitTime = TimeSpan.MaxValue;
            // The field is set directly here, so timePerEmit is computed separately below as 0.1
            // s.
            emitPerSecond = 10;        //Particles per second to emit
            emitOverTime = true;       //Emit over time

            //Particle data
            particleLifeTimeMin = TimeSpan.FromSeconds(2);             //Minumum particle life
            minDirection = -Vector2.UnitX;
            maxDirection = -Vector2.UnitX;
            minSpeed = 1f;
            maxSpeed = 1f;
            particleAccelerationMin = Vector2.UnitY;                 //Emitter acceleration

            timePerEmit = TimeSpan.FromSeconds(1f / emitPerSecond); //Time in seconds between each particle

            startColorMin = Color.Red;                                     //Start color
            endColorMin = Color.Blue;                                    //End color

            startScale = 1.0f;                                        //Start scale
            endScale = 0.1f;                                          //End scale

            spin = 1.0f;                                              //Spin

            burstEmitList = new List<EmitBurst>();

            emitterDefinition = new EmitterDefinition
            {
                Shape = EmitterShape.Circle,
                Position = new Vector2(20.0f, 20.0f),
                RadiusOrWidth = 10.0f
            };
            burstEmitList.Add(new EmitBurst() { ParticlesToEmit = 100, TimeToEmit = TimeSpan.FromSeconds(7) });
        }

        /// <summary>
        /// When false, only bursts emit.
        /// </summary>
        public bool emitOverTime;
        /// <summary>
        /// Game time since the last Reset, counted even outside the emit window. It is compared
        /// against the window and against each burst's time.
        /// </summary>
        public TimeSpan emitTimeElapsed;

        public virtual void Update(GameTime gameTime, MovableObject followObject)
        {
            emitTimeElapsed += gameTime.ElapsedGameTime;

            // A null follow object keeps the transform set earlier, for example by UpdatePosition.
            if (followObject != null)
            {
                globalPosition = followObject.GetPosition();
                globalRotation = followObject.GetRotation();
            }

            // Built once per frame, so every particle emitted during this Update shares it.
            rotationMatrix = Matrix.CreateRotationZ(-globalRotation);


            float totalGameTime = (float)gameTime.TotalGameTime.TotalSeconds;
            float totalGameTimeToEmit = (float)timePerEmit.TotalSeconds;

            //Emit per second
            if (emitOverTime && emitTimeElapsed >= startEmitTime &&
                emitTimeElapsed <= endEmitTime)
            {
                // Only time inside the emit window counts towards the rate.
                timeSinceLastEmit += gameTime.ElapsedGameTime;
                // Each extra particle in the same frame is backdated by one more interval. A long
                // frame therefore spreads particle ages instead of starting them all together.
                int count = 0;
                // Example: with timePerEmit 0.1 s, a carry of 0.05 s and a 0.25 s frame, 0.3 s is
                // available. Particles start at T and T - 0.1, and 0.1 s is left over because the
                // test is strictly greater.
                while (timeSinceLastEmit > timePerEmit)
                {
                    EmitParticle(totalGameTime - totalGameTimeToEmit * count);
                    timeSinceLastEmit -= timePerEmit;
                    count++;
                }
            }

            for (int i = 0; i < BurstEmitList.Count; i++)
            {
                var burst = BurstEmitList[i];
                // Fires strictly after TimeToEmit, emitting all of the burst's particles in one
                // frame at the current time. This happens regardless of emitOverTime and the emit
                // window.
                if (emitTimeElapsed > burst.TimeToEmit && !burst.emitted)
                {
                    for (int j = 0; j < burst.ParticlesToEmit; j++)
                    {
                        EmitParticle(totalGameTime);
                    }
                    burst.emitted = true;
                    // The modified copy is stored back into the list. If EmitBurst is a value
                    // type, changing only the local copy would not keep the flag.
                    BurstEmitList[i] = burst;
                }

            }
        }


        /// <summary>
        /// Updates the position and rotation of the emitter from the given object.
        /// </summary> 
        internal void UpdatePosition(MovableObject parentObject)
        {
            // Same as the follow step in Update, and null leaves the transform unchanged. An
            // Update with a non-null follow object overwrites values set by these methods.
            if (parentObject != null)
            {
                globalPosition = parentObject.GetPosition();
                globalRotation = parentObject.GetRotation();
            }
        }

        internal void UpdatePosition(Vector2 position)
        {
            globalPosition = position;
        }

        internal void UpdateRotation(float rotation)
        {
            globalRotation = rotation;
        }


        /// <summary>
        /// Clears elapsed time, the follow transform and the burst flags, so the emitter can run
        /// its schedule again. The configuration is left as it is.
        /// </summary>
        public void Reset()
        {
            emitTimeElapsed = TimeSpan.Zero;
            timeSinceLastEmit = TimeSpan.Zero;

            globalPosition = Vector2.Zero;
            globalRotation = 0f;

            for(int i = 0; i < burstEmitList.Count; i++)
            {
                var burst = burstEmitList[i];
                burst.emitted = false;
                burstEmitList[i] = burst;
            }
        }

        /// <summary>
        /// Updates emitter configuration with the current emitter configuration inside of the Emitter.
        /// </summary>
        public void UpdateConfiguration()
        {
            // Reapplies the stored configuration object, picking up any edits made to it in place.
            UpdateConfiguration(emitterConfiguration);
        }

        public void UpdateConfiguration(EmitterConfiguration emitterConfiguration)
        {
            // Stored first, so the parameterless overload and PeekBurstListForChange later read
            // this same object.
            this.emitterConfiguration = emitterConfiguration;


            // Goes through the property so timePerEmit is recomputed.
            EmitPerSecond = emitterConfiguration.EmitPerSecond;
            particleLifeTimeMin = emitterConfiguration.ParticleLifeTimeMin;
            particleLifeTimeMax = emitterConfiguration.ParticleLifeTimeMax;
            minDirection = emitterConfiguration.MinDirection;
            maxDirection = emitterConfiguration.MaxDirection;
            minSpeed = emitterConfiguration.MinSpeed;
            maxSpeed = emitterConfiguration.MaxSpeed;
            particleAccelerationMin = emitterConfiguration.ParticleAccelerationMin;
            particleAccelerationMax = emitterConfiguration.ParticleAccelerationMax;
            startColorMin = emitterConfiguration.StartColorMin;
            startColorMax = emitterConfiguration.StartColorMax;
            endColorMin = emitterConfiguration.EndColorMin;
            endColorMax = emitterConfiguration.EndColorMax;
            startScale = emitterConfiguration.StartScale;
            endScale = emitterConfiguration.EndScale;
            spin = emitterConfiguration.Spin;
            minRotation = emitterConfiguration.MinRotation;
            maxRotation = emitterConfiguration.MaxRotation;
            // These go through the shape properties into emitterDefinition.
            Shape = emitterConfiguration.Shape;
            Position = emitterConfiguration.Position;
            RadiusOrWidth = emitterConfiguration.RadiusOrWidth;
            Height = emitterConfiguration.Height;
            layer = emitterConfiguration.Layer;

            startEmitTime = emitterConfiguration.StartEmitTime;   
            endEmitTime = emitterConfiguration.EndEmitTime;  

            if (minDirection.LengthSquared() > 0.0f || maxDirection.LengthSquared() > 0.0f)
            {
                hasDirection = true;
            }
            else
            {
                hasDirection = false;
            }

            // The list is rebuilt from the configuration, so emitted flags from the previous list
            // are dropped. Each entry takes whatever flag it holds in the configuration.
            burstEmitList.Clear();
            for (int i = 0; i < emitterConfiguration.BurstEmitList.Count; i++)
            {
                burstEmitList.Add(emitterConfiguration.BurstEmitList[i]);
            }
        }

        /// <summary>
        /// Syncs with the configuration without a full rebuild. It appends entries beyond the
        /// current count and replaces entries whose particle count or time changed. Unchanged
        /// entries keep their emitted flag, and entries no longer in the configuration are left in
        /// place.
        /// </summary>
        public void PeekBurstListForChange()
        {
            for (int i = 0; i < emitterConfiguration.BurstEmitList.Count; i++)
            {
                var burst = emitterConfiguration.BurstEmitList[i];
                if (burstEmitList.Count <= i)
                {
                    burstEmitList.Add(burst);
                }
                else
                {
                    if (burst.ParticlesToEmit != burstEmitList[i].ParticlesToEmit ||
                        burst.TimeToEmit != burstEmitList[i].TimeToEmit)
                    {
                        burstEmitList[i] = burst;
                    }
                }
            }
        }

        #region Helpers

        /// <summary>
        /// Draws each component linearly between the min and max direction, normalizes the result,
        /// then scales it by a speed drawn the same way. The constructor defaults give (-1, 0)
        /// times speed 1.
        /// </summary>
        private Vector2 GetVelocity()
        {
            float x = (float)(simpleRandomGen.GetUniform() * (maxDirection.X - minDirection.X) + minDirection.X);
            float y = (float)(simpleRandomGen.GetUniform() * (maxDirection.Y - minDirection.Y) + minDirection.Y);

            var velocity = new Vector2(x, y);
            velocity.Normalize();

            var speed = (float)(simpleRandomGen.GetUniform() * (maxSpeed - minSpeed) + minSpeed);
            velocity *= speed;

            return velocity;
        }

        /// <summary>
        /// Uses the same per-component draw but does not normalize, so the length stays as
        /// configured.
        /// </summary>
        private Vector2 GetAcceleration()
        {
            float x = (float)(simpleRandomGen.GetUniform() * (particleAccelerationMax.X - particleAccelerationMin.X) + particleAccelerationMin.X);
            float y = (float)(simpleRandomGen.GetUniform() * (particleAccelerationMax.Y - particleAccelerationMin.Y) + particleAccelerationMin.Y);

            var acceleration = new Vector2(x, y);
            return acceleration;
        }

        #endregion

        /// <summary>
        /// Emit a particle from a particle parameter
        /// </summary>
        public void EmitParticle(float startTime)
        {
            // If the system has no particle to give, nothing else happens in this call and no
            // random values are drawn.
            Particle3 particle = particleSystem.GetParticle();

            // Random draws happen in a fixed order: position, rotation, direction if any,
            // acceleration, lifetime, then colors. Reordering them changes the particles a given
            // seed produces. The offset is rotated before the global position is added, so it
            // turns about the emitter's origin.
            if (particle != null)
            {
                //Logic to place new particle at emitter position
                var particlePosition = EmitShapes.GetParticlePosition(simpleRandomGen, emitterDefinition);

                //Rotate the particle by the emitters rotation matrix
    
                Vector2.Transform(ref particlePosition, ref rotationMatrix, out particlePosition);

                //Its a global coordinate, so we add the global position on top of it so it's in the right place.
                Vector2.Add(ref particlePosition, ref globalPosition, out particlePosition);


                // The particle's rotation is the emitter's rotation plus a random offset between
                // minRotation and maxRotation.
                float particleRotation = globalRotation + RandomHelper.GetRandomFloatValue(simpleRandomGen, minRotation, maxRotation);

                //Logic to create a velocity vector
                Vector2 particleDirection;

                if (hasDirection)
                {
                    particleDirection = GetVelocity();
                    // Velocity is rotated with the emitter, so directions are relative to it.
                    particleDirection = Vector2.Transform(particleDirection, rotationMatrix);
                }
                else
                {
                    particleDirection = Vector2.Zero;
                }

                //Logic to create an accelaration vector
                var particleAcceleration = GetAcceleration();
                // Acceleration is rotated with the emitter as well.
                Vector2.Transform(ref particleAcceleration, ref rotationMatrix, out particleAcceleration);

                //Get the start time of the particle and store it.
                float particleStartTime = startTime;

                //Pick how long the particle lives
                float particleLifeTime = RandomHelper.GetRandomFloatValue(simpleRandomGen,
                    (float)particleLifeTimeMin.TotalSeconds, (float)particleLifeTimeMax.TotalSeconds);

                // Start time and lifetime are in seconds of total game time, so DeadTime is an
                // absolute time. A start of 12.5 and a lifetime of 2 gives 14.5.
                particle.DeadTime = particleLifeTime + particleStartTime;

                Color colorStart;
                if (startColorMin != startColorMax)
                {   //New color start
                    colorStart = RandomHelper.GetRandomColor(simpleRandomGen, startColorMin, startColorMax);
                }
                else
                {
                    colorStart = startColorMin;
                }
                Color colorEnd;         //Particle color end

                if (endColorMin != endColorMax)
                {
                    colorEnd = RandomHelper.GetRandomColor(simpleRandomGen, endColorMin, endColorMax);
                }
                else
                {
                    colorEnd = endColorMin;
                }

                //Store the layer the particle was emitted from
                particle.Layer = (byte)layer;

                //Set the new values
                particle.SetParticleValues(particleAcceleration, particleDirection,
                    particleStartTime, particleLifeTime,
                    spin,
                    startScale, endScale,
                    colorStart, colorEnd,
                    particleRotation, particlePosition);
            }
        }

        /// <summary>
        /// With a positive rate, only the end of the emit window counts and bursts are ignored.
        /// With a zero rate, the emitter is ready once every burst has fired, or at once if there
        /// are none. Live particles are not checked.
        /// </summary>
        public bool IsDeactivateReady()
        {
            if(emitPerSecond > 0)
            {
                //We finished emitting.
                if(emitTimeElapsed >= endEmitTime)
                {
                    return true;
                }
                return false;
            }

            //Check the burst emitters.
            for(int i = 0; i < burstEmitList.Count; i++)
            {
                if(!burstEmitList[i].emitted)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Resets the emitter and sets it as in use, so should generally only be ran when
        /// allocating from the pool.
        /// </summary>
        private void ResetAndSetInUse()
        {
            // Set before Reset, and both run inside AllocateIfFree's lock.
            inUse = true;
            Reset();
        }

        #region Allocation

        /// <summary> 
        /// Release, sets the emitter to not be in use.
        /// </summary>
        public void Release()
        {
            // Locks on the instance, the same as AllocateIfFree, so a release and an allocation
            // cannot interleave.
            lock (this)
            {
                inUse = false;
            }
        }

        /// <summary>
        /// Thread Safe, Allocates the emitter reference to something if it's not currently in use, otherwise it returns false.
        /// </summary>
        /// <returns></returns>
        public bool AllocateIfFree()
        {
            // The check and the claim happen under one lock, so two threads cannot both get true
            // for the same free emitter. A successful claim also resets the timers, the transform
            // and the burst flags.
            lock (this)
            {
                if (!inUse)
                {
                    ResetAndSetInUse();
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Read without taking the lock.
        /// </summary>
        public bool InUse { get { return inUse; } }

        #endregion
    }
}
