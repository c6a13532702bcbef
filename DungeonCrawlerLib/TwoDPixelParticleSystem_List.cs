/*
 * Pooled pixel-particle renderer with six draw layers. The constructor prebuilds the particle
 * pool, one fixed quad vertex array per layer and a shared index list, and GetParticle moves
 * particles from the free list into use. Each Update recycles finished particles and writes each
 * live one's colour and packed scale, rotation and position into the next quad of its layer,
 * counting quads per layer from zero. DrawLow, DrawMed and DrawHigh render layers 0–1, 2–3 and 4–5
 * from those counts, so they show what the latest Update wrote.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public class TwoDPixelParticleSystem_List
    {
        protected Effect customParticleEffect;
        protected GraphicsDevice graphics;
        /// <summary>
        /// Each particle sits in exactly one of these lists: GetParticle moves it to
        /// inUseParticles, and Update or ClearAllParticles moves it back.
        /// </summary>
        protected List<Particle> freeParticles;
        protected List<Particle> inUseParticles;
        /// <summary>
        /// Quads written this frame for each layer; Update resets them to zero, and the draw
        /// methods read them as how many quads of each layer to draw.
        /// </summary>
        int[] particleCounts;

        /// <summary>
        /// Indexed by particle Layer, so Layer must be 0 to 5; only the colour and additional
        /// information of these vertices change after construction.
        /// </summary>
        protected ParticleVertexDefinition[][] vertexArrays;
        protected ParticleVertexDefinition[] verticiesLayer0;
        protected ParticleVertexDefinition[] verticiesLayer1;
        protected ParticleVertexDefinition[] verticiesLayer2;
        protected ParticleVertexDefinition[] verticiesLayer3;
        protected ParticleVertexDefinition[] verticiesLayer4;
        protected ParticleVertexDefinition[] verticiesLayer5;


        /// <summary>
        /// Corner offsets of a unit quad in the XZ plane; InitializeVertexArray keeps their X and Z
        /// and substitutes each layer's own Y.
        /// </summary>
        Vector3 nn = new Vector3(-0.5f, 0, -0.5f), np = new Vector3(-0.5f, 0, 0.5f), pn = new Vector3(0.5f, 0, -0.5f), pp = new Vector3(0.5f, 0, 0.5f);

        /// <summary>
        /// Scratch value reused for every particle; Vector4 is a struct, so each vertex assignment
        /// stores its own copy.
        /// </summary>
        Vector4 additionalInfo = new Vector4();
        protected int[] indicies;

        struct LogItem
        {
            internal LogState state;
            internal int data;

            public override string ToString()
            {
                return string.Format("{0} - {1}",state,data);
            }
        }
        enum LogState
        {
            PreInUse,
            PostInUse,
            RemoveCount,
            Time
        }
        
        /// <summary>
        /// A negative particleCount makes the List constructor throw; zero gives an empty pool, in
        /// which case GetParticle always returns null.
        /// </summary>
        public TwoDPixelParticleSystem_List(int particleCount, GraphicsDevice graphics, ContentManager content)
        {
            customParticleEffect = content.Load<Effect>("Shaders/ParticleEffectShader");
            // The pool holds particleCount particles, so no layer outgrows its vertex array.
            freeParticles = new List<Particle>(particleCount);
            inUseParticles = new List<Particle>(particleCount);

            //prepopulate the free list
            for (int i = 0; i < freeParticles.Capacity; i++)
            {
                freeParticles.Add(new Particle());
            }
            this.graphics = graphics;
            // Each layer gets its own constant Y baked into its corners, from 0.01 for layer 0 up
            // to 0.06 for layer 5.
            verticiesLayer0 = InitializeVertexArray(particleCount,0.01f);
            verticiesLayer1 = InitializeVertexArray(particleCount, 0.02f);
            verticiesLayer2 = InitializeVertexArray(particleCount, 0.03f);
            verticiesLayer3 = InitializeVertexArray(particleCount, 0.04f);
            verticiesLayer4 = InitializeVertexArray(particleCount, 0.05f);
            verticiesLayer5 = InitializeVertexArray(particleCount, 0.06f);
            particleCounts = new int[6];
            vertexArrays = new ParticleVertexDefinition[6][]
            {
                verticiesLayer0,verticiesLayer1,verticiesLayer2,verticiesLayer3,verticiesLayer4,verticiesLayer5
            };
            indicies = new int[6 * particleCount];

            for (int i = 0; i < particleCount; i++)
            {
                // Quad i uses vertices 4i to 4i+3 as triangles (4i, 4i+1, 4i+2) and (4i+2, 4i+3,
                // 4i); for i = 1 these are 4, 5, 6 and 6, 7, 4.
                indicies[i * 6] = i * 4;
                indicies[i * 6 + 1] = i * 4 + 1;
                indicies[i * 6 + 2] = i * 4 + 2;
                indicies[i * 6 + 3] = i * 4 + 2;
                indicies[i * 6 + 4] = i * 4 + 3;
                indicies[i * 6 + 5] = i * 4;
            }
        }
        /// <summary>
        /// Builds 4 * particleCount black vertices in quad order pp, np, nn, pn, which in X and Z
        /// are (0.5, 0.5), (-0.5, 0.5), (-0.5, -0.5) and (0.5, -0.5).
        /// </summary>
        private ParticleVertexDefinition[] InitializeVertexArray(int particleCount,float y)
        {
            ParticleVertexDefinition[] vertexArray = new ParticleVertexDefinition[4 * particleCount];


            


            for (int i = 0; i < particleCount; i++)
            {
                Vector3 pp0 = new Vector3(pp.X,y, pp.Z), np0 = new Vector3(np.X,y, np.Z), nn0 = new Vector3(nn.X,y, nn.Z), pn0 = new Vector3(pn.X,y, pn.Z);
                vertexArray[i * 4] = new ParticleVertexDefinition(pp0, Color.Black, 1f, 0,Vector2.Zero);
                vertexArray[i * 4 + 1] = new ParticleVertexDefinition(np0, Color.Black,1f,0,Vector2.Zero);
                vertexArray[i * 4 + 2] = new ParticleVertexDefinition(nn0, Color.Black,1f,0,Vector2.Zero);
                vertexArray[i * 4 + 3] = new ParticleVertexDefinition(pn0, Color.Black,1f,0,Vector2.Zero);
            }
            return vertexArray;
        }

        /// <summary>
        /// Takes the last free particle so removing it from the list needs no shifting; returns
        /// null once the pool is exhausted, so callers must check for it.
        /// </summary>
        public Particle GetParticle()
        {
            if (freeParticles.Count > 0)
            {
                Particle p = freeParticles[freeParticles.Count - 1];
                inUseParticles.Add(p);
                freeParticles.RemoveAt(freeParticles.Count - 1);
                p.AllocateIfFree();
                return p;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns every in-use particle to the free list but leaves particleCounts untouched, so
        /// the draw methods still show the last Update's quads until Update runs again.
        /// </summary>
        public void ClearAllParticles()
        {
            for (int i = 0; i < inUseParticles.Count; i++)
            {
                inUseParticles[i].Release();
            }
            freeParticles.AddRange(inUseParticles);
            inUseParticles.Clear();
        }

        /// <summary>
        /// Must run before the draw methods each frame, since only this method resets and refills
        /// particleCounts and the layer vertices.
        /// </summary>
        public void Update(GameTime gameTime)
        {

            for (int i = 0; i < particleCounts.Length; i++)
                particleCounts[i] = 0;

            int freed = 0;
            float gameTimeElapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // A particle found not in use moves to the free list, and i-- makes the loop recheck
            // index i, which now holds the next particle; one that stops being in use during
            // UpdateParticle stays listed until the following Update.
            for (int i = 0; i < inUseParticles.Count; i++)
            {
                if (inUseParticles[i].inUse)
                {
                    UpdateParticle(gameTimeElapsed, inUseParticles[i]);
                }
                else
                {
                    freed++;
                    freeParticles.Add(inUseParticles[i]);
                    inUseParticles.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Writes a live particle into the next free quad of its layer.
        /// </summary>
        private void UpdateParticle(float gameTimeElapsed, Particle particle)
        {
            // Passes the seconds elapsed since the previous frame, not a total time.
            particle.Update(gameTimeElapsed);
            // Checked again so that a particle whose update cleared inUse takes no quad this
            // frame.
            if (particle.inUse)
            {
                ParticleVertexDefinition[] vertexArray = vertexArrays[particle.Layer];
                // The layer's current count is the next free quad; with two quads already written,
                // this particle fills vertices 8 to 11.
                int particleCount = particleCounts[particle.Layer];

                // Packs scale, rotation and position X and Y into all four vertices; the corner
                // positions set at construction stay fixed.
                additionalInfo.X = particle.Scale;
                additionalInfo.Y = particle.Rotation;
                additionalInfo.Z = particle.Position.X;
                additionalInfo.W = particle.Position.Y;
                
                vertexArray[particleCount * 4].Color = particle.Color;
                vertexArray[particleCount * 4].AdditionalInformation = additionalInfo;
                vertexArray[particleCount * 4 + 1].Color = particle.Color;
                vertexArray[particleCount * 4 + 1].AdditionalInformation = additionalInfo;
                vertexArray[particleCount * 4 + 2].Color = particle.Color;
                vertexArray[particleCount * 4 + 2].AdditionalInformation = additionalInfo;
                vertexArray[particleCount * 4 + 3].Color = particle.Color;
                vertexArray[particleCount * 4 + 3].AdditionalInformation = additionalInfo;
                particleCounts[particle.Layer]++;
            }
        }

        /// <summary>
        /// Draws layers 0 and 1, with the early return skipping all effect and device setup when
        /// both are empty.
        /// </summary>
        public void DrawLow(GameTime gameTime, Matrix view, Matrix projection)
        {
                if (particleCounts[0] == 0 && particleCounts[1] == 0)
                    return;
                // Tell the GraphicsDevice to render starting at the first particle in the
                // draw queue and to render the number particles determined by numSprites *
                // 2 (because there are 2 triangles in a particle)
                customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
                customParticleEffect.Parameters["View"].SetValue(view);
                customParticleEffect.Parameters["Projection"].SetValue(projection);

                // Alpha blending with the depth test off means later quads draw over earlier ones:
                // layer 1 over layer 0, and within a layer in in-use list order.
                graphics.BlendState = BlendState.AlphaBlend;
                graphics.DepthStencilState = DepthStencilState.None;
                graphics.RasterizerState = RasterizerState.CullCounterClockwise;
                graphics.SamplerStates[0] = SamplerState.PointClamp;


                foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    for (int p = 0; p < 2; p++)
                    {
                        if (particleCounts[p] > 0)
                        {
                            int start = 0;
                            int leftToRender = particleCounts[p];
                            while (leftToRender > 0)
                            {
                                // Caps each call at 2500 quads (10000 vertices, 5000 triangles);
                                // 6000 quads go out as batches of 2500, 2500 and 1000 starting at
                                // quads 0, 2500 and 5000.
                                int renderBatchSize = leftToRender > 2500 ? 2500 : leftToRender;
                                leftToRender -= renderBatchSize;

                                // The vertex offset start * 4 moves into the layer array while
                                // indices are always read from 0, so the quad-relative indices fit
                                // every batch; the third batch above uses vertex offset 20000 and
                                // 2000 triangles.
                                graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertexArrays[p], start * 4, renderBatchSize * 4, indicies, 0, renderBatchSize*2);
                                start += renderBatchSize;
                            }
                        }
                    }
                }
        }

        public void DrawMed(GameTime gameTime, Matrix view, Matrix projection)
        {
            if (particleCounts[2] == 0 && particleCounts[3] == 0)
                return;
            // Tell the GraphicsDevice to render starting at the first particle in the
            // draw queue and to render the number particles determined by numSprites *
            // 2 (because there are 2 triangles in a particle)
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
                // Same 2500-quad batching as DrawLow, over layers 2 and 3.
                for (int p = 2; p < 4; p++)
                {
                    if (particleCounts[p] > 0)
                    {
                        int start = 0;
                        int leftToRender = particleCounts[p];
                        while (leftToRender > 0)
                        {
                            int renderBatchSize = leftToRender > 2500 ? 2500 : leftToRender;
                            leftToRender -= renderBatchSize;

                            graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertexArrays[p], start * 4, renderBatchSize * 4, indicies, 0, renderBatchSize*2);
                            start += renderBatchSize;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same device and effect setup as DrawLow, over layers 4 and 5.
        /// </summary>
        public void DrawHigh(GameTime gameTime, Matrix view, Matrix projection)
        {
                if (particleCounts[4] == 0 && particleCounts[5] == 0)
                    return;
                // Tell the GraphicsDevice to render starting at the first particle in the
                // draw queue and to render the number particles determined by numSprites *
                // 2 (because there are 2 triangles in a particle)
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
                    for (int p = 4; p < 6; p++)
                    {
                        if (particleCounts[p] > 0)
                        {
                            // Unlike the other two methods, each layer goes out in one call with
                            // no 2500-quad cap, so a call can cover the whole pool.
                            int verticies = particleCounts[p] * 4;
                            int triangles = particleCounts[p] * 2;
                            graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertexArrays[p], 0, verticies, indicies, 0, triangles);
                        }
                    }

                }
        }
    }
}
