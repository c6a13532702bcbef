/*
 * Supplies a virtual destruction hook whose default body does nothing.
 */
namespace DungeonCrawlerLib
{
    public class BreakableEventHandler
    {
        public virtual void OnDestructionAction(object baseBreakable) { }
    }
}
