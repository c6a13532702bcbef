/*
 * Pooled 2D particle system that draws each live particle as a quad from one shared vertex array
 * grouped by layer. GetParticle moves a particle from the free list to the in-use list. Update
 * advances every in-use particle, returns finished ones to the pool, packs survivors into six
 * layer ranges and uploads them into one of two alternating dynamic buffers. DrawLow, DrawMed and
 * DrawHigh then draw layers 0-1, 2-3 and 4-5 using the counts and offsets that Update left, so
 * they belong after Update in a frame. Particle.Layer must be 0 to 5.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
	public class TwoDPixelParticleSystem_DVB_List
	{
		protected Effect customParticleEffect;
		protected GraphicsDevice graphics;

		/// <summary>
		/// A particle sits in exactly one of these lists, moving between them in GetParticle,
		/// ClearAllParticles and Update.
		/// </summary>
		protected List<Particle> freeParticles;
		protected List<Particle> inUseParticles;

		// Particles
		private int[] particleOffset;
		/// <summary>
		/// During Update, particleOffset first counts live particles per layer, then becomes each
		/// layer's first vertex index. particleCounts records how many of each layer were written,
		/// and the Draw methods read it.
		/// </summary>
		private int[] particleCounts;

		/// <summary>
		/// The array actually uploaded: four vertices per pool slot, with live particles packed by
		/// layer from index 0. Its corner heights are all 0.
		/// </summary>
		protected ParticleVertexDefinition[] bigVertexLayer;
		/// <summary>
		/// Per-layer arrays written by UpdateParticle; their corner heights rise by layer from 0.01
		/// to 0.06.
		/// </summary>
		protected ParticleVertexDefinition[][] vertexArrays;
		protected ParticleVertexDefinition[] verticiesLayer0;
		protected ParticleVertexDefinition[] verticiesLayer1;
		protected ParticleVertexDefinition[] verticiesLayer2;
		protected ParticleVertexDefinition[] verticiesLayer3;
		protected ParticleVertexDefinition[] verticiesLayer4;
		protected ParticleVertexDefinition[] verticiesLayer5;

		/// <summary>
		/// Six indices per particle, forming two triangles over its four vertices.
		/// </summary>
		protected int[] indicies;

		/// <summary>
		/// The buffer the Draw methods bind. It is the one most recently filled by
		/// UpdateDynamicVertexBuffer, while the other receives the next upload.
		/// </summary>
		private DynamicVertexBuffer currentBuffer;
		private DynamicVertexBuffer dynamicParticleBuffer1;
		private DynamicVertexBuffer dynamicParticleBuffer2;
		private IndexBuffer particleIndexBuffer;

		/// <summary>
		/// Corner offsets of a unit quad in the X-Z plane, named by the sign of X then Z;
		/// InitializeVertexArray replaces their Y with a layer height.
		/// </summary>
		private Vector3 nn = new Vector3(-0.5f, 0, -0.5f);
		private Vector3 np = new Vector3(-0.5f, 0, 0.5f);
		private Vector3 pn = new Vector3(0.5f, 0, -0.5f);
		private Vector3 pp = new Vector3(0.5f, 0, 0.5f);

		/// <summary>
		/// Scratch vector reused for each particle: scale, rotation, position X, position Y.
		/// </summary>
		Vector4 additionalInfo = new Vector4();

		enum LogState
		{
			PreInUse,
			PostInUse,
			RemoveCount,
			Time
		};

		struct LogItem
		{
			internal LogState state;
			internal int data;

			public override string ToString()
			{
				return string.Format("{0} - {1}", state, data);
			}
		}

		/// <summary>
		/// Allocates particleCount pooled particles, vertex arrays of particleCount * 4 and two
		/// matching dynamic buffers. Particles only move between the two lists, so the pool never
		/// grows and GetParticle returns null once all are in use.
		/// </summary>
		public TwoDPixelParticleSystem_DVB_List(int particleCount, GraphicsDevice graphics, Microsoft.Xna.Framework.Content.ContentManager content)
		{
			// Initialize the effect and buffers

			this.customParticleEffect = content.Load<Effect>(@"Shaders/ParticleEffectShader");

			freeParticles = new List<Particle>(particleCount);
			inUseParticles = new List<Particle>(particleCount);

			currentBuffer = dynamicParticleBuffer1;

			// Each buffer holds four vertices per particle, matching bigVertexLayer, so one
			// SetData fills it entirely.
			dynamicParticleBuffer1 = new DynamicVertexBuffer(graphics, typeof(ParticleVertexDefinition), particleCount * 4, BufferUsage.WriteOnly);
			dynamicParticleBuffer2 = new DynamicVertexBuffer(graphics, typeof(ParticleVertexDefinition), particleCount * 4, BufferUsage.WriteOnly);

			// Preallocate and enqueue the particle pool.
			for (int i = 0; i < freeParticles.Capacity; i++)
			{
				// Fills up to Capacity, which equals particleCount because the list was created
				// with that capacity.
				freeParticles.Add(new Particle());

			}


			this.graphics = graphics;

			// Initialize the particle vertices and index buffers.
			bigVertexLayer = InitializeVertexArray(particleCount, 0.0f);

			verticiesLayer0 = InitializeVertexArray(particleCount, 0.01f);
			verticiesLayer1 = InitializeVertexArray(particleCount, 0.02f);
			verticiesLayer2 = InitializeVertexArray(particleCount, 0.03f);
			verticiesLayer3 = InitializeVertexArray(particleCount, 0.04f);
			verticiesLayer4 = InitializeVertexArray(particleCount, 0.05f);
			verticiesLayer5 = InitializeVertexArray(particleCount, 0.06f);

			particleCounts = new int[6];
			particleOffset = new int[6];
			vertexArrays = new ParticleVertexDefinition[][] { verticiesLayer0, verticiesLayer1, verticiesLayer2, verticiesLayer3, verticiesLayer4, verticiesLayer5 };

			// Example: particle 1 gets indices 4,5,6,6,7,4, giving triangles (4,5,6) and (6,7,4)
			// across its quad.
			indicies = new int[6 * particleCount];

			for (int i = 0; i < particleCount; i++)
			{
				indicies[(i * 6)] = i * 4;
				indicies[(i * 6) + 1] = (i * 4) + 1;
				indicies[(i * 6) + 2] = (i * 4) + 2;
				indicies[(i * 6) + 3] = (i * 4) + 2;
				indicies[(i * 6) + 4] = (i * 4) + 3;
				indicies[(i * 6) + 5] = i * 4;
			}

			// Thirty-two-bit indices let vertex numbers exceed 65535; with four vertices per
			// particle, 16-bit indices run out past 16384 particles.
			particleIndexBuffer = new IndexBuffer(graphics, IndexElementSize.ThirtyTwoBits, indicies.Length, BufferUsage.WriteOnly);
			particleIndexBuffer.SetData(indicies);
		}

		/// <summary>
		/// Builds four black vertices per particle at the quad corners with the given Y, in the
		/// order PP, NP, NN, PN that the index pattern expects. Only Color and
		/// AdditionalInformation change later.
		/// </summary>
		private ParticleVertexDefinition[] InitializeVertexArray(int particleCount, float y)
		{
			ParticleVertexDefinition[] verticies = new ParticleVertexDefinition[particleCount * 4];

			for (int loop = 0; loop < particleCount; loop++)
			{
				Vector3 verticiesPP = new Vector3(pp.X, y, pp.Z);
				Vector3 verticiesNP = new Vector3(np.X, y, np.Z);
				Vector3 verticiesNN = new Vector3(nn.X, y, nn.Z);
				Vector3 verticiesPN = new Vector3(pn.X, y, pn.Z);

				verticies[loop * 4] = new ParticleVertexDefinition(verticiesPP, Color.Black, 1.0f, 0f, Vector2.Zero);
				verticies[loop * 4 + 1] = new ParticleVertexDefinition(verticiesNP, Color.Black, 1.0f, 0f, Vector2.Zero);
				verticies[loop * 4 + 2] = new ParticleVertexDefinition(verticiesNN, Color.Black, 1.0f, 0f, Vector2.Zero);
				verticies[loop * 4 + 3] = new ParticleVertexDefinition(verticiesPN, Color.Black, 1.0f, 0f, Vector2.Zero);
				
			}
			return verticies;
		}

		/// <summary>
		/// Returns the next usable particle. If there are none available this will return null
		/// </summary>
		/// <returns></returns>
		public Particle GetParticle()
		{
			// Takes from the end of the free list so the removal shifts no elements.
			if (freeParticles.Count > 0)
			{
				Particle newParticle = freeParticles[freeParticles.Count - 1];
				inUseParticles.Add(newParticle);
				freeParticles.RemoveAt(freeParticles.Count - 1);
				newParticle.AllocateIfFree();
				return newParticle;
				
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Clears all in-use particles in this particle system and returns them to the free list. This will release any resources used by the particles that are being cleared.
		/// </summary>
		public void ClearAllParticles()
		{
			// Release runs only here; particles that Update returns to the pool are moved without
			// it.
			for (int loop = 0; loop < inUseParticles.Count; loop++)
			{
				inUseParticles[loop].Release();
			}
			// particleCounts keeps its old values until the next Update, so a Draw call before
			// then still draws the cleared particles' vertices.
			freeParticles.AddRange(inUseParticles);
			inUseParticles.Clear();
		}
		

		/// <summary>
		/// Updates the particle system.
		/// All particles are updated on the CPU, and only in-use particles have their vertex data generated and committed to the vertex buffer
		/// </summary>
		/// <param name="gameTime">Time update</param>
		public void Update(GameTime gameTime)
		{
			// Both arrays are rebuilt from zero each frame.
			for (var loop = 0; loop < particleCounts.Length; loop++)
			{
				particleCounts[loop] = 0;
				particleOffset[loop] = 0;
			}

			var numberTimesRemoveCalled = 0;

			var frameTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

			// Removing at loop and stepping loop back revisits the particle that shifted into that
			// slot. Each survivor adds one to its layer's count in particleOffset.
			for (int loop = 0; loop < inUseParticles.Count; loop++)
			{
				inUseParticles[loop].Update(frameTime);

				if (!inUseParticles[loop].inUse)
				{
					numberTimesRemoveCalled++;
					freeParticles.Add(inUseParticles[loop]);
					
					inUseParticles.RemoveAt(loop);
					loop--;
				}
				else
				{
					particleOffset[inUseParticles[loop].Layer]++;
				}
			}

			// Turns per-layer counts into starting vertex indices. Example: counts 2, 0, 3 give
			// offsets 0, 8, 8, and the next layer starts at 20.
			var offsetCount = 0;

			for (var loop = 0; loop < particleOffset.Length; loop++)
			{
				var layerCount = particleOffset[loop];

				particleOffset[loop] = offsetCount;

				offsetCount += layerCount * 4;
			}

			// A second pass writes each survivor into its layer's range, in in-use list order;
			// BuildVerticies relies on the offsets computed above.
			for (var loop = 0; loop < inUseParticles.Count; loop++)
			{
				BuildVerticies(inUseParticles[loop]);
			}

			// Uploads the whole array every frame; vertices past the live total keep stale data
			// but fall outside every draw range.
			UpdateDynamicVertexBuffer();
		}

		/// <summary>
		/// The slot within the layer comes from particleCounts, so the nth particle of layer L
		/// fills vertices particleOffset[L] + 4n to + 4n + 3. All four vertices get the same color
		/// and packed info; corner positions stay as set at construction.
		/// </summary>
		private void BuildVerticies(Particle particle)
		{
			var offsetCounter = particleCounts[particle.Layer];

			var offset = particleOffset[particle.Layer];

			additionalInfo.X = particle.Scale;
			additionalInfo.Y = particle.Rotation;
			additionalInfo.Z = particle.Position.X;
			additionalInfo.W = particle.Position.Y;

			bigVertexLayer[(offsetCounter * 4) + offset].Color = particle.Color;
			bigVertexLayer[(offsetCounter * 4) + offset].AdditionalInformation = additionalInfo;

			bigVertexLayer[(offsetCounter * 4 + 1) + offset].Color = particle.Color;
			bigVertexLayer[(offsetCounter * 4 + 1) + offset].AdditionalInformation = additionalInfo;

			bigVertexLayer[(offsetCounter * 4 + 2) + offset].Color = particle.Color;
			bigVertexLayer[(offsetCounter * 4 + 2) + offset].AdditionalInformation = additionalInfo;

			bigVertexLayer[(offsetCounter * 4 + 3) + offset].Color = particle.Color;
			bigVertexLayer[(offsetCounter * 4 + 3) + offset].AdditionalInformation = additionalInfo;

			particleCounts[particle.Layer]++;
		}

		/// <summary>
		/// Writes into the buffer not currently bound, then makes it current for the Draw calls.
		/// </summary>
		private void UpdateDynamicVertexBuffer()
		{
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

		/// <summary>
		/// Updates one particle and, if it is still live, writes it into its own layer array at the
		/// next slot given by particleCounts, advancing that count.
		/// </summary>
		private void UpdateParticle(float gameTimeElapsed, Particle particle)
		{
			particle.Update(gameTimeElapsed);

			if (particle.inUse)
			{
				var vertexArray = vertexArrays[particle.Layer];
				var offset = particleCounts[particle.Layer];

				additionalInfo.X = particle.Scale;
				additionalInfo.Y = particle.Rotation;
				additionalInfo.Z = particle.Position.X;
				additionalInfo.W = particle.Position.Y;

				vertexArray[(offset * 4)].Color = particle.Color;
				vertexArray[(offset * 4)].AdditionalInformation = additionalInfo;

				vertexArray[(offset * 4 + 1)].Color = particle.Color;
				vertexArray[(offset * 4 + 1)].AdditionalInformation = additionalInfo;

				vertexArray[(offset * 4 + 2)].Color = particle.Color;
				vertexArray[(offset * 4 + 2)].AdditionalInformation = additionalInfo;

				vertexArray[(offset * 4 + 3)].Color = particle.Color;
				vertexArray[(offset * 4 + 3)].AdditionalInformation = additionalInfo;

				particleCounts[particle.Layer]++;

				
			}
		}

		/// <summary>
		/// Draws layers 0 and 1 with the counts and offsets from the last Update; the outer check
		/// skips all state setup when both layers are empty.
		/// </summary>
		public void DrawLow(GameTime gameTime, Matrix view, Matrix projection)
		{
			if (particleCounts[0] > 0 || particleCounts[1] > 0)
			{
				customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
				customParticleEffect.Parameters["View"].SetValue(view);
				customParticleEffect.Parameters["Projection"].SetValue(projection);

				// Depth testing is off, so the order of draw calls decides overlap; point sampling
				// keeps pixel sprites unfiltered.
				graphics.BlendState = BlendState.AlphaBlend;
				graphics.DepthStencilState = DepthStencilState.None;
				graphics.RasterizerState = RasterizerState.CullCounterClockwise;
				graphics.SamplerStates[0] = SamplerState.PointClamp;

				// Binds the buffer filled by the latest Update.
				graphics.SetVertexBuffer(currentBuffer);
				graphics.Indices = particleIndexBuffer;

				foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
				{
					pass.Apply();

					for (var loop = 0; loop < 2; loop++)
					{
						if (particleCounts[loop] <= 0) continue;
						var vertexCount = particleCounts[loop] * 4;
						var primitiveCount = particleCounts[loop] * 2;

						// The base vertex is the layer's offset, so index 0 maps to the layer's
						// first vertex. Four vertices and two triangles are drawn per particle.
						graphics.DrawIndexedPrimitives(PrimitiveType.TriangleList, particleOffset[loop], 0, vertexCount, 0, primitiveCount);
					}
				}
			}
		}

		/// <summary>
		/// Same as DrawLow, for layers 2 and 3.
		/// </summary>
		public void DrawMed(GameTime gameTime, Matrix view, Matrix projection)
		{
			if (particleCounts[2] > 0 || particleCounts[3] > 0)
			{
				customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
				customParticleEffect.Parameters["View"].SetValue(view);
				customParticleEffect.Parameters["Projection"].SetValue(projection);

				graphics.BlendState = BlendState.AlphaBlend;
				graphics.DepthStencilState = DepthStencilState.None;
				graphics.RasterizerState = RasterizerState.CullCounterClockwise;
				graphics.SamplerStates[0] = SamplerState.PointClamp;

				graphics.SetVertexBuffer(currentBuffer);
				graphics.Indices = particleIndexBuffer;

				foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
				{
					pass.Apply();

					for (var loop = 2; loop < 4; loop++)
					{
						if (particleCounts[loop] <= 0) continue;
						var vertexCount = particleCounts[loop] * 4;
						var primitiveCount = particleCounts[loop] * 2;

						graphics.DrawIndexedPrimitives(PrimitiveType.TriangleList, particleOffset[loop], 0, vertexCount, 0, primitiveCount);
					}
				}
			}
		}

		/// <summary>
		/// Same as DrawLow, for layers 4 and 5.
		/// </summary>
		public void DrawHigh(GameTime gameTime, Matrix view, Matrix projection)
		{
			if (particleCounts[4] > 0 || particleCounts[5] > 0)
			{
				customParticleEffect.Parameters["World"].SetValue(Matrix.Identity);
				customParticleEffect.Parameters["View"].SetValue(view);
				customParticleEffect.Parameters["Projection"].SetValue(projection);

				graphics.BlendState = BlendState.AlphaBlend;
				graphics.DepthStencilState = DepthStencilState.None;
				graphics.RasterizerState = RasterizerState.CullCounterClockwise;
				graphics.SamplerStates[0] = SamplerState.PointClamp;

				graphics.SetVertexBuffer(currentBuffer);
				graphics.Indices = particleIndexBuffer;

				foreach (EffectPass pass in customParticleEffect.CurrentTechnique.Passes)
				{
					pass.Apply();

					for (var loop = 4; loop < 6; loop++)
					{
						if (particleCounts[loop] <= 0) continue;
						var vertexCount = particleCounts[loop] * 4;
						var primitiveCount = particleCounts[loop] * 2;

						graphics.DrawIndexedPrimitives(PrimitiveType.TriangleList, particleOffset[loop], 0, vertexCount, 0, primitiveCount);
					}
				}
			}
		}
	}
}
