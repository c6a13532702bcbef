/*
 * Runs the real game for a few frames with one particle effect, then reads the back buffer. The
 * white pixel shows that the game's loop both updates and draws ParticleManager3.
 */
using DungeonCrawlerLib;
using Microsoft.Xna.Framework;
using Xunit;

namespace DungeonCrawler.Tests
{
    public class GameStartTests
    {
        /// <summary>
        /// Keeps the last frame's time so the test can call the protected Draw once more.
        /// </summary>
        private class StartedGame : DungeonCrawlerGame
        {
            private GameTime lastTime;

            protected override void Update(GameTime gameTime)
            {
                base.Update(gameTime);
                lastTime = gameTime;
            }

            public void DrawAgain()
            {
                // Draw alone does not present, so the back buffer read next holds this draw.
                Draw(lastTime);
            }
        }

        [Fact]
        public void Game_RunsTheParticleManagerInItsLoop()
        {
            // The pools are static, so emitters from earlier tests must be cleared first.
            GpuTestGame.ClearParticleManager();
            using (var game = new StartedGame())
            {
                // The first frame creates the device and runs LoadContent, setting up the particle
                // manager before the effect below is made.
                game.RunOneFrame();
                // With no emission per second, the one-particle burst is the only source, and
                // equal start and end scales keep its size fixed.
                var config = new EmitterConfiguration("start") { EmitPerSecond = 0, StartScale = 8, EndScale = 8 };
                config.BurstEmitList.Add(new EmitBurst() { ParticlesToEmit = 1 });
                ParticleEffect3 effect = ParticleManager3.CreateParticleEffect(new ParticleEffectDefinition() { emitterConfigurations = new[] { config } });
                effect.Play();
                // Puts the effect at pixel (100, 50), read below at index 100 + 50 * width.
                effect.ForceUpdatePositionAndRotation(new Vector2(100, 50), 0);

                game.RunOneFrame();
                game.RunOneFrame();
                game.DrawAgain();

                var pixels = new Color[game.GraphicsDevice.Viewport.Width * game.GraphicsDevice.Viewport.Height];
                game.GraphicsDevice.GetBackBufferData(pixels);
                Assert.Equal(Color.White, pixels[100 + 50 * game.GraphicsDevice.Viewport.Width]);
                // Pixel (0, 0) lies away from the particle and keeps the clear colour.
                Assert.Equal(Color.Black, pixels[0]);
            }
        }
    }
}
