namespace DungeonCrawlerLib
{
    /// <summary>
    /// A sequence of dialog entries spoken by one NPC type, valid only in certain story states.
    /// </summary>
    public class DialogScript
    {
        private DialogEntry[] dialogEntryList;
        /// <summary>
        /// The list of DialogEntries for this plot script. A plot script is considered
        /// "complete" when it has reached the end of the dialog entry list, or has never
        /// started reading from the dialog entry list.
        /// </summary>
        public DialogEntry[] DialogEntryList
        {
            get { return dialogEntryList; }
            set { dialogEntryList = value; }
        }
        private bool singleDialoger;
        /// <summary>
        /// Whether this dialog is only allowed to be at the 
        /// currentDialogEntry index of the DialogEntries array.
        /// If false, any dialog entry from the current index backward
        /// to the 0 (start of the array) can be triggered.
        /// </summary>
        public bool SingleDialoger
        {
            get { return singleDialoger; }
            set { singleDialoger = value; }
        }
        private string failoverDialogSID;
        /// <summary>
        /// When a dialog script fails and needs to default to another? Basically if the story is at a different state than the
        /// next story state required for this entry, show this dialog instead.
        /// </summary>
        public string FailoverDialogSID
        {
            get { return failoverDialogSID; }
            set { failoverDialogSID = value; }
        }
        private string dialogStringIdentifier;
        /// <summary>
        /// The type of NPC character that will
        /// be speaking these DialogEntries
        /// </summary>
        public string DialogStringIdentifier
        {
            get { return dialogStringIdentifier; }
            set { dialogStringIdentifier = value; }
        }
        private StoryState[] validStates;
        /// <summary>
        /// The states to which this plot script applies
        /// </summary>
        public StoryState[] ValidStates
        {
            get { return validStates; }
            set { validStates = value; }
        }
        /// <summary>
        /// Applied only after the whole DialogEntryList has been completed.
        /// </summary>
        private StoryState resultingStoryState;
        /// <summary>
        /// The new state of the story, if and only if the whole
        /// DialogEntryList array is completed, including the new quest
        /// and whether to display it
        /// </summary>
        public StoryState ResultingStoryState
        {
            get { return resultingStoryState; }
            set { resultingStoryState = value; }
        }
        private bool isStoryDialog;
        /// <summary>
        /// Marks a dialog script as a story dialog script, meaning it happened during a story progressing event
        /// </summary>
        public bool IsStoryDialog
        {
            get { return isStoryDialog; }
            set { isStoryDialog = value; }
        }
    }
}
