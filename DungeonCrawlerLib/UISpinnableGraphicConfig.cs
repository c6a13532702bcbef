/*
 * UI element settings adding a texture selector, source rectangle, colour, aspect lock flag,
 * origin and rotation to what UIElementConfig holds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public class UISpinnableGraphicConfig : UIElementConfig
    {
        private int textureEnumVal;
        /// <summary>
        /// Optional lets content XML omit this element. Every property in this class is marked the
        /// same way, so any omitted one keeps its field default, such as 0, an empty Rectangle or a
        /// transparent black Color.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public int TextureEnumVal
        {
            get { return textureEnumVal; }
            set { textureEnumVal = value; }
        }

        private Rectangle sourceRect;
        [ContentSerializer(Optional = true)]
        public Rectangle SourceRect
        {
            get { return sourceRect; }
            set { sourceRect = value; }
        }

        private Color drawColor;
        [ContentSerializer(Optional = true)]
        public Color DrawColor
        {
            get { return drawColor; }
            set { drawColor = value; }
        }

        /// <summary>
        /// Defaults to false when absent from content, as with any bool field.
        /// </summary>
        private bool lockAspectRatio;
        [ContentSerializer(Optional = true)]
        public bool LockAspectRatio
        {
            get { return lockAspectRatio; }
            set { lockAspectRatio = value; }
        }

        private Vector2 origin;
        [ContentSerializer(Optional = true)]
        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        /// <summary>
        /// A raw float; its unit is not fixed by this class.
        /// </summary>
        private float rotation;
        [ContentSerializer(Optional = true)]
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
    }
}
