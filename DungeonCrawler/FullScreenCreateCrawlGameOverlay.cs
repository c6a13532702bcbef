/*
 * Declares a plain class with no base type. It keeps one private warrior charge skill reference,
 * which is null until assigned.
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
    class FullScreenCreateCrawlGameOverlay
    {
        private WarriorChargeSkill chargeSkill;
    }
}
