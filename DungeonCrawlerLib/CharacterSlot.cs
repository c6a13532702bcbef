/*
 * Plain enum of five slot names with implicit values 0 through 4.
 */
namespace DungeonCrawlerLib
{
    public enum CharacterSlot
    {
        Head,
        Chest,
        PrimaryHand,
        SecondaryHand,
        Boots
    }
}
