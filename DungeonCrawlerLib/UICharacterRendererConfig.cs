/*
 * Configuration for a UI character renderer, adding an integer Scale to what UIElementConfig
 * provides.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    public class UICharacterRendererConfig : UIElementConfig
    {
        private int scale;
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }
    }
}
