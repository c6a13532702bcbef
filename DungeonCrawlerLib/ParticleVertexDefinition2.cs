/*
 * Packs one particle's settings into a 40-byte vertex for the graphics device. Most pairs are
 * stored as 16-bit half floats, which take two bytes each and keep about three significant digits
 * up to 65504. Creation time and lifetime stay in a full 32-bit Vector2. The static
 * VertexDeclaration gives the offset, format and usage of each field, so it must match both the
 * field order here and the shader that reads these inputs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace DungeonCrawlerLib
{
    public struct ParticleVertexDefinition2 : IVertexType
    {
        /// <summary>
        /// Fields are declared in offset order (0, 8, 16, 20, 24, 28, 36), because a struct's
        /// default sequential layout places them in memory as written; reordering them would break
        /// the declaration.
        /// </summary>
        private HalfVector4 accelerationAndVelocity;
        public HalfVector4 AccelerationAndVelocity
        {
            get { return accelerationAndVelocity; }
            set { accelerationAndVelocity = value; }
        }

        private HalfVector4 rotationSpinAndStartEndScale;
        public HalfVector4 RotationSpinAndStartEndScale
        {
            get { return rotationSpinAndStartEndScale; }
            set { rotationSpinAndStartEndScale = value; }
        }

        private Color startColor;
        public Color StartColor
        {
            get { return startColor; }
            set { startColor = value; }
        }

        private Color endColor;
        public Color EndColor
        {
            get { return endColor; }
            set { endColor = value; }
        }

        private HalfVector2 position;
        public HalfVector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        private Vector2 createAndLifeTime;
        public Vector2 CreateAndLifeTime
        {
            get { return createAndLifeTime; }
            set { createAndLifeTime = value; }
        }

        private HalfVector2 translation;
        public HalfVector2 Translation
        {
            get { return translation; }
            set { translation = value; }
        }

        /// <summary>
        /// The offsets follow from the sizes: 8 bytes per HalfVector4, 4 per Color and HalfVector2,
        /// and 8 for the Vector2, giving a 40-byte stride. The usages map to the shader inputs
        /// POSITION0 and 1, COLOR0 and 1, and TEXCOORD0 to 2.
        /// </summary>
        public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration(
            new VertexElement(0, VertexElementFormat.HalfVector4, VertexElementUsage.Position, 0),
            new VertexElement(8, VertexElementFormat.HalfVector4, VertexElementUsage.Position, 1),
            new VertexElement(16, VertexElementFormat.Color, VertexElementUsage.Color, 0),
            new VertexElement(20, VertexElementFormat.Color, VertexElementUsage.Color, 1),
            new VertexElement(24, VertexElementFormat.HalfVector2, VertexElementUsage.TextureCoordinate, 0),
            new VertexElement(28, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 1),
            new VertexElement(36, VertexElementFormat.HalfVector2, VertexElementUsage.TextureCoordinate, 2));

        /// <summary>
        /// Parameter order differs from the packing: rotation, listed near the end, goes first in
        /// the second HalfVector4, followed by spin, start scale and end scale; acceleration comes
        /// before velocity in the first.
        /// </summary>
        public ParticleVertexDefinition2(Vector2 acceleration, Vector2 velocity, float timeCreated, float lifeTime,
            float spin, float startScale, float endScale, Color startColor, Color endColor,
            Vector2 position, float rotation, Vector2 translation)
        {
            this.accelerationAndVelocity = new HalfVector4(acceleration.X, acceleration.Y, velocity.X, velocity.Y);
            this.rotationSpinAndStartEndScale = new HalfVector4(rotation, spin, startScale, endScale);
            this.startColor = startColor;
            this.endColor = endColor;
            this.position = new HalfVector2(position.X, position.Y);
            this.createAndLifeTime = new Vector2(timeCreated, lifeTime);
            this.translation = new HalfVector2(translation.X, translation.Y);
        }

        /// <summary>
        /// Explicit interface member that hands the static layout to code that reads it through
        /// IVertexType.
        /// </summary>
        VertexDeclaration IVertexType.VertexDeclaration
        {
            get { return VertexDeclaration; }
        }
    }
}
