/*
 * Holds a level number and its rooms; the constructor starts new entries at level 0 with an empty
 * room list rather than null.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public class MetaFileEntry
    {
        public int level;
        public List<MetaFileRoom> roomList;

        public MetaFileEntry()
        {
            this.roomList = new List<MetaFileRoom>();
            this.level = 0;
        }
    }
}
