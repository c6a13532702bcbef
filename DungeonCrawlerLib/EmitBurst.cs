/*
 * Value record of a particle count and a time, plus a public emitted flag; because it is a struct,
 * setting the flag on a copy leaves the original unchanged.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public struct EmitBurst
    {
        private int particlesToEmit;
        private TimeSpan timeToEmit;
        public bool emitted;

        public int ParticlesToEmit
        {
            get { return particlesToEmit; }
            set { particlesToEmit = value; }
        }

        public TimeSpan TimeToEmit
        {
            get { return timeToEmit; }
            set { timeToEmit = value; }
        }


    }
}
