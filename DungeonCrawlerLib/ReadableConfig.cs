/*
 * Holds an item string, a title and a body text as plain get/set properties, with no logic of its
 * own.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
	public class ReadableConfig
	{
		string itemString;
		string title;
		string text;

		public string ItemString { get { return itemString; } set { itemString = value;  } }
		public string Title { get { return title; } set { title = value; } }
		public string Text { get { return text; } set { text = value; } }
	}
}
