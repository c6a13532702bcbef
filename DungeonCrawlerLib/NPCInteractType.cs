/*
 * Five interaction kinds; None is 0 and the default value.
 */
namespace DungeonCrawlerLib
{
    public enum NPCInteractType
    {
        None,
        Dismiss,
        OpenStore,
        OpenDialog,
        OpenQuest
    }
}
