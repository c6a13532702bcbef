/*
 * Declares a BossScript subclass whose only field is one private UI text element, which stays null
 * until assigned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace DungeonCrawler
{
    class TheBossBossScript : BossScript
    {
        private UIText statusText;
    }
}
