/*
 * Extends the UI element configuration with a texture enum value, a source rectangle, a draw
 * colour and an aspect-ratio lock for a graphic.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
	public class UIGraphicConfig : UIElementConfig
	{
		#region Fields and Constructors
		int textureEnumVal;
		Rectangle sourceRect;
		Color drawColor;
		bool lockAspectRatio;

		/// <summary>
		/// Optional = true lets serialized content omit each of these properties, leaving its
		/// default: 0, an empty rectangle, transparent black, or false.
		/// </summary>
		[ContentSerializer(Optional = true)]
		public int TextureEnumVal { get { return textureEnumVal; } set { textureEnumVal = value; } }

		[ContentSerializer(Optional = true)]
		public Rectangle SourceRect { get { return sourceRect; } set { sourceRect = value; } }

		[ContentSerializer(Optional = true)]
		public Color DrawColor { get { return drawColor; } set { drawColor = value; } }

		[ContentSerializer(Optional = true)]
		public bool LockAspectRatio { get { return lockAspectRatio; } set { lockAspectRatio = value; } }
		#endregion
	}
}
