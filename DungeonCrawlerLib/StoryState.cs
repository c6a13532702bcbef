/*
 * Story progress states in declaration order, from StartGame at 0 to WinnerIsYou at 40; StartGame
 * is the default value, and inserting a member before the end shifts every later state's numeric
 * value.
 */
namespace DungeonCrawlerLib
{
    public enum StoryState
    {
        StartGame,
        GameOn,
        AutographGreet,
        Autograph,
        ChurchPriestMeeting,
        ChurchDungeonQuest,
        ChurchDungeonCleared,
        TrialRestriction,
        BanishedItemDelivery,
        WoodsmanMedicine,
        NotTheWoodsmanOne,
        NotTheWoodsmanTwo,
        CabinDungeonQuest,
        CabinDungeonCleared,
        SwampMedicine,
        TooExpensive,
        NoSale,
        DesertAdventure,
        DesertDungeonCleared,
        FishDropped,
        FishDelivery,
        FishDelivered,
        SwampDungeonQuest,
        SwampDungeonCleared,
        BanishedGift,
        InnKeepersChild,
        ShoppingErrand,
        ShoppingErrandDone,
        ChildRescue,
        DecisionIslandCleared,
        ChildSafe,
        PillarhengeDungeonQuest,
        PillarhengeDungeonCleared,
        LordWellingtonExposed,
        BackDoorGoodIdea,
        OutbuildingsDungeonQuest,
        CountessFree,
        CastleClosed,
        ChooseWellingtonFate,
        LordWellingtonDefeated,
        WinnerIsYou
    }
}
