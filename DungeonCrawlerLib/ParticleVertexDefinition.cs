using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Particle vertex for particles that move on the CPU: the quad corner in X and Z, the layer's
    /// height in Y, and scale, rotation and particle position packed in AdditionalInformation.
    /// </summary>
    public struct ParticleVertexDefinition : IVertexType
    {
        private Vector3 position;
        public Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        private Color color;
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        private Vector4 additionalInformation;
        public Vector4 AdditionalInformation
        {
            get { return additionalInformation; }
            set { additionalInformation = value; }
        }

        /// <summary>
        /// Vector3 is 12 bytes and Color is 4, so the elements sit at 0, 12 and 16.
        /// </summary>
        public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration(
            new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
            new VertexElement(12, VertexElementFormat.Color, VertexElementUsage.Color, 0),
            new VertexElement(16, VertexElementFormat.Vector4, VertexElementUsage.TextureCoordinate, 0));

        public ParticleVertexDefinition(Vector3 position, Color color, float scale, float rotation, Vector2 particlePosition)
        {
            this.position = position;
            this.color = color;
            this.additionalInformation = new Vector4(scale, rotation, particlePosition.X, particlePosition.Y);
        }

        VertexDeclaration IVertexType.VertexDeclaration
        {
            get { return VertexDeclaration; }
        }
    }
}
