/*
 * Exercises each 2D particle system variant on a real graphics device: particles are taken from a
 * fixed-size pool, given position, colour, scale, lifetime and layer, updated, and drawn through
 * the low, medium and high passes, with the read-back pixels showing which layers each pass draws.
 * Other checks cover particles ageing out or being killed and returning to the pool, GetParticle
 * giving null once the pool is empty, and ClearAllParticles.
 */
using DungeonCrawlerLib;
using Microsoft.Xna.Framework;
using Xunit;

namespace DungeonCrawler.Tests
{
    public class ParticleSystemTests
    {
        /// <summary>
        /// Fills in a pooled particle with one colour and a fixed scale of 10, so it draws as a
        /// 10-pixel square centred on its position; a null from an empty pool would fail here, so
        /// callers stay within the pool's size.
        /// </summary>
        private static void Emit(Particle particle, Vector2 position, Color color, byte layer, float lifeTime = 5)
        {
            particle.Position = position;
            particle.StartColor = particle.EndColor = color;
            particle.StartScale = particle.EndScale = 10;
            particle.LifeTime = lifeTime;
            particle.Layer = layer;
        }

        [Fact]
        public void TwoDPixelParticleSystem_DrawsEachLayerInItsOwnPassAndRunsOutWhenFull()
        {
            using (var game = new GpuTestGame())
            {
                var system = new TwoDPixelParticleSystem(2, game.GraphicsDevice, game.Content);
                Emit(system.GetParticle(), new Vector2(50, 60), Color.Red, 0);
                Emit(system.GetParticle(), new Vector2(150, 60), Color.Blue, 4);
                // Two particles fill the two-slot pool, so a third request gets null.
                Assert.Null(system.GetParticle());
                system.Update(GpuTestGame.Time(1));

                system.DrawLow(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                system.DrawMed(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                Color[] pixels = game.ReadBack();
                // Only the layer-0 red square is lit, from 50 - 5 = 45 and 60 - 5 = 55: the low
                // and medium passes skip layer 4.
                Assert.Equal(new Rectangle(45, 55, 10, 10), GpuTestGame.LitArea(pixels));
                Assert.Equal(Color.Red, GpuTestGame.At(pixels, 50, 60));

                // The screen is not cleared, so only the pixel under the layer-4 blue particle is
                // checked after the high pass.
                system.DrawHigh(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                Assert.Equal(Color.Blue, GpuTestGame.At(game.ReadBack(), 150, 60));
            }
        }

        [Fact]
        public void TwoDPixelParticleSystem2_MovesParticlesOnTheGpuFromTheirStartValues()
        {
            using (var game = new GpuTestGame())
            {
                var system = new TwoDPixelParticleSystem2(10, game.GraphicsDevice, game.Content);
                Particle2 particle = system.GetParticle();
                particle.Position = new Vector2(40, 100);
                particle.Velocity = new Vector2(20, 0);
                particle.StartColor = Color.Lime;
                particle.EndColor = Color.Lime;
                particle.StartScale = 4;
                particle.EndScale = 12;
                particle.createTime = 1;
                particle.LifeTime = 2;
                particle.Layer = 2;
                // The draw below shows the particle where the GPU places it from these values, so
                // this call comes after every field is set.
                particle.SetParticleValues();

                system.Update(GpuTestGame.Time(2));
                // At time 2 the particle is one second past createTime 1, so its centre is at x 60
                // and its scale 8, spanning 56 to 63 and 96 to 103; DrawMed is the pass that draws
                // layer 2.
                system.DrawMed(GpuTestGame.Time(2), Matrix.Identity, GpuTestGame.Projection);

                // One second old: moved 20 pixels and halfway from scale 4 to 12.
                Assert.Equal(new Rectangle(56, 96, 8, 8), GpuTestGame.LitArea(game.ReadBack()));

                system.Update(GpuTestGame.Time(3.5));
                // At 3.5 the age is 3.5 - 1 = 2.5 s, past LifeTime 2, so the update freed it and
                // the pool hands the same object out next.
                Assert.Same(particle, system.GetParticle());
            }
        }

        [Fact]
        public void TwoDPixelParticleSystem3_PacksLayersAndFreesDeadParticles()
        {
            using (var game = new GpuTestGame())
            {
                // Count here is the number of particles in use.
                var system = new CountingParticleSystem3(3, game);
                Particle3 low = system.GetParticle();
                low.Layer = 1;
                low.DeadTime = 10;
                low.SetParticleValues(Vector2.Zero, Vector2.Zero, 0, 10, 0, 6, 6, Color.Red, Color.Red, 0, new Vector2(30, 30));
                Particle3 high = system.GetParticle();
                high.Layer = 5;
                high.DeadTime = 10;
                high.SetParticleValues(Vector2.Zero, Vector2.Zero, 0, 10, 0, 6, 6, Color.Blue, Color.Blue, 0, new Vector2(170, 170));
                // The third particle only gets DeadTime 0.5, so the update at time 1 passes it,
                // frees its slot and leaves Count at 2.
                Particle3 dead = system.GetParticle();
                dead.DeadTime = 0.5f;
                Assert.Null(system.GetParticle());

                system.Update(GpuTestGame.Time(1));
                Assert.Equal(2, system.Count);
                system.DrawHigh(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                // The high pass draws only layer 5: the blue square centred at (170, 170) spans
                // 167 to 172.
                Assert.Equal(new Rectangle(167, 167, 6, 6), GpuTestGame.LitArea(game.ReadBack()));
                system.DrawLow(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                Assert.Equal(Color.Red, GpuTestGame.At(game.ReadBack(), 30, 30));

                // The killed particle's slot can be handed out again, and clearing then drops
                // Count to zero.
                Assert.NotNull(system.GetParticle());
                system.ClearAllParticles();
                Assert.Equal(0, system.Count);
            }
        }

        [Fact]
        public void TwoDPixelParticleSystem_List_AgesParticlesAndReturnsThemToThePool()
        {
            using (var game = new GpuTestGame())
            {
                var system = new TwoDPixelParticleSystem_List(2, game.GraphicsDevice, game.Content);
                Emit(system.GetParticle(), new Vector2(50, 50), Color.Red, 0, lifeTime: 0.5f);
                Emit(system.GetParticle(), new Vector2(150, 50), Color.Blue, 1, lifeTime: 2);
                // The first update's one second passes the red particle's 0.5 s lifetime but not
                // the blue one's 2 s.
                system.Update(GpuTestGame.Time(1, 1));
                system.Update(GpuTestGame.Time(1, 0));
                system.DrawLow(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);

                Color[] pixels = game.ReadBack();
                Assert.Equal(Color.Black, GpuTestGame.At(pixels, 50, 50));
                // This system's low pass draws layer 1, and the aged red particle no longer
                // appears.
                Assert.Equal(Color.Blue, GpuTestGame.At(pixels, 150, 50));

                // The pool holds particleCount particles, the aged one back among them.
                int handedOut = 0;
                while (system.GetParticle() != null)
                    handedOut++;
                Assert.Equal(1, handedOut);
            }
        }

        [Fact]
        public void TwoDPixelParticleSystem_List_2_DrawsOnlyTheLayersOfEachPassUpToAFullLayer()
        {
            using (var game = new GpuTestGame())
            {
                var system = new TwoDPixelParticleSystem_List_2(4, game.GraphicsDevice, game.Content);
                Emit(system.GetParticle(), new Vector2(50, 50), Color.Red, 0);
                Emit(system.GetParticle(), new Vector2(100, 100), Color.Lime, 3);
                Emit(system.GetParticle(), new Vector2(120, 100), Color.Lime, 3);
                Emit(system.GetParticle(), new Vector2(150, 150), Color.Blue, 5);
                system.Update(GpuTestGame.Time(1));

                system.DrawMed(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                // Only the two layer-3 squares are lit: 95 to 125 across and 95 to 105 down, so 30
                // x 10.
                Assert.Equal(new Rectangle(95, 95, 30, 10), GpuTestGame.LitArea(game.ReadBack()));

                system.ClearAllParticles();
                system.Update(GpuTestGame.Time(1));
                game.GraphicsDevice.Clear(Color.Black);
                system.DrawLow(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                system.DrawHigh(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                // After ClearAllParticles and an update, neither the low nor the high pass draws
                // anything.
                Assert.Equal(Rectangle.Empty, GpuTestGame.LitArea(game.ReadBack()));

                // The whole pool on one layer still fits its vertex array.
                for (Particle particle; (particle = system.GetParticle()) != null; )
                    Emit(particle, new Vector2(50, 50), Color.Red, 0);
                // The test passes if this update completes with all four particles on layer 0.
                system.Update(GpuTestGame.Time(1));
            }
        }

        [Fact]
        public void TwoDPixelParticleSystem_DVB_List_DrawsEachLayerFromItsOffsetInTheBuffer()
        {
            using (var game = new GpuTestGame())
            {
                var system = new TwoDPixelParticleSystem_DVB_List(10, game.GraphicsDevice, game.Content);
                // Particles are emitted out of layer order, so each pass must find its layers by
                // their place in the buffer, not by emission order.
                Emit(system.GetParticle(), new Vector2(150, 150), Color.Blue, 4);
                Emit(system.GetParticle(), new Vector2(50, 50), Color.Red, 0);
                Emit(system.GetParticle(), new Vector2(60, 150), Color.Lime, 1);
                system.Update(GpuTestGame.Time(1));

                system.DrawHigh(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                Assert.Equal(new Rectangle(145, 145, 10, 10), GpuTestGame.LitArea(game.ReadBack()));

                system.DrawLow(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                Color[] pixels = game.ReadBack();
                Assert.Equal(Color.Red, GpuTestGame.At(pixels, 50, 50));
                // Layers 0 and 1 both come from the low pass; the blue square still on screen does
                // not touch these pixels.
                Assert.Equal(Color.Lime, GpuTestGame.At(pixels, 60, 150));
            }
        }
    }
}
