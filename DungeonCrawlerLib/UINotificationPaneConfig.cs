/*
 * UI element settings for a notification pane. This class adds three int values to what
 * UIElementConfig holds.
 */
namespace DungeonCrawlerLib
{
    public class UINotificationPaneConfig : UIElementConfig
    {
        /// <summary>
        /// Kept as a plain int; no enum conversion or range check happens in this class.
        /// </summary>
        private int fontEnumVal;
        public int FontEnumVal
        {
            get { return fontEnumVal; }
            set { fontEnumVal = value; }
        }

        private int notificationAlignment;
        public int NotificationAlignment
        {
            get { return notificationAlignment; }
            set { notificationAlignment = value; }
        }

        private int notificianTextMovement;
        public int NotificianTextMovement
        {
            get { return notificianTextMovement; }
            set { notificianTextMovement = value; }
        }
    }
}
