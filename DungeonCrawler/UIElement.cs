/*
 * An empty public class with no members, state or behaviour.
 */
namespace DungeonCrawler
{
    public class UIElement
    {
    }
}
