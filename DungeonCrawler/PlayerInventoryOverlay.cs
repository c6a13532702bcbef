/*
 * An empty class with no members, state or behaviour.
 */
namespace DungeonCrawler
{
    class PlayerInventoryOverlay
    {
    }
}
