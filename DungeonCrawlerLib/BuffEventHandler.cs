/*
 * Supplies virtual create and expire hooks whose default bodies do nothing.
 */
namespace DungeonCrawlerLib
{
    public class BuffEventHandler
    {
        public virtual void OnCreateAction(object buff) { }
        public virtual void OnExpireAction(object buff) { }
    }
}
