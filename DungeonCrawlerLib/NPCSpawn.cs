/*
 * One NPC placement: name, enable flag, point, character string, interaction with store, dialog or
 * quest ids; default leaves strings and array null.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public struct NPCSpawn
    {
        public string SpawnPointName;
        public bool Enabled;
        public Point spawnPoint;
        public string characterDefString;

        public NPCInteractType interaction;
        public int storeIdentifier;
        
        public string[] dialogSIDs;

        public int questIdentifier;

        public string npcName;


        
    }
}
