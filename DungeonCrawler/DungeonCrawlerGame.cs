/*
 * Hooks the static ParticleManager3 into MonoGame's loop. LoadContent gives it the graphics device
 * and content manager and then allocates its objects. Update advances it by each frame's time, and
 * Draw renders it over a black clear with an identity view and a pixel-space projection.
 */
using DungeonCrawlerLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawler
{
    /// <summary>
    /// The game loop: sets up the particle manager, then updates and draws it every frame.
    /// </summary>
    public class DungeonCrawlerGame : Game
    {
        private GraphicsDeviceManager graphics;

        public DungeonCrawlerGame()
        {
            // Made in the constructor so that GraphicsDevice exists before LoadContent runs.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            ParticleManager3.SetupParticleManager(GraphicsDevice, Content);
            ParticleManager3.AllocateParticleManagerObjects();
        }

        protected override void Update(GameTime gameTime)
        {
            ParticleManager3.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Unlit pixels read back as Color.Black, which the start test relies on.
            GraphicsDevice.Clear(Color.Black);
            // Pixels, with (0,0) at the viewport's top-left.
            Viewport viewport = GraphicsDevice.Viewport;
            Matrix projection = Matrix.CreateOrthographicOffCenter(0, viewport.Width, viewport.Height, 0, 0, 1);
            ParticleManager3.Draw(gameTime, Matrix.Identity, projection);
            base.Draw(gameTime);
        }
    }
}
