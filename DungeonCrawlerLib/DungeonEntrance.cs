/*
 * Map trigger rectangle naming a target dungeon and entrance, gated by a story state; Position is
 * the rectangle's integer centre as floats.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct DungeonEntrance
    {
        public Rectangle boundingRect;
        public string dungeonName;
        public string entranceName;
        public StoryState unlockStoryState;

        public Vector2 Position
        {
            get { return new Vector2(boundingRect.Center.X, boundingRect.Center.Y); }
        }
    }
}
