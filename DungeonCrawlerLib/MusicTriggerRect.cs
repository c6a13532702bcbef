/*
 * Pairs a Rectangle area with a string music cue.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct MusicTriggerRect
    {
        public Rectangle rect;
        
        public string musicCue;

      

    }

}
