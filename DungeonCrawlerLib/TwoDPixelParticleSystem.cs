using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Linq;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Fixed-array pool: Particle.AllocateIfFree and inUse decide which slots are live. Vertices
    /// are rebuilt inside Update, and only for live particles.
    /// </summary>
    public class TwoDPixelParticleSystem
    {
        /// <summary>
        /// The specific effect used to render the particles.
        /// </summary>
        protected Effect customParticleEffect;

        /// <summary>
        /// The specific graphicsDevice to draw the particles to
        /// </summary>
        protected GraphicsDevice graphics;

        /// <summary>
        /// The actual buffer where the particles are stored.
        /// </summary>
        protected Particle[] particleBuffer;

        /// <summary>
        /// The particle that was last allocated
        /// </summary>
        protected int lastAllocatedParticle = 0;

        /// <summary>
        /// a list of all the active particles counted per layer
        /// </summary>
        private int[] particleCounts;


        /// <summary>
        /// the list of verticies per layer
        /// </summary>
        protected ParticleVertexDefinition[][] vertexArrays;

        /// <summary>
        /// The set of verticies used to draw the layer-0 particles
        /// </summary>
        protected ParticleVertexDefinition[] verticiesLayer0;

        /// <summary>
        /// The set of verticies used to draw the layer-1 particles
        /// </summary>
        protected ParticleVertexDefinition[] verticiesLayer1;

        /// <summary>
        /// The set of verticies used to draw the layer-2 particles
        /// </summary>
        protected ParticleVertexDefinition[] verticiesLayer2;

        /// <summary>
        /// The set of verticies used to draw the layer-3 particles
        /// </summary>
        protected ParticleVertexDefinition[] verticiesLayer3;

        /// <summary>
        /// The set of verticies used to draw the layer-4 particles
        /// </summary>
        protected ParticleVertexDefinition[] verticiesLayer4;

        /// <summary>
        /// The set of verticies used to draw the layer-5 particles
        /// </summary>
        protected ParticleVertexDefinition[] verticiesLayer5;

        /// <summary>
        /// The set of indicies used for all layers
        /// </summary>
        protected int[] indicies;

        /// <summary>
        /// Unit-square corner offsets in the XZ plane. Each particle's placement comes from
        /// AdditionalInformation.
        /// </summary>
        private Vector3 nn = new Vector3(-0.5f, 0, -0.5f);
        private Vector3 np = new Vector3(-0.5f, 0, 0.5f);
        private Vector3 pn = new Vector3(0.5f, 0, -0.5f);
        private Vector3 pp = new Vector3(0.5f, 0, 0.5f);

        private Vector4 additionalInfo = default(Vector4);

        /// <summary>
        /// Initialize a particle system with a certain number particles to use
        /// </summary>
        /// <param name="particleCount">The number of particles this will use</param>
        /// <param name="graphics">The specific graphics device to draw to</param>
        /// <param name="content">The content manager to load the effect shader from</param>
        public TwoDPixelParticleSystem(int particleCount, GraphicsDevice graphics, ContentManager content)
        {
            customParticleEffect = content.Load<Effect>("Shaders/ParticleEffectShader");

            // Pool size and vertex capacity per layer are both particleCount.
            particleBuffer = new Particle[particleCount];

            for (int i = 0; i < particleBuffer.Length; i++)
            {
                particleBuffer[i] = new Particle();
            }

            this.graphics = graphics;

            // Each layer sits at its own height, 0.01 to 0.06. Depth is off while drawing, so draw
            // order decides overlap.
            verticiesLayer0 = InitializeVertexArray(particleCount, 0.01f);
            verticiesLayer1 = InitializeVertexArray(particleCount, 0.02f);
            verticiesLayer2 = InitializeVertexArray(particleCount, 0.03f);
            verticiesLayer3 = InitializeVertexArray(particleCount, 0.04f);
            verticiesLayer4 = InitializeVertexArray(particleCount, 0.05f);
            verticiesLayer5 = InitializeVertexArray(particleCount, 0.06f);

            particleCounts = new int[6];
            // Indexed by Particle.Layer, so the entries must stay in DrawLayer order.
            vertexArrays = new ParticleVertexDefinition[6][] { verticiesLayer0, verticiesLayer1, verticiesLayer2, verticiesLayer3, verticiesLayer4, verticiesLayer5, };

            indicies = new int[6 * particleCount];

            // Two triangles per quad (0,1,2 and 2,3,0), shared by every layer. For quad 1:
            // 4,5,6,6,7,4.
            for (int i = 0; i < particleCount; i++)
            {
                indicies[i * 6 + 0] = (i * 4) + 0;
                indicies[i * 6 + 1] = (i * 4) + 1;
                indicies[i * 6 + 2] = (i * 4) + 2;
                indicies[i * 6 + 3] = (i * 4) + 2;
                indicies[i * 6 + 4] = (i * 4) + 3;
                indicies[i * 6 + 5] = (i * 4) + 0;
            }
        }

        /// <summary>
        /// Pre-populate the VertexArray for the current layer
        /// </summary>
        /// <param name="particleCount">number of particles to reserve in the vertex array</param>
        /// <param name="y">Y position to build for this layer</param>
        /// <returns>The built in vertexArray</returns>
        private ParticleVertexDefinition[] InitializeVertexArray(int particleCount, float y)
        {
            // Four fixed-position vertices per particle. Later frames only change Color and
            // AdditionalInformation.
            ParticleVertexDefinition[] verticies = new ParticleVertexDefinition[4 * particleCount];

            for (int i = 0; i < particleCount; i++)
            {
                Vector3 posA = new Vector3(pp.X, y, pp.Z);
                Vector3 posB = new Vector3(np.X, y, np.Z);
                Vector3 posC = new Vector3(nn.X, y, nn.Z);
                Vector3 posD = new Vector3(pn.X, y, pn.Z);

                verticies[i * 4 + 0] = new ParticleVertexDefinition(posA, Color.Black, 1, 0, Vector2.Zero);
                verticies[i * 4 + 1] = new ParticleVertexDefinition(posB, Color.Black, 1, 0, Vector2.Zero);
                verticies[i * 4 + 2] = new ParticleVertexDefinition(posC, Color.Black, 1, 0, Vector2.Zero);
                verticies[i * 4 + 3] = new ParticleVertexDefinition(posD, Color.Black, 1, 0, Vector2.Zero);
            }
            
            return verticies;
        }

        /// <summary>
        /// Pull a particle out of the system to use.
        /// </summary>
        /// <returns>The particle that is now active</returns>
        public Particle GetParticle()
        {
            // Round-robin scan starting at the last allocated slot. It finds a free slot quickly
            // under steady use, but checks every slot before returning null when the pool is full.
            for (int i = 0; i < particleBuffer.Length; i++)
            {
                int particleIndex = (lastAllocatedParticle + i) % particleBuffer.Length;

                if (particleBuffer[particleIndex].AllocateIfFree())
                {
                    lastAllocatedParticle = particleIndex;

                    return particleBuffer[particleIndex];
                }
            }

            return null;
        }

        /// <summary>
        /// Clear the system of all particles.
        /// </summary>
        public void ClearAllParticles()
        {
            // Releases every slot, including ones not in use.
            for (int i = 0; i < particleBuffer.Length; i++)
            {
                particleBuffer[i].Release();
            }
        }

        /// <summary>
        /// Update all of the active particles.
        /// </summary>
        /// <param name="gameTime">the current game time (snapshot)</param>
        public void Update(GameTime gameTime)
        {
            // Counts must be reset first, because they are also the write slot for each layer
            // during this frame.
            for (int i = 0; i < particleCounts.Length; i++)
            {
                particleCounts[i] = 0;
            }

            float gameTimeElapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Every slot is scanned, so Update cost grows with pool size, not with live particles.
            for (int i = 0; i < particleBuffer.Length; i++)
            {
                if (particleBuffer[i].inUse)
                {
                    UpdateParticle(gameTimeElapsed, particleBuffer[i]);
                }
            }
        }

        /// <summary>
        /// Update the vertex information for this update frame
        /// </summary>
        /// <param name="gameTimeElapsed">How many seconds have elapsed since the last update frame</param>
        /// <param name="particle">the particle to update</param>
        private void UpdateParticle(float gameTimeElapsed, Particle particle)
        {
            particle.Update(gameTimeElapsed);

            // A particle that expired during its own update is skipped, so it takes no vertex slot
            // this frame.
            if (particle.inUse)
            {
                ParticleVertexDefinition[] verticies = vertexArrays[particle.Layer];
                // The live count is the write slot, which keeps live quads packed at the start of
                // the layer array.
                int index = particleCounts[particle.Layer];
                // Scale, rotation and 2D position are packed for the shader and repeated on all
                // four corners.
                additionalInfo = new Vector4(particle.Scale, particle.Rotation, particle.Position.X, particle.Position.Y);

                verticies[(index * 4) + 0].Color = particle.Color;
                verticies[(index * 4) + 0].AdditionalInformation = additionalInfo;
                verticies[(index * 4) + 1].Color = particle.Color;
                verticies[(index * 4) + 1].AdditionalInformation = additionalInfo;
                verticies[(index * 4) + 2].Color = particle.Color;
                verticies[(index * 4) + 2].AdditionalInformation = additionalInfo;
                verticies[(index * 4) + 3].Color = particle.Color;
                verticies[(index * 4) + 3].AdditionalInformation = additionalInfo;

                particleCounts[particle.Layer]++;
            }
        }

        /// <summary>
        /// Go through the already built buffer of particles for this layer and draw them
        /// </summary>
        /// <param name="gameTime">Current gametime snapshot</param>
        /// <param name="view">the view matrix to use for rendering</param>
        /// <param name="projection">the projection matrix to use for rendering</param>
        public void DrawLow(GameTime gameTime, Matrix view, Matrix projection)
        {
            // Low pass covers layers 0 and 1; render state is set only when one of them has
            // particles.
            if (particleCounts[(int)DrawLayer.Layer0] > 0 || particleCounts[(int)DrawLayer.Layer1] > 0)
            {
                // Set the custom particle effect right before rendering
                customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
                customParticleEffect.Parameters["View"].SetValue(view);
                customParticleEffect.Parameters["Projection"].SetValue(projection);

                graphics.BlendState = BlendState.AlphaBlend;
                graphics.DepthStencilState = DepthStencilState.None;
                graphics.RasterizerState = RasterizerState.CullCounterClockwise;
                graphics.SamplerStates[0] = SamplerState.PointClamp;

                foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    // Ascending order draws layer 1 over layer 0.
                    for (int j = 0; j < 2; j++)
                    {
                        if (particleCounts[j] > 0)
                        {
                            int vertexCount = particleCounts[j] * 4;
                            // Two triangles per quad.
                            int primitiveCount = particleCounts[j] * 2;

                            graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertexArrays[j], 0, vertexCount, indicies, 0, primitiveCount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Go through the already built buffer of particles for this layer and draw them
        /// </summary>
        /// <param name="gameTime">Current gametime snapshot</param>
        /// <param name="view">the view matrix to use for rendering</param>
        /// <param name="projection">the projection matrix to use for rendering</param>
        public void DrawMed(GameTime gameTime, Matrix view, Matrix projection)
        {
            // Middle pass covers layers 2 and 3, drawn the same way as DrawLow.
            if (particleCounts[(int)DrawLayer.Layer2] > 0 || particleCounts[(int)DrawLayer.Layer3] > 0)
            {
                // Set the custom particle effect right before rendering
                customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
                customParticleEffect.Parameters["View"].SetValue(view);
                customParticleEffect.Parameters["Projection"].SetValue(projection);

                graphics.BlendState = BlendState.AlphaBlend;
                graphics.DepthStencilState = DepthStencilState.None;
                graphics.RasterizerState = RasterizerState.CullCounterClockwise;
                graphics.SamplerStates[0] = SamplerState.PointClamp;

                foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    for (int j = 2; j < 4; j++)
                    {
                        if (particleCounts[j] > 0)
                        {
                            int vertexCount = particleCounts[j] * 4;
                            int primitiveCount = particleCounts[j] * 2;

                            graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertexArrays[j], 0, vertexCount, indicies, 0, primitiveCount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Go through the already built buffer of particles for this layer and draw them
        /// </summary>
        /// <param name="gameTime">Current gametime snapshot</param>
        /// <param name="view">the view matrix to use for rendering</param>
        /// <param name="projection">the projection matrix to use for rendering</param>
        public void DrawHigh(GameTime gameTime, Matrix view, Matrix projection)
        {
            // High pass covers layers 4 and 5, drawn the same way as DrawLow.
            if (particleCounts[(int)DrawLayer.Layer4] > 0 || particleCounts[(int)DrawLayer.Layer5] > 0)
            {
                // Set the custom particle effect right before rendering
                customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
                customParticleEffect.Parameters["View"].SetValue(view);
                customParticleEffect.Parameters["Projection"].SetValue(projection);

                graphics.BlendState = BlendState.AlphaBlend;
                graphics.DepthStencilState = DepthStencilState.None;
                graphics.RasterizerState = RasterizerState.CullCounterClockwise;
                graphics.SamplerStates[0] = SamplerState.PointClamp;

                foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    for (int j = 4; j < 6; j++)
                    {
                        if (particleCounts[j] > 0)
                        {
                            int vertexCount = particleCounts[j] * 4;
                            int primitiveCount = particleCounts[j] * 2;

                            graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertexArrays[j], 0, vertexCount, indicies, 0, primitiveCount);
                        }
                    }
                }
            }
        }
    }
}
