/*
 * Adds nothing to UIElementConfig, so a panel config carries only the base settings.
 */
namespace DungeonCrawlerLib
{
    public class UIPanelConfig : UIElementConfig
    {
    }
}
