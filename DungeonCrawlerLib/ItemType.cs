namespace DungeonCrawlerLib
{
    /// <summary>
    /// Types of item
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// Armor is 0, so an unset item type reads as Armor.
        /// </summary>
        Armor,
        Weapon,
        Potion,
        Gem,
        Crafting,
        Quest
    }
}
