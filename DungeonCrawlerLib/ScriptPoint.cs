using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
	/// <summary>
	/// Scripting hook for Level Scripts
	/// </summary>
	public class ScriptPoint
	{
		/// <summary>
		/// Named tile position a level script can look up.
		/// </summary>
		public string name;
		public Point point;
	}
}
