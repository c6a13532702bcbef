/*
 * Pairs a name with a Rectangle region, both public fields.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public class ScriptRegion
    {
        public string name;
        public Rectangle region;
    }
}
