/*
 * Value-type emitter settings: a shape, a position and two size values, each behind a pass-through
 * property with no checks.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    public struct EmitterDefinition
    {
        private EmitterShape shape;
        public EmitterShape Shape
        {
            get { return shape; }
            set { shape = value; }
        }

        private Vector2 position;
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// As a struct, a copy taken from a property or a collection is independent, so setting
        /// values on that copy leaves the stored one unchanged.
        /// </summary>
        private float radiusOrWidth;
        public float RadiusOrWidth
        {
            get { return radiusOrWidth; }
            set { radiusOrWidth = value; }
        }

        private float height;

        public float Height
        {
            get { return height; }
            set { height = value; }
        }
    }
}
