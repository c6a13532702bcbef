/*
 * Keeps a fixed pool of particles and draws them as quads in six layers with a custom shader.
 * GetParticle hands out free pool slots, searching round-robin. Update advances every in-use
 * particle and copies its four vertices into its layer's array, packing them from index 0 and
 * counting them per layer. DrawLow, DrawMed and DrawHigh then draw layers 0–1, 2–3 and 4–5 through
 * one shared index list. Update must run before the draws each frame, since the draws read the
 * counts that Update rebuilds.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public class TwoDPixelParticleSystem2
    {
        protected Effect customParticleEffect;
        protected GraphicsDevice graphics;

        /// <summary>
        /// Slots are created once in the constructor and reused, never reallocated.
        /// </summary>
        protected Particle2[] particleBuffer;
        /// <summary>
        /// Index where the next GetParticle search begins; starts at 0.
        /// </summary>
        protected int lastAllocatedParticle;

        /// <summary>
        /// Quads written to each of the six layers during the last Update; reset there and read by
        /// the draw methods.
        /// </summary>
        private int[] particleCounts;

        /// <summary>
        /// Indexed by layer number so UpdateParticle and the draws can select a layer; holds the
        /// same six arrays as the fields below.
        /// </summary>
        protected ParticleVertexDefinition2[][] vertexArrays;

        /// <summary>
        /// Each layer has four vertices per pool slot, so a single layer can hold every particle at
        /// once.
        /// </summary>
        protected ParticleVertexDefinition2[] verticiesLayer0;
        protected ParticleVertexDefinition2[] verticiesLayer1;
        protected ParticleVertexDefinition2[] verticiesLayer2;
        protected ParticleVertexDefinition2[] verticiesLayer3;
        protected ParticleVertexDefinition2[] verticiesLayer4;
        protected ParticleVertexDefinition2[] verticiesLayer5;
        /// <summary>
        /// Six indices per particle describe two triangles per quad; every layer lays out quads
        /// identically, so this one list serves all six.
        /// </summary>
        protected int[] indicies;


        /// <summary>
        /// Corners of a unit square centered on the origin in the XZ plane; only X and Z are used.
        /// </summary>
        private Vector3 nn = new Vector3(-0.5f, 0f, -0.5f);
        private Vector3 np = new Vector3(-0.5f, 0f, 0.5f);
        private Vector3 pn = new Vector3(0.5f, 0f, -0.5f);
        private Vector3 pp = new Vector3(0.5f, 0f, 0.5f);


        private HalfVector4 additionalInfo = new HalfVector4();

        public TwoDPixelParticleSystem2(int particleCount, GraphicsDevice graphics, ContentManager content)
        {
            customParticleEffect = content.Load<Effect>("Shaders/ParticleEffectShader2");

            particleBuffer = new Particle2[particleCount];
            // Filling every slot up front means GetParticle and Update never meet a null entry.
            for (int i = 0; i < particleBuffer.Length; i++)
                particleBuffer[i] = new Particle2();

            this.graphics = graphics;

            verticiesLayer0 = InitializeVertexArray(particleCount);
            verticiesLayer1 = InitializeVertexArray(particleCount);
            verticiesLayer2 = InitializeVertexArray(particleCount);
            verticiesLayer3 = InitializeVertexArray(particleCount);
            verticiesLayer4 = InitializeVertexArray(particleCount);
            verticiesLayer5 = InitializeVertexArray(particleCount);

            particleCounts = new int[6];

            vertexArrays = new ParticleVertexDefinition2[][]
            {
                verticiesLayer0,
                verticiesLayer1,
                verticiesLayer2,
                verticiesLayer3,
                verticiesLayer4,
                verticiesLayer5
            };

            // Example for particle 1: indices 4,5,6,6,7,4, giving triangles (4,5,6) and (6,7,4)
            // that share the 4–6 diagonal.
            indicies = new int[6 * particleCount];
            for (int i = 0; i < particleCount; i++)
            {
                indicies[i * 6] = i * 4;
                indicies[i * 6 + 1] = i * 4 + 1;
                indicies[i * 6 + 2] = i * 4 + 2;
                indicies[i * 6 + 3] = i * 4 + 2;
                indicies[i * 6 + 4] = i * 4 + 3;
                indicies[i * 6 + 5] = i * 4;
            }
        }

        /// <summary>
        /// Builds 4 × particleCount vertices whose corner offsets follow pp, np, nn, pn; the other
        /// fields are zero or black until UpdateParticle overwrites a slot.
        /// </summary>
        private ParticleVertexDefinition2[] InitializeVertexArray(int particleCount)
        {
            ParticleVertexDefinition2[] verticies = new ParticleVertexDefinition2[4 * particleCount];

            for (int i = 0; i < particleCount; i++)
            {
                // Gives pp2 (0.5, 0.5), np2 (-0.5, 0.5), nn2 (-0.5, -0.5) and pn2 (0.5, -0.5).
                Vector2 pp2 = new Vector2(pp.X, pp.Z);
                Vector2 np2 = new Vector2(np.X, np.Z);
                Vector2 nn2 = new Vector2(nn.X, nn.Z);
                Vector2 pn2 = new Vector2(pn.X, pn.Z);

                verticies[i * 4 + 0] = new ParticleVertexDefinition2(
                    Vector2.Zero, Vector2.Zero, 0, 0, 0, 0, 0, Color.Black, Color.Black, pp2, 0, new Vector2());
                verticies[i * 4 + 1] = new ParticleVertexDefinition2(
                    Vector2.Zero, Vector2.Zero, 0, 0, 0, 0, 0, Color.Black, Color.Black, np2, 0, new Vector2());
                verticies[i * 4 + 2] = new ParticleVertexDefinition2(
                    Vector2.Zero, Vector2.Zero, 0, 0, 0, 0, 0, Color.Black, Color.Black, nn2, 0, new Vector2());
                verticies[i * 4 + 3] = new ParticleVertexDefinition2(
                    Vector2.Zero, Vector2.Zero, 0, 0, 0, 0, 0, Color.Black, Color.Black, pn2, 0, new Vector2());
            }

            return verticies;
        }

        /// <summary>
        /// Tries slots starting at the last allocated index and wrapping with modulo; with 4 slots
        /// and lastAllocatedParticle 2 it checks 2, 3, 0, 1. Returns the first slot whose
        /// AllocateIfFree succeeds, or null when none does, so callers must handle null.
        /// </summary>
        public Particle2 GetParticle()
        {
            for (int i = 0; i < particleBuffer.Length; i++)
            {
                int checkParticle = (lastAllocatedParticle + i) % particleBuffer.Length;

                if (particleBuffer[checkParticle].AllocateIfFree())
                {
                    lastAllocatedParticle = checkParticle;
                    return particleBuffer[checkParticle];
                }
            }

            return null;
        }

        /// <summary>
        /// The per-layer counts are left as they are, so draws before the next Update still use the
        /// quads written last frame.
        /// </summary>
        public void ClearAllParticles()
        {
            for (int i = 0; i < particleBuffer.Length; i++)
                particleBuffer[i].Release();
        }

        /// <summary>
        /// Passes total game time in seconds rather than a per-frame delta. Layers are refilled in
        /// pool order, so within a layer quads draw in pool index order.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            int i;

            for (i = 0; i < particleCounts.Length; i++)
                particleCounts[i] = 0;

            float totalGameTime = (float)gameTime.TotalGameTime.TotalSeconds;

            for (i = 0; i < particleBuffer.Length; i++)
            {
                if (particleBuffer[i].inUse)
                {
                    UpdateParticle(totalGameTime, particleBuffer[i]);
                }
            }
        }

        private void UpdateParticle(float totalGameTime, Particle2 particle)
        {
            particle.Update(totalGameTime);

            // The particle's own Update may end it; checking again keeps an expired particle from
            // taking a quad this frame.
            if (!particle.inUse)
                return;

            ParticleVertexDefinition2[] vertices = vertexArrays[particle.Layer];
            // The next free quad in this particle's layer keeps the layer contiguous from 0, so a
            // draw needs only the count. Layer must be 0-5.
            int index = particleCounts[particle.Layer];

            // Corners are copied in vertex0 to vertex3 order, matching the index pattern 0,1,2 /
            // 2,3,0 built in the constructor.
            vertices[index * 4 + 0] = particle.vertex0;
            vertices[index * 4 + 1] = particle.vertex1;
            vertices[index * 4 + 2] = particle.vertex2;
            vertices[index * 4 + 3] = particle.vertex3;

            // At most particleBuffer.Length particles are in use, so a count never exceeds the
            // quads a layer array can hold.
            particleCounts[particle.Layer]++;
        }

        /// <summary>
        /// Returns early when layers 0 and 1 are both empty, skipping effect and device setup.
        /// Within each pass, layer 0 draws before layer 1, so layer 1 blends over it.
        /// </summary>
        public void DrawLow(GameTime gameTime, Matrix view, Matrix projection)
        {
            if (!(particleCounts[0] > 0 || particleCounts[1] > 0))
                return;
            customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
            customParticleEffect.Parameters["View"].SetValue(view);
            customParticleEffect.Parameters["Projection"].SetValue(projection);
            customParticleEffect.Parameters["GameTime"].SetValue((float)gameTime.TotalGameTime.TotalSeconds);

            graphics.BlendState = BlendState.AlphaBlend;
            // With no depth testing, overlap is decided only by draw order.
            graphics.DepthStencilState = DepthStencilState.None;
            graphics.RasterizerState = RasterizerState.CullCounterClockwise;
            graphics.SamplerStates[0] = SamplerState.PointClamp;

            foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
            {
                pass.Apply();

                for (int i = 0; i < 2; i++)
                {
                    if (particleCounts[i] > 0)
                    {
                        int startParticle = 0;
                        int particlesRemaining = particleCounts[i];

                        while (particlesRemaining > 0)
                        {
                            // Batches of at most 2000 particles, which is 8000 vertices and 4000
                            // triangles. For 4500 particles the batches are 2000, 2000 and 500,
                            // with vertex offsets 0, 8000 and 16000. The index offset stays 0
                            // because the index values are added to the vertex offset: indices
                            // 0–7999 address whichever 2000 quads begin at startParticle × 4.
                            int particlesInBatch = particlesRemaining > 2000 ? 2000 : particlesRemaining;

                            particlesRemaining -= particlesInBatch;

                            graphics.DrawUserIndexedPrimitives(
                                PrimitiveType.TriangleList,
                                vertexArrays[i],
                                startParticle * 4,
                                particlesInBatch * 4,
                                indicies,
                                0,
                                particlesInBatch * 2);

                            startParticle += particlesInBatch;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same effect parameters and device states as DrawLow, but for layers 2 and 3.
        /// </summary>
        public void DrawMed(GameTime gameTime, Matrix view, Matrix projection)
        {
            if (!(particleCounts[2] > 0 || particleCounts[3] > 0))
                return;
            customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
            customParticleEffect.Parameters["View"].SetValue(view);
            customParticleEffect.Parameters["Projection"].SetValue(projection);
            customParticleEffect.Parameters["GameTime"].SetValue((float)gameTime.TotalGameTime.TotalSeconds);

            graphics.BlendState = BlendState.AlphaBlend;
            graphics.DepthStencilState = DepthStencilState.None;
            graphics.RasterizerState = RasterizerState.CullCounterClockwise;
            graphics.SamplerStates[0] = SamplerState.PointClamp;

            foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
            {
                pass.Apply();

                for (int i = 2; i < 4; i++)
                {
                    if (particleCounts[i] > 0)
                    {
                        // UpdateParticle packs a layer's quads from index 0, so the count alone
                        // sets the range; 3 particles give 12 vertices and 6 triangles, using
                        // indices 0–17.
                        int vertexCount = particleCounts[i] * 4;
                        // Two triangles per particle. These layers draw in a single call.
                        int primitiveCount = particleCounts[i] * 2;

                        graphics.DrawUserIndexedPrimitives(
                            PrimitiveType.TriangleList,
                            vertexArrays[i],
                            0,
                            vertexCount,
                            indicies,
                            0,
                            primitiveCount);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same setup as DrawMed, but for layers 4 and 5, drawing each layer in a single
        /// call.
        /// </summary>
        public void DrawHigh(GameTime gameTime, Matrix view, Matrix projection)
        {
            if (!(particleCounts[4] > 0 || particleCounts[5] > 0))
                return;
            customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
            customParticleEffect.Parameters["View"].SetValue(view);
            customParticleEffect.Parameters["Projection"].SetValue(projection);
            customParticleEffect.Parameters["GameTime"].SetValue((float)gameTime.TotalGameTime.TotalSeconds);

            graphics.BlendState = BlendState.AlphaBlend;
            graphics.DepthStencilState = DepthStencilState.None;
            graphics.RasterizerState = RasterizerState.CullCounterClockwise;
            graphics.SamplerStates[0] = SamplerState.PointClamp;

            foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
            {
                pass.Apply();

                for (int i = 4; i < 6; i++)
                {
                    if (particleCounts[i] > 0)
                    {
                        int vertexCount = particleCounts[i] * 4;
                        int primitiveCount = particleCounts[i] * 2;

                        graphics.DrawUserIndexedPrimitives(
                            PrimitiveType.TriangleList,
                            vertexArrays[i],
                            0,
                            vertexCount,
                            indicies,
                            0,
                            primitiveCount);
                    }
                }
            }
        }
    }
}
