/*
 * Map obstacle record: a bounding rectangle tied to an unlock story state and a tile id, with the
 * rectangle's integer centre exposed as a Vector2.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct Blockable
    {
        public Rectangle boundingRect;
        public StoryState unlockStoryState;
        public int TileId;

        public Vector2 Position
        {
            get { return new Vector2(boundingRect.Center.X, boundingRect.Center.Y); }
        }
    }
}
