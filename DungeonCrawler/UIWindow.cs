/*
 * Declares a UIElement subclass that keeps one private inventory overlay reference.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawler
{
    public class UIWindow : UIElement
    {
        private PlayerInventoryOverlay inventoryOverlay;
    }
}
