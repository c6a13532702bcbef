/*
 * A value type pairing an NPC line with the player's reply.
 */
namespace DungeonCrawlerLib
{
    /// <summary>
    /// Holds content for Dialogs
    /// </summary>
    public struct DialogEntry
    {
        private string npcQuery;
        public string NpcQuery
        {
            get { return npcQuery; }
            set { npcQuery = value; }
        }

        private string playerResponse;
        public string PlayerResponse
        {
            get { return playerResponse; }
            set { playerResponse = value; }
        }

        /// <summary>
        /// Example: npcQuery "Hi" and playerResponse "Bye" give "NPC: Hi - Player: Bye"; a null
        /// field shows as empty text.
        /// </summary>
        public override string ToString()
        {
            return $"NPC: {npcQuery} - Player: {playerResponse}";
        }
    }
}
