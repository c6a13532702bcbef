/*
 * Pairs an exit Point with its type; default type is Story.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct GameExit
    {
        public Point ExitPoint;
        public GameExitType ExitType;

    }
}
