namespace DungeonCrawler
{
    class FullScreenCrawlLobbyOverlay
    {
    }
}
