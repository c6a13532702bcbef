namespace DungeonCrawler
{
    class WarriorChargeSkill
    {
    }
}
