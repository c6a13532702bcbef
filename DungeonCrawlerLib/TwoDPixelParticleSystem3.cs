/*
 * Runs a fixed pool of particles whose quads are rebuilt every frame and drawn in six layers.
 * GetParticle hands out pooled Particle3 objects. Update drops those whose DeadTime has passed,
 * packs the four vertices of each survivor into one shared array grouped by layer, and uploads it
 * into one of two dynamic vertex buffers. DrawLow, DrawMed and DrawHigh then draw layers 0–1, 2–3
 * and 4–5 from that buffer, using the per-layer counts and offsets the last Update left, so each
 * frame must call Update before the draws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace DungeonCrawlerLib
{
    public class TwoDPixelParticleSystem3
    {
        protected Effect customParticleEffect;
        protected GraphicsDevice graphics;

        /// <summary>
        /// Pool of preallocated particles: indices below activeCount are live, and the rest are
        /// free objects that GetParticle hands out again.
        /// </summary>
        protected Particle3[] activeBuffer;
        protected int activeCount;

        protected int lastAllocatedParticle;

        /// <summary>
        /// Both are indexed by layer 0–5. During Update, particleOffsets first holds per-layer live
        /// counts and is then turned into vertex start offsets, while particleCounts is refilled as
        /// vertices are written.
        /// </summary>
        private int[] particleCounts;
        private int[] particleOffsets;
        protected ParticleVertexDefinition2[][] vertexArrays;

        /// <summary>
        /// Holds four vertices per particle for all layers, packed layer by layer; this whole array
        /// is what gets uploaded.
        /// </summary>
        protected ParticleVertexDefinition2[] bigVertexLayer;

        protected ParticleVertexDefinition2[] verticiesLayer0;
        protected ParticleVertexDefinition2[] verticiesLayer1;
        protected ParticleVertexDefinition2[] verticiesLayer2;
        protected ParticleVertexDefinition2[] verticiesLayer3;
        protected ParticleVertexDefinition2[] verticiesLayer4;
        protected ParticleVertexDefinition2[] verticiesLayer5;

        protected int[] indicies;

        DynamicVertexBuffer currentBuffer;

        private DynamicVertexBuffer dynamicParticleBuffer1;
        private DynamicVertexBuffer dynamicParticleBuffer2;

        private IndexBuffer particleIndexBuffer;

        public TwoDPixelParticleSystem3(int particleCount, GraphicsDevice graphics, ContentManager content)
        {
            customParticleEffect = content.Load<Effect>("Shaders/ParticleEffectShader2");

            activeBuffer = new Particle3[particleCount];
            activeCount = 0;

            for (int i = 0; i < activeBuffer.Length; i++)
            {
                activeBuffer[i] = new Particle3();
            }

            this.graphics = graphics;

            bigVertexLayer = InitializeVertexArray(particleCount);

            verticiesLayer0 = InitializeVertexArray(particleCount);
            verticiesLayer1 = InitializeVertexArray(particleCount);
            verticiesLayer2 = InitializeVertexArray(particleCount);
            verticiesLayer3 = InitializeVertexArray(particleCount);
            verticiesLayer4 = InitializeVertexArray(particleCount);
            verticiesLayer5 = InitializeVertexArray(particleCount);

            particleCounts = new int[6];
            particleOffsets = new int[6];

            vertexArrays = new ParticleVertexDefinition2[6][];
            vertexArrays[0] = verticiesLayer0;
            vertexArrays[1] = verticiesLayer1;
            vertexArrays[2] = verticiesLayer2;
            vertexArrays[3] = verticiesLayer3;
            vertexArrays[4] = verticiesLayer4;
            vertexArrays[5] = verticiesLayer5;

            // Six indices per particle make two triangles, (0, 1, 2) and (2, 3, 0), over its four
            // vertices; for example, particle 2 gives 8, 9, 10, 10, 11, 8.
            indicies = new int[particleCount * 6];
            for (int i = 0; i < particleCount; i++)
            {
                indicies[i * 6] = i * 4;
                indicies[(i * 6) + 1] = (i * 4) + 1;
                indicies[(i * 6) + 2] = (i * 4) + 2;

                indicies[(i * 6) + 3] = (i * 4) + 2;
                indicies[(i * 6) + 4] = (i * 4) + 3;
                indicies[(i * 6) + 5] = i * 4;
            }

            //buffers
            currentBuffer = dynamicParticleBuffer1;
            dynamicParticleBuffer1 = new DynamicVertexBuffer(graphics, typeof(ParticleVertexDefinition2), particleCount * 4, BufferUsage.WriteOnly);
            dynamicParticleBuffer2 = new DynamicVertexBuffer(graphics, typeof(ParticleVertexDefinition2), particleCount * 4, BufferUsage.WriteOnly);

            // 32-bit indices allow values up to particleCount * 4 - 1 past the 16-bit limit of
            // 65535, which more than 16384 particles would need.
            particleIndexBuffer = new IndexBuffer(graphics, IndexElementSize.ThirtyTwoBits, indicies.Length, BufferUsage.WriteOnly);
            particleIndexBuffer.SetData(indicies);
        }

        private ParticleVertexDefinition2[] InitializeVertexArray(int particleCount)
        {
            return new ParticleVertexDefinition2[particleCount * 4];
        }

        /// <summary>
        /// Returns null once every pooled particle is live. Otherwise the caller gets a reused
        /// object, possibly still holding an earlier particle's data, and it counts as live until
        /// Update finds its DeadTime reached.
        /// </summary>
        public Particle3 GetParticle()
        {
            if (activeCount < activeBuffer.Length)
            {
                return activeBuffer[activeCount++];
            }
           
            return null;
        }

        /// <summary>
        /// Only resets the live count; particle objects and vertex data stay and are reused.
        /// </summary>
        public void ClearAllParticles()
        {
            activeCount = 0;
        }

        public void Update(GameTime gameTime)
        {
            Array.Clear(particleCounts, 0, particleCounts.Length);
            Array.Clear(particleOffsets, 0, particleOffsets.Length);

            float time = (float)gameTime.TotalGameTime.TotalSeconds;

            for (int i = 0; i < activeCount; i++)
            {
                // A particle lives while its DeadTime is later than the total game time in
                // seconds.
                if (activeBuffer[i].DeadTime > time)
                {
                    particleOffsets[activeBuffer[i].Layer]++;
                }
                else
                {
                    // Swap-remove: the dead particle goes to the end of the live range, and i
                    // steps back so the swapped-in particle is tested too. Live order is not kept.
                    Particle3 temp = activeBuffer[i];
                    activeBuffer[i] = activeBuffer[activeCount - 1];
                    activeBuffer[activeCount - 1] = temp;
                    activeCount--;
                    i--;
                }
            }

            // Turns per-layer counts into vertex offsets, each layer starting after all lower
            // layers' quads; for example, counts 3, 0, 2, 1, 0, 0 give offsets 0, 12, 12, 20, 24,
            // 24.
            int currentTotal = particleOffsets[0];
            particleOffsets[0] = 0;

            for (int i = 1; i < particleOffsets.Length; i++)
            {
                int layerCount = particleOffsets[i];
                particleOffsets[i] = currentTotal * 4;
                currentTotal += layerCount;
            }

            // Runs only after the offsets are ready; particleCounts restarts at zero, so each
            // layer fills its range from the front.
            for (int i = 0; i < activeCount; i++)
            {
                BuildVerticies(activeBuffer[i]);
            }

            UpdateDynamicVertexBuffer();
        }

        /// <summary>
        /// Writes the particle's four vertices at its layer's offset plus four times the number of
        /// particles already placed in that layer. Layer must be 0–5, or the per-layer arrays
        /// throw.
        /// </summary>
        private void BuildVerticies(Particle3 particle) 
        {
            int count = particleCounts[particle.Layer];
            int offset = particleOffsets[particle.Layer];

            // The ref local writes straight into the array slot and is then re-pointed at each of
            // the next three slots.
            ref ParticleVertexDefinition2 refVert = ref bigVertexLayer[(count * 4) + offset];
            refVert = particle.vertex0;
            refVert = ref bigVertexLayer[(count * 4) + 1 + offset];
            refVert = particle.vertex1;
            refVert = ref bigVertexLayer[(count * 4) + 2 + offset];
            refVert = particle.vertex2;
            refVert = ref bigVertexLayer[(count * 4) + 3 + offset];
            refVert = particle.vertex3;

            particleCounts[particle.Layer]++;
        }

        /// <summary>
        /// Uploads the entire bigVertexLayer, including stale slots beyond the live vertices, which
        /// the draws never reach.
        /// </summary>
        private void UpdateDynamicVertexBuffer() 
        {
            // Fills the buffer not currently bound and makes it current. currentBuffer starts as
            // neither buffer, so the first call fills buffer 1, and the two alternate after that.
            if (currentBuffer == dynamicParticleBuffer1)
            {
                dynamicParticleBuffer2.SetData(bigVertexLayer);
                currentBuffer = dynamicParticleBuffer2;
            }
            else
            {
                dynamicParticleBuffer1.SetData(bigVertexLayer);
                currentBuffer = dynamicParticleBuffer1;
            }
        }

        public void DrawLow(GameTime gameTime, Matrix view, Matrix projection)
        {
            // Before the first Update all counts are zero, so nothing is drawn and currentBuffer,
            // still null then, is never bound.
            if(particleCounts[0] > 0 || particleCounts[1] > 0)
            {
                // The shader must declare World, View, Projection and GameTime for these lookups
                // to work; GameTime is passed as total seconds.
                customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
                customParticleEffect.Parameters["View"].SetValue(view);
                customParticleEffect.Parameters["Projection"].SetValue(projection);
                customParticleEffect.Parameters["GameTime"].SetValue((float)gameTime.TotalGameTime.TotalSeconds);

                graphics.BlendState = BlendState.AlphaBlend;
                // There is no depth testing, so overlap follows draw order: layers in ascending
                // order within each call, and the calls in whatever order the caller uses.
                graphics.DepthStencilState = DepthStencilState.None;
                // Triangles wound counter-clockwise on screen are culled, so the vertex order
                // inside each particle decides whether its quad shows.
                graphics.RasterizerState = RasterizerState.CullCounterClockwise;
                graphics.SamplerStates[0] = SamplerState.PointClamp;

                graphics.SetVertexBuffer(currentBuffer);
                graphics.Indices = particleIndexBuffer;

                foreach (var pass in customParticleEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    for (int i = 0; i < 2; i++)
                    {
                        if (particleCounts[i] > 0)
                        {
                            int vertexCount = particleCounts[i] * 4;
                            int primitiveCount = particleCounts[i] * 2;

                            // The base vertex particleOffsets[i] lets every layer reuse indices
                            // from 0; for example, 2 particles at offset 12 draw vertices 12–19 as
                            // 4 triangles.
                            graphics.DrawIndexedPrimitives(PrimitiveType.TriangleList, particleOffsets[i], 0, vertexCount, 0, primitiveCount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as DrawLow, for layers 2 and 3.
        /// </summary>
        public void DrawMed(GameTime gameTime, Matrix view, Matrix projection)
        {
            if (particleCounts[2] > 0 || particleCounts[3] > 0)
            {
                customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
                customParticleEffect.Parameters["View"].SetValue(view);
                customParticleEffect.Parameters["Projection"].SetValue(projection);
                customParticleEffect.Parameters["GameTime"].SetValue((float)gameTime.TotalGameTime.TotalSeconds);

                graphics.BlendState = BlendState.AlphaBlend;
                graphics.DepthStencilState = DepthStencilState.None;
                graphics.RasterizerState = RasterizerState.CullCounterClockwise;
                graphics.SamplerStates[0] = SamplerState.PointClamp;

                graphics.SetVertexBuffer(currentBuffer);
                graphics.Indices = particleIndexBuffer;

                foreach (var pass in customParticleEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    for (int i = 2; i < 4; i++)
                    {
                        if (particleCounts[i] > 0)
                        {
                            int vertexCount = particleCounts[i] * 4;
                            int primitiveCount = particleCounts[i] * 2;

                            graphics.DrawIndexedPrimitives(PrimitiveType.TriangleList, particleOffsets[i], 0, vertexCount, 0, primitiveCount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as DrawLow, for layers 4 and 5.
        /// </summary>
        public void DrawHigh(GameTime gameTime, Matrix view, Matrix projection)
        {
            if(particleCounts[4] > 0 || particleCounts[5] > 0)
            {
                customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
                customParticleEffect.Parameters["View"].SetValue(view);
                customParticleEffect.Parameters["Projection"].SetValue(projection);
                customParticleEffect.Parameters["GameTime"].SetValue((float)gameTime.TotalGameTime.TotalSeconds);

                graphics.BlendState = BlendState.AlphaBlend;
                graphics.DepthStencilState = DepthStencilState.None;
                graphics.RasterizerState = RasterizerState.CullCounterClockwise;
                graphics.SamplerStates[0] = SamplerState.PointClamp;

                graphics.SetVertexBuffer(currentBuffer);
                graphics.Indices = particleIndexBuffer;

                foreach (var pass in customParticleEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    for (int i = 4; i < 6; i++)
                    {
                        if (particleCounts[i] > 0)
                        {
                            int vertexCount = particleCounts[i] * 4;
                            int primitiveCount = particleCounts[i] * 2;

                            graphics.DrawIndexedPrimitives(PrimitiveType.TriangleList, particleOffsets[i], 0, vertexCount, 0, primitiveCount);
                        }
                    }
                }
            }
        }
    }
}
