/*
 * Settings for one potion item: its item string, the character classes that may use it, required
 * level, quality, potion type and sprite-sheet cell. Type and SpritePoint are Optional, so content
 * that omits them still loads and keeps default values.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
	public class PotionConfig
	{
		string itemString;
		CharacterClass applicableCharacters;
		int levelRequired;
		ItemQuality quality;

		PotionType type;
		Point spritePoint;


		public string ItemString { get { return itemString; } set { itemString = value; } }
		public CharacterClass ApplicableCharacters { get { return applicableCharacters; } set { applicableCharacters = value; } }
		public int LevelRequired { get { return levelRequired; } set { levelRequired = value; } }
		public ItemQuality Quality { get { return quality; } set { quality = value; } }
		[ContentSerializer(Optional = true)]
		public PotionType Type { get { return type; } set { type = value; } }
		[ContentSerializer(Optional = true)]
		public Point SpritePoint { get { return spritePoint; } set { spritePoint = value; } }
	}
}
