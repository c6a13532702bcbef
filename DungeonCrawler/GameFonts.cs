/*
 * Holds one public static nova skill field. The whole program shares that one reference, and it
 * stays null until some code sets it.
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
    public class GameFonts
    {
        public static EnemySuicideNovaSkill novaSkill;
    }
}
