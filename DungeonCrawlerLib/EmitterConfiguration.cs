/*
 * Holds the settings an emitter copies through BaseParticleEmitter3.UpdateConfiguration: emission
 * rate and window, the min/max ranges the emitter draws from per particle, the shape and the burst
 * schedule. The named constructor fills in usable defaults. The parameterless one leaves every
 * field at its type default, including a null burst list. CopyEmitter copies another
 * configuration's fields into this one.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public class EmitterConfiguration
    {
        /// <summary>
        /// ToString returns it, or an empty string when it is null.
        /// </summary>
        private string name;
        /// <summary>
        /// Copied to each particle as a byte by the emitter.
        /// </summary>
        private int layer;

        /// <summary>
        /// Zero disables steady emission in the emitter, leaving only bursts. A positive value also
        /// makes the emitter judge readiness by the end of the emit window.
        /// </summary>
        private int emitPerSecond;

        /// <summary>
        /// The emitter draws each particle's lifetime between these two values, in seconds.
        /// </summary>
        private TimeSpan particleLifeTimeMin;
        private TimeSpan particleLifeTimeMax;

        /// <summary>
        /// The emitter draws each component between these and normalizes the result, so only
        /// direction matters here. If both are zero, particles get no velocity.
        /// </summary>
        private Vector2 minDirection;
        private Vector2 maxDirection;

        /// <summary>
        /// Range of speeds that the normalized direction is scaled by.
        /// </summary>
        private float minSpeed;
        private float maxSpeed;
        /// <summary>
        /// Drawn per component and rotated with the emitter, without normalizing.
        /// </summary>
        private Vector2 particleAccelerationMin;
        private Vector2 particleAccelerationMax;

        /// <summary>
        /// The emitter only draws a random color when min and max differ.
        /// </summary>
        private Color startColorMin;
        private Color startColorMax;

        private Color endColorMin;
        private Color endColorMax;

        private float startScale;
        private float endScale;

        /// <summary>
        /// Passed to each particle unchanged.
        /// </summary>
        private float spin;

        /// <summary>
        /// The emitter adds a random value between these to its own rotation to get each particle's
        /// rotation.
        /// </summary>
        private float maxRotation;
        private float minRotation;

        /// <summary>
        /// Copied into the emitter's shape definition, with RadiusOrWidth and Height giving its
        /// size.
        /// </summary>
        private EmitterShape shape;
        private Vector2 position;
        private float radiusOrWidth;
        private float height;

        /// <summary>
        /// Copied by the emitter when this configuration is applied. PeekBurstListForChange
        /// compares entries by particle count and time.
        /// </summary>
        private List<EmitBurst> burstEmitList;

        public string Name
        {
            get
            { return name; }

            set
            { name = value; }
        }

        /// <summary>
        /// The Category attribute groups Layer under "Draw Order" in a property grid.
        /// </summary>
        [System.ComponentModel.Category("Draw Order")]
        public int Layer
        {
            get { return layer; }
            set { layer = value; }
        }


        public int EmitPerSecond
        {
            get
            { return emitPerSecond; }

            set
            {
                emitPerSecond = value;
            }
        }

        /// <summary>
        /// Emit window measured in emitter time since its Reset. Steady emission only runs between
        /// the two, ends included.
        /// </summary>
        public TimeSpan StartEmitTime { get; set; }

        public TimeSpan EndEmitTime { get; set; }

        public TimeSpan ParticleLifeTimeMin
        {
            get
            { return particleLifeTimeMin; }

            set
            { particleLifeTimeMin = value; }
        }

        public TimeSpan ParticleLifeTimeMax
        {
            get
            { return particleLifeTimeMax; }

            set
            { particleLifeTimeMax = value; }
        }

        public Vector2 MinDirection
        {
            get
            { return minDirection; }

            set
            { minDirection = value; }
        }




        public Vector2 MaxDirection
        {
            get
            { return maxDirection; }

            set
            { maxDirection = value; }
        }

        public float MinSpeed
        {
            get
            { return minSpeed; }

            set
            { minSpeed = value; }
        }


        public float MaxSpeed
        {
            get
            { return maxSpeed; }

            set
            { maxSpeed = value; }
        }

        /// <summary>
        /// Defines a constant acceleration on emitted particles.
        /// </summary>
        public Vector2 ParticleAccelerationMin
        {
            get
            { return particleAccelerationMin; }

            set
            { particleAccelerationMin = value; }
        }

        public Vector2 ParticleAccelerationMax
        {
            get
            { return particleAccelerationMax; }

            set
            { particleAccelerationMax = value; }
        }

        /// <summary>
        /// Color used when emitting new particles, not that each particle will have this
        /// color modified slightly as they are created.
        /// </summary>
        public Color StartColorMin
        {
            get
            { return startColorMin; }

            set
            { startColorMin = value; }
        }


        /// <summary>
        /// Color used when emitting new particles, not that each particle will have this
        /// color modified slightly as they are created.
        /// </summary>
        public Color StartColorMax
        {
            get
            { return startColorMax; }

            set
            { startColorMax = value; }
        }


        /// <summary>
        /// The color at the end of their life time.
        /// </summary>
        public Color EndColorMin
        {
            get
            { return endColorMin; }

            set
            { endColorMin = value; }
        }


        /// <summary>
        /// The color at the end of their life time.
        /// </summary>
        public Color EndColorMax
        {
            get
            { return endColorMax; }

            set
            { endColorMax = value; }
        }


        /// <summary>
        /// The scale of the particle when it has just been created.
        /// </summary>
        public float StartScale
        {
            get
            { return startScale; }

            set
            { startScale = value; }
        }


        /// <summary>
        /// The scale of the particle at the end of its life time.
        /// </summary>
        public float EndScale
        {
            get
            { return endScale; }

            set
            { endScale = value; }
        }


        /// <summary>
        /// The velocity of a particles spin.
        /// </summary>
        public float Spin
        {
            get
            { return spin; }

            set
            { spin = value; }
        }

        public float MaxRotation
        {
            get
            { return maxRotation; }

            set
            { maxRotation = value; }
        }

        public float MinRotation
        {
            get
            { return minRotation; }

            set
            { minRotation= value; }
        }

        public EmitterShape Shape
        {
            get
            { return shape; }

            set
            { shape = value; }
        }


        public Vector2 Position
        {
            get
            { return position; }

            set
            { position = value; }
        }
    

        public float RadiusOrWidth
        {
            get
            { return radiusOrWidth; }

            set
            { radiusOrWidth = value; }
        }


        public float Height
        {
            get
            { return height; }

            set
            { height = value; }
        }

        public List<EmitBurst> BurstEmitList
        {
            get
            { return burstEmitList; }

            set
            { burstEmitList = value; }
        }

        /// <summary>
        /// Leaves every field at its default: a zero rate, a zero end time and a null burst list.
        /// The burst list must be set before this configuration is applied or copied into.
        /// </summary>
        public EmitterConfiguration()
        {
        }

        /// <summary>
        /// Defaults are 10 particles per second, a two-second life, unit speed along +Y, no
        /// acceleration, white, scale 1, no spin, a point at the origin and no bursts.
        /// </summary>
        public EmitterConfiguration(string name)
        {
            this.name = name;
            emitPerSecond = 10;

            // Five hours. StartEmitTime stays zero, so emission starts immediately.
            EndEmitTime = new TimeSpan(5, 0, 0);

            particleLifeTimeMax = particleLifeTimeMin = TimeSpan.FromSeconds(2);

            minDirection = maxDirection = Vector2.UnitY;

            minSpeed = maxSpeed = 1;

            particleAccelerationMin = particleAccelerationMax = Vector2.Zero;

            startColorMin = endColorMin = startColorMax = endColorMax = Color.White;

            startScale = endScale = 1;
            spin = 0.0f;

            layer = 0;

            shape = EmitterShape.Point;
            position = Vector2.Zero;
            radiusOrWidth = height = 0;

            burstEmitList = new List<EmitBurst>();
        }

        public override string ToString()
        {
            if (Name != null)
                return Name;

            return "";
        }

        /// <summary>
        /// Copies another configuration field by field. Its bursts are appended to this instance's
        /// list, so existing entries stay and this list must not be null.
        /// </summary>
        public void CopyEmitter(EmitterConfiguration config)
        {
            name = config.name;
            layer = config.layer;
            emitPerSecond = config.emitPerSecond;
            particleLifeTimeMin = config.particleLifeTimeMin;
            particleLifeTimeMax = config.particleLifeTimeMax;
            minDirection = config.minDirection;
            maxDirection = config.maxDirection;
            minSpeed = config.minSpeed;
            maxSpeed = config.maxSpeed;
            particleAccelerationMin = config.particleAccelerationMin;
            particleAccelerationMax = config.particleAccelerationMax;
            startColorMin = config.startColorMin;
            startColorMax = config.startColorMax;
            endColorMin = config.endColorMin;
            endColorMax = config.endColorMax;
            startScale = config.startScale;
            endScale = config.endScale;
            spin = config.spin;
            maxRotation = config.maxRotation;
            minRotation = config.minRotation;
            shape = config.shape;
            position = config.position;
            radiusOrWidth = config.radiusOrWidth;
            height = config.height;

            for (int i = 0; i < config.burstEmitList.Count; i++)
            {
                burstEmitList.Add(config.burstEmitList[i]);
            }
        }

    }
}
