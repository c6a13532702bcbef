/*
 * Point, Rectangle or Circle; Point is 0 and the default value.
 */
namespace DungeonCrawlerLib
{
    public enum EmitterShape
    {
        Point,
        Rectangle,
        Circle
    }
}
