/*
 * Drives the static particle manager on a real graphics device: effects are built from
 * definitions, placed, updated and drawn, and the lit pixels read back are compared with where
 * each particle should land. Each manager test calls SetupManager first so it starts from a
 * freshly allocated pool. The last test steps a lone emitter against a counting particle system
 * instead, checking its rate, bursts, start and end times and reuse after Reset.
 */
using System;
using DungeonCrawlerLib;
using Microsoft.Xna.Framework;
using Xunit;

namespace DungeonCrawler.Tests
{
    public class ParticleEffectTests
    {
        /// <summary>
        /// ParticleManager3 is reached only through static members shared by every test, so the
        /// clear comes before setup and allocation; the pool counts asserted later assume this
        /// fresh start.
        /// </summary>
        private static void SetupManager(GpuTestGame game)
        {
            GpuTestGame.ClearParticleManager();
            ParticleManager3.SetupParticleManager(game.GraphicsDevice, game.Content);
            ParticleManager3.AllocateParticleManagerObjects();
        }

        /// <summary>
        /// One emitter that emits nothing over time and fires a single burst, with start and end
        /// scale both 6 and speed fixed at 20, so each particle is a 6-pixel square moving at a
        /// known speed.
        /// </summary>
        private static ParticleEffectDefinition BurstDefinition(int particles, int layer = 0)
        {
            var config = new EmitterConfiguration("burst") { EmitPerSecond = 0, StartScale = 6, EndScale = 6, MinSpeed = 20, MaxSpeed = 20, Layer = layer };
            config.BurstEmitList.Add(new EmitBurst() { ParticlesToEmit = particles });
            return new ParticleEffectDefinition() { emitterConfigurations = new[] { config } };
        }

        [Fact]
        public void CreatedEffect_DrawsItsParticlesNearTheEmitterInTheirLayerAndMovesThemWithTime()
        {
            using (var game = new GpuTestGame())
            {
                SetupManager(game);
                // Layer 2 is drawn by neither DrawLow nor DrawHigh, so the first read-back stays
                // empty and only Draw shows the particle.
                ParticleEffect3 effect = ParticleManager3.CreateParticleEffect(BurstDefinition(1, layer: 2));
                effect.Play();
                effect.ForceUpdatePositionAndRotation(new Vector2(100, 100), 0);

                ParticleManager3.Update(GpuTestGame.Time(1));
                ParticleManager3.DrawLow(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                ParticleManager3.DrawHigh(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                Assert.Equal(Rectangle.Empty, GpuTestGame.LitArea(game.ReadBack()));

                ParticleManager3.Draw(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                // Centred on (100, 100), the 6-pixel square starts at 100 - 3 = 97 on each axis.
                Assert.Equal(new Rectangle(97, 97, 6, 6), GpuTestGame.LitArea(game.ReadBack()));

                // Speed 20 along +Y: half a second later the particle is 10 pixels lower.
                game.GraphicsDevice.Clear(Color.Black);
                // Without the clear, the square at y 97 would still be lit and LitArea would span
                // both; after the 10-pixel move the top edge is 97 + 10 = 107.
                ParticleManager3.Update(GpuTestGame.Time(1.5));
                ParticleManager3.Draw(GpuTestGame.Time(1.5), Matrix.Identity, GpuTestGame.Projection);
                Assert.Equal(new Rectangle(97, 107, 6, 6), GpuTestGame.LitArea(game.ReadBack()));
            }
        }

        [Fact]
        public void Emitter_PlacesParticlesInsideItsShapeTurnedWithTheEffect()
        {
            using (var game = new GpuTestGame())
            {
                SetupManager(game);
                var rectangle = new EmitterConfiguration("rectangle") { EmitPerSecond = 0, Shape = EmitterShape.Rectangle, RadiusOrWidth = 40, Height = 10, MinSpeed = 0, MaxSpeed = 0 };
                rectangle.BurstEmitList.Add(new EmitBurst() { ParticlesToEmit = 400 });
                var circle = new EmitterConfiguration("circle") { EmitPerSecond = 0, Shape = EmitterShape.Circle, RadiusOrWidth = 20, MinSpeed = 0, MaxSpeed = 0 };
                circle.BurstEmitList.Add(new EmitBurst() { ParticlesToEmit = 400 });

                ParticleEffect3 effect = ParticleManager3.CreateParticleEffect(new ParticleEffectDefinition() { emitterConfigurations = new[] { rectangle } });
                effect.Play();
                // Turned a quarter turn, the 40 x 10 rectangle stands upright: 10 wide and 40 tall
                // about (100, 100).
                effect.ForceUpdatePositionAndRotation(new Vector2(100, 100), MathHelper.PiOver2);
                ParticleManager3.Update(GpuTestGame.Time(1));
                ParticleManager3.Draw(GpuTestGame.Time(1), Matrix.Identity, GpuTestGame.Projection);
                Rectangle area = GpuTestGame.LitArea(game.ReadBack());
                // The shape covers 95 to 105 across and 80 to 120 down; the box allows one pixel
                // of slack on every side, the minimum sizes show the 400 particles spread over it,
                // and the message prints the area on failure.
                Assert.True(new Rectangle(94, 79, 12, 42).Contains(area) && area.Height > 36 && area.Width > 8, area.ToString());

                game.GraphicsDevice.Clear(Color.Black);
                // The next Draw would paint the rectangle's particles again after the screen
                // clear, so the test relies on this reset removing them.
                ParticleManager3.ResetAllParticles();
                effect = ParticleManager3.CreateParticleEffect(new ParticleEffectDefinition() { emitterConfigurations = new[] { circle } });
                effect.Play();
                effect.ForceUpdatePositionAndRotation(new Vector2(100, 100), 0);
                ParticleManager3.Update(GpuTestGame.Time(2));
                ParticleManager3.Draw(GpuTestGame.Time(2), Matrix.Identity, GpuTestGame.Projection);
                Color[] pixels = game.ReadBack();
                area = GpuTestGame.LitArea(pixels);
                Assert.True(area.Width > 34 && area.Height > 34, area.ToString());
                // ReadBack is row-major with GpuTestGame.Size pixels per row, so index i is column
                // i % Size and row i / Size; the 0.5 measures from the pixel centre, allowing
                // radius 20 plus one pixel.
                for (int i = 0; i < pixels.Length; i++)
                    if (pixels[i] != Color.Black)
                        Assert.InRange(Vector2.Distance(new Vector2(i % GpuTestGame.Size + 0.5f, i / GpuTestGame.Size + 0.5f), new Vector2(100, 100)), 0, 21);
            }
        }

        [Fact]
        public void Manager_ReturnsDoneEffectsToThePoolKeepsPermanentOnesOnResetAndRunsOut()
        {
            using (var game = new GpuTestGame())
            {
                SetupManager(game);
                ParticleEffect3 done = ParticleManager3.CreateParticleEffect(BurstDefinition(1));
                done.PlayAndAutoDeactivate();
                done.Type = EffectType.Following;
                ParticleEffect3 permanent = ParticleManager3.CreateParticleEffect(BurstDefinition(1));
                permanent.IsPermanent = true;
                ParticleEffect3 plain = ParticleManager3.CreateParticleEffect(BurstDefinition(1));
                // effectList holds the effects waiting in the pool: three creations leave 997 of
                // the 1000 that the counts below add up to.
                Assert.Equal(997, ParticleManager3.effectList.Count);

                ParticleManager3.Update(GpuTestGame.Time(1));
                Assert.False(done.InUse);
                // Only the auto-deactivating effect came back after its one-particle burst; plain
                // was never played and stays taken.
                Assert.Equal(998, ParticleManager3.effectList.Count);

                ParticleManager3.ResetAllParticles();
                Assert.True(permanent.InUse);
                Assert.False(plain.InUse);
                // The reset returns plain but keeps the permanent effect: 998 + 1 = 999.
                Assert.Equal(999, ParticleManager3.effectList.Count);

                for (int i = 0; i < 999; i++)
                    Assert.NotNull(ParticleManager3.CreateParticleEffect(BurstDefinition(1)));
                // The 999 loop creations empty the pool while the permanent effect is still held,
                // so the next request gets null.
                Assert.Null(ParticleManager3.CreateParticleEffect(BurstDefinition(1)));
                // Handed out again by the loop, with the constructor's defaults.
                Assert.Equal(EffectType.Static, done.Type);
            }
        }

        [Fact]
        public void Emitter_EmitsAtItsRateFiresEachBurstOnceAndReportsWhenDone()
        {
            using (var game = new GpuTestGame())
            {
                // No manager or drawing here; the counting system's Count shows how many particles
                // the emitter took.
                var system = new CountingParticleSystem3(100, game);
                var emitter = new BaseParticleEmitter3(system, 1);
                // The rate stays at its default, ten a second; the burst of five is due at 0.5 s
                // and emission ends at 2 s.
                var config = new EmitterConfiguration("rate") { EndEmitTime = TimeSpan.FromSeconds(2) };
                config.BurstEmitList.Add(new EmitBurst() { ParticlesToEmit = 5, TimeToEmit = TimeSpan.FromSeconds(0.5) });
                emitter.UpdateConfiguration(config);

                // Ten a second: one second gives nine, the tenth interval is not yet past.
                emitter.Update(GpuTestGame.Time(1, 0.25), null);
                // After 0.25 s the intervals at 0.1 and 0.2 s have passed: two.
                Assert.Equal(2, system.Count);
                emitter.Update(GpuTestGame.Time(1, 0.75), null);
                Assert.Equal(9 + 5, system.Count);
                emitter.Update(GpuTestGame.Time(1, 0.5), null);
                // At 1.5 s the rate has given 14, the fifteenth interval not yet past, plus the
                // burst of 5 once: 19.
                Assert.Equal(19, system.Count);
                Assert.False(emitter.IsDeactivateReady());
                emitter.Update(GpuTestGame.Time(1, 0.5), null);
                Assert.True(emitter.IsDeactivateReady());

                // With no rate only bursts emit, and the emitter is done once they have fired.
                config.EmitPerSecond = 0;
                emitter.UpdateConfiguration(config);
                // After Reset the burst is due again and the emitter is not done, as the checks
                // below show.
                emitter.Reset();
                system.ClearAllParticles();
                Assert.False(emitter.IsDeactivateReady());
                emitter.Update(GpuTestGame.Time(1, 1), null);
                emitter.Update(GpuTestGame.Time(1, 1), null);
                // Two seconds of updates give exactly 5, so the burst fires once and the zero rate
                // adds nothing.
                Assert.Equal(5, system.Count);
                Assert.True(emitter.IsDeactivateReady());

                // A later start on the same pooled emitter: neither the time before the start nor
                // what the run without a rate left over comes out at once.
                config.EmitPerSecond = 10;
                config.StartEmitTime = TimeSpan.FromSeconds(1);
                config.BurstEmitList.Clear();
                emitter.UpdateConfiguration(config);
                emitter.Reset();
                system.ClearAllParticles();
                emitter.Update(GpuTestGame.Time(1, 0.95), null);
                emitter.Update(GpuTestGame.Time(1, 0.15), null);
                // The updates reach 0.95 + 0.15 = 1.1 s, 0.1 s past the start: one interval at ten
                // a second, so one particle.
                Assert.Equal(1, system.Count);
            }
        }
    }
}
