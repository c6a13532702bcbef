using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;
using System.Linq;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Particle pool kept as two lists: Update moves particles that finished from inUseParticles
    /// back to freeParticles. Vertices are rebuilt every Update and packed per layer, so each draw
    /// pass only reads the first particleCounts[layer] quads.
    /// </summary>
    public class TwoDPixelParticleSystem_List_2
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
        /// The set of particles that are available to be used when needed.
        /// </summary>
        protected List<Particle> freeParticles;

        /// <summary>
        /// The current set of particles in use.
        /// </summary>
        protected List<Particle> inUseParticles;

        /// <summary>
        /// Entry pairing a LogState with a number; ToString gives "state - data".
        /// </summary>
        private struct LogItem
        {
            internal LogState state;
            internal int data;

            public override string ToString()
            {
                return string.Format("{0} - {1}", state, data);
            }
        }

        private enum LogState
        {
            PreInUse,
            PostInUse,
            RemoveCount,
            Time
        }

        /// <summary>
        /// a list of all the offsets to the start of the particle in each layer
        /// </summary>
        private int[] particleOffset;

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
        /// Unit-square corner offsets in the XZ plane. Each quad spans -0.5..0.5 on both axes and
        /// is placed per particle from AdditionalInformation.
        /// </summary>
        private Vector3 nn = new Vector3(-0.5f, 0, -0.5f);
        private Vector3 np = new Vector3(-0.5f, 0, 0.5f);
        private Vector3 pn = new Vector3(0.5f, 0, -0.5f);
        private Vector3 pp = new Vector3(0.5f, 0, 0.5f);

        /// <summary>
        /// Reused for every particle in BuildVerticies, so no new Vector4 is made per particle.
        /// </summary>
        private Vector4 additionalInfo = default(Vector4);

        /// <summary>
        /// Initialize a particle system with a certain number particles to use
        /// </summary>
        /// <param name="particleCount">The number of particles this will use</param>
        /// <param name="graphics">The specific graphics device to draw to</param>
        /// <param name="content">The content manager to load the effect shader from</param>
        public TwoDPixelParticleSystem_List_2(int particleCount, GraphicsDevice graphics, ContentManager content)
        {
            // The effect must expose World, View and Projection parameters; the draw passes set
            // them by name.
            customParticleEffect = content.Load<Effect>("Shaders/ParticleEffectShader");

            // The pool holds particleCount particles, so no layer outgrows its vertex array.
            freeParticles = new List<Particle>(particleCount);
            inUseParticles = new List<Particle>(particleCount);

            // Every pooled Particle is made up front, so GetParticle never allocates during play.
            for (int i = 0; i < freeParticles.Capacity; i++)
            {
                freeParticles.Add(new Particle());
            }

            this.graphics = graphics;

            // Each layer gets its own height, from 0.01 up to 0.06. Depth testing is off while
            // drawing, so overlap between passes follows draw order.
            verticiesLayer0 = InitializeVertexArray(particleCount, 0.01f);
            verticiesLayer1 = InitializeVertexArray(particleCount, 0.02f);
            verticiesLayer2 = InitializeVertexArray(particleCount, 0.03f);
            verticiesLayer3 = InitializeVertexArray(particleCount, 0.04f);
            verticiesLayer4 = InitializeVertexArray(particleCount, 0.05f);
            verticiesLayer5 = InitializeVertexArray(particleCount, 0.06f);

            particleCounts = new int[6];
            particleOffset = new int[6];
            // Indexed by Particle.Layer, so the six entries must stay in DrawLayer order.
            vertexArrays = new ParticleVertexDefinition[6][] { verticiesLayer0, verticiesLayer1, verticiesLayer2, verticiesLayer3, verticiesLayer4, verticiesLayer5, };

            // One shared index list serves every layer, because each layer array uses the same
            // four-vertex-per-quad layout.
            indicies = new int[6 * particleCount];

            for (int i = 0; i < particleCount; i++)
            {
                // Two triangles per quad: corners 0,1,2 and 2,3,0. For quad 1 that gives indices
                // 4,5,6,6,7,4.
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
            // Four vertices per particle. Position and texture data stay fixed after this;
            // per-frame updates only touch Color and AdditionalInformation.
            ParticleVertexDefinition[] verticies = new ParticleVertexDefinition[4 * particleCount];

            for (int i = 0; i < particleCount; i++)
            {
                // Corners go around the square: A(+,+), B(-,+), C(-,-), D(+,-). Changing this
                // order changes triangle winding and so what CullCounterClockwise removes.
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
            if (freeParticles.Count > 0)
            {
                // Taking from the end of the list avoids shifting the rest of freeParticles.
                // Returns null once all particleCount are in use.
                Particle particle = freeParticles[freeParticles.Count - 1];
                inUseParticles.Add(particle);
                freeParticles.RemoveAt(freeParticles.Count - 1);
                particle.AllocateIfFree();
                return particle;
            }

            return null;
        }

        /// <summary>
        /// Clear the system of all particles.
        /// </summary>
        public void ClearAllParticles()
        {
            // Each particle is released before it returns to the free list, so a later GetParticle
            // gets a reset particle.
            for (int i = 0; i < inUseParticles.Count; i ++)
            {
                inUseParticles[i].Release();
            }

            freeParticles.AddRange(inUseParticles);
            inUseParticles.Clear();
        }

        /// <summary>
        /// Update all of the active particles.
        /// </summary>
        /// <param name="gameTime">the current game time (snapshot)</param>
        public void Update(GameTime gameTime)
        {
            // Counts must be zeroed before BuildVerticies runs, because they double as the next
            // write slot in each layer.
            for (int i = 0; i < particleCounts.Length; i++)
            {
                particleCounts[i] = 0;
                particleOffset[i] = 0;
            }

            int removedCount = 0;
            float gameTimeElapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Particles are updated first; any that are no longer inUse go straight back to the
            // pool.
            for (int i = 0; i < inUseParticles.Count; i++)
            {
                inUseParticles[i].Update(gameTimeElapsed);
                if (!inUseParticles[i].inUse)
                {
                    removedCount++;
                    freeParticles.Add(inUseParticles[i]);
                    inUseParticles.RemoveAt(i);
                    // Step back so the element shifted into slot i by RemoveAt is not skipped.
                    i--;
                    continue;
                }

                particleOffset[inUseParticles[i].Layer]++;
            }

            int carry = 0;
            for (int i = 1; i < particleOffset.Length; i++)
            {
                carry += particleOffset[i - 1];
                particleOffset[i] = carry;
            }

            // Vertices are built only for particles that survived this frame's update.
            for (int i = 0; i < inUseParticles.Count; i++)
            {
                BuildVerticies(inUseParticles[i]);
            }
        }

        /// <summary>
        /// Update the particle for this update frame
        /// </summary>
        /// <param name="gameTimeElapsed">How many seconds have elapsed since the last update frame</param>
        /// <param name="particle">the particle to update</param>
        private void UpdateParticle(float gameTimeElapsed, Particle particle)
        {
            particle.Update(gameTimeElapsed);
        }

        /// <summary>
        /// Based on the status of the particle, update the vertex information for this update frame
        /// </summary>
        /// <param name="particle">the particle whose verticies need to be built</param>
        private void BuildVerticies(Particle particle)
        {
            // The layer's live count is the write slot, so live quads stay packed at the start of
            // the array.
            ParticleVertexDefinition[] verticies = vertexArrays[particle.Layer];
            int index = particleCounts[particle.Layer];

            // Scale, rotation and 2D position are packed into one Vector4 on all four corners for
            // the shader.
            additionalInfo.X = particle.Scale;
            additionalInfo.Y = particle.Rotation;
            additionalInfo.Z = particle.Position.X;
            additionalInfo.W = particle.Position.Y;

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

        /// <summary>
        /// Go through the already built buffer of particles for this layer and draw them
        /// </summary>
        /// <param name="gameTime">Current gametime snapshot</param>
        /// <param name="view">the view matrix to use for rendering</param>
        /// <param name="projection">the projection matrix to use for rendering</param>
        public void DrawLow(GameTime gameTime, Matrix view, Matrix projection)
        {
            // Low pass covers layers 0 and 1. Render state is set only when there is something to
            // draw.
            if (particleCounts[(int)DrawLayer.Layer0] > 0 || particleCounts[(int)DrawLayer.Layer1] > 0)
            {
                // Set the custom particle effect right before rendering
                customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
                customParticleEffect.Parameters["View"].SetValue(view);
                customParticleEffect.Parameters["Projection"].SetValue(projection);

                // Depth is off, so a later draw within a pass covers an earlier one.
                graphics.BlendState = BlendState.AlphaBlend;
                graphics.DepthStencilState = DepthStencilState.None;
                graphics.RasterizerState = RasterizerState.CullCounterClockwise;
                graphics.SamplerStates[0] = SamplerState.PointClamp;

                foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    // Layers are drawn in ascending order, so layer 1 draws over layer 0.
                    for (int j = 0; j < 2; j++)
                    {
                        if (particleCounts[j] > 0)
                        {
                            ParticleVertexDefinition[] vertexArray = vertexArrays[j];
                            int particleCount = particleCounts[j];
                            int current = 0;

                            while (particleCount > 0)
                            {
                                // Each call draws at most 2500 quads (10000 vertices). Index
                                // offset 0 is reused because indices are relative to the vertex
                                // offset current * 4. Example: 6000 quads draw as 2500, 2500 and
                                // 1000.
                                int thisVertexSetcount = particleCount > 2500 ? 2500 : particleCount;
                                particleCount -= thisVertexSetcount;

                                // The primitive count is two triangles per quad.
                                graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertexArray, current * 4, thisVertexSetcount * 4, indicies, 0, thisVertexSetcount * 2);

                                current += thisVertexSetcount;
                            }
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
            // Middle pass covers layers 2 and 3, with the same chunked drawing as DrawLow.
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
                            ParticleVertexDefinition[] vertexArray = vertexArrays[j];
                            int particleCount = particleCounts[j];
                            int current = 0;

                            while (particleCount > 0)
                            {
                                int thisVertexSetcount = particleCount > 2500 ? 2500 : particleCount;
                                particleCount -= thisVertexSetcount;

                                graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertexArray, current * 4, thisVertexSetcount * 4, indicies, 0, thisVertexSetcount * 2);

                                current += thisVertexSetcount;
                            }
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
            // High pass covers layers 4 and 5, each in a single draw call with no 2500-quad split.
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
                            ParticleVertexDefinition[] vertexArray = vertexArrays[j];
                            int vertexCount = particleCounts[j] * 4;
                            // Two triangles per quad.
                            int primitiveCount = particleCounts[j] * 2;

                            graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertexArray, 0, vertexCount, indicies, 0, primitiveCount);
                        }
                    }
                }
            }
        }
    }
}
