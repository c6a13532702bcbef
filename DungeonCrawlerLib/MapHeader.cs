/*
 * Names a map and lists generation start points; the constructor leaves the name null and the list
 * empty but non-null.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
	public class MapHeader
	{
		public string MapName;
		public int GenerationCount;
		public List<Point> GenerationStarts;

		public MapHeader()
		{
			MapName = null;
			GenerationCount = 0;
			GenerationStarts = new List<Point>();
		}
	}
}
