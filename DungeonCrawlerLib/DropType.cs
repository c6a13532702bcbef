/*
 * Three drop kinds; Item is 0 and so the default value.
 */
namespace DungeonCrawlerLib
{
    public enum DropType
    {
        Item,
        Gold,
        QuestItem
    }
}
