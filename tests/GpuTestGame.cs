using System;
using DungeonCrawlerLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

// MonoGame keeps one game per process, and every GPU test makes its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DungeonCrawler.Tests
{
    /// <summary>
    /// A 200 x 200 game whose device the GPU tests draw with; RunOneFrame makes the device on the
    /// test's own thread.
    /// </summary>
    public class GpuTestGame : Game
    {
        public const int Size = 200;

        public GpuTestGame()
        {
            new GraphicsDeviceManager(this) { PreferredBackBufferWidth = Size, PreferredBackBufferHeight = Size };
            Content.RootDirectory = "Content";
            RunOneFrame();
            GraphicsDevice.Clear(Color.Black);
        }

        /// <summary>
        /// Pixels with (0,0) at the top-left, as the game's own projection.
        /// </summary>
        public static Matrix Projection = Matrix.CreateOrthographicOffCenter(0, Size, Size, 0, 0, 1);

        public Color[] ReadBack()
        {
            var pixels = new Color[Size * Size];
            GraphicsDevice.GetBackBufferData(pixels);
            return pixels;
        }

        public static Color At(Color[] pixels, int x, int y)
        {
            return pixels[x + y * Size];
        }

        /// <summary>
        /// The lit pixels' bounding box; empty when nothing but black was drawn.
        /// </summary>
        public static Rectangle LitArea(Color[] pixels)
        {
            int left = Size, top = Size, right = -1, bottom = -1;
            for (int i = 0; i < pixels.Length; i++)
            {
                if (pixels[i].R + pixels[i].G + pixels[i].B == 0)
                    continue;
                left = Math.Min(left, i % Size);
                right = Math.Max(right, i % Size);
                top = Math.Min(top, i / Size);
                bottom = Math.Max(bottom, i / Size);
            }
            return right < 0 ? Rectangle.Empty : new Rectangle(left, top, right - left + 1, bottom - top + 1);
        }

        /// <summary>
        /// Empties ParticleManager3's static pools, which hold emitters of earlier tests' devices.
        /// </summary>
        public static void ClearParticleManager()
        {
            ParticleManager3.emitterList.Clear();
            ParticleManager3.effectList.Clear();
            ParticleManager3.pendingEffectList.Clear();
            ParticleManager3.activeEffectList.Clear();
        }

        public static GameTime Time(double totalSeconds, double elapsedSeconds = 1 / 60.0)
        {
            return new GameTime(TimeSpan.FromSeconds(totalSeconds), TimeSpan.FromSeconds(elapsedSeconds));
        }
    }

    /// <summary>
    /// The particle system of ParticleManager3, with its live count in view.
    /// </summary>
    public class CountingParticleSystem3 : TwoDPixelParticleSystem3
    {
        public CountingParticleSystem3(int count, GpuTestGame game) : base(count, game.GraphicsDevice, game.Content) { }
        public int Count { get { return activeCount; } }
    }
}
