namespace DungeonCrawler
{
    class FullScreenSplitscreenJoinOverlay
    {
    }
}
