namespace DungeonCrawler
{
    class UIText
    {
    }
}
