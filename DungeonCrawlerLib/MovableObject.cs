/*
 * Interface exposing a Vector2 position and float rotation through methods.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public interface MovableObject
    {
        Vector2 GetPosition();
        float GetRotation();
    }
}
