namespace DungeonCrawler
{
    class BossScript
    {
    }
}
