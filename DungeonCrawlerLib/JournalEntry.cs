/*
 * Holds one journal record as four freely settable values (a string identifier, a title, a body
 * text and a StoryState), each passed straight through to its backing field without checks.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public class JournalEntry
    {
        #region - Properties -
        private string journalEntryStringIdentifier;
        public string JournalEntryStringIdentifier
        {
            get { return journalEntryStringIdentifier; }
            set { journalEntryStringIdentifier = value; }
        }

        private string journalTitle;
        public string JournalTitle
        {
            get { return journalTitle; }
            set { journalTitle = value; }
        }

        private string journalText;
        public string JournalText
        {
            get { return journalText; }
            set { journalText = value; }
        }

        private StoryState storyState;
        public StoryState StoryState
        {
            get { return storyState; }
            set { storyState = value; }
        }
        #endregion

        /// <summary>
        /// Sets nothing, so the three strings start as null and storyState starts at its type's
        /// default until assigned.
        /// </summary>
        public JournalEntry()
        {

        }
    }
}
