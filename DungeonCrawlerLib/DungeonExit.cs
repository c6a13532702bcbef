/*
 * Named exit rectangle with its integer centre as Position; isBossExit may be left out of content
 * files, and such entries load as false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public struct DungeonExit
    {
        public Rectangle boundingRect;
        public string exitName;
        [ContentSerializer(Optional = true)]
        public bool isBossExit;

        public Vector2 Position
        {
            get { return new Vector2(boundingRect.Center.X, boundingRect.Center.Y); }
        }
    }
}
