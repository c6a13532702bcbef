/*
 * Point, effect type and string id describing a map effect.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct GameMapEffect
    {
        public Point EffectPoint;
        public GameEffectType EffectType;
        public string EffectSID;


    }
}
