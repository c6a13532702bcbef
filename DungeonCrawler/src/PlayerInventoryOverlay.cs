namespace DungeonCrawler
{
    class PlayerInventoryOverlay
    {
    }
}
