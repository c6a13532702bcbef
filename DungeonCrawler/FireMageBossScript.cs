/*
 * Declares a BossScript subclass whose only state is three private overlay references, which start
 * as null until assigned.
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
    class FireMageBossScript : BossScript
    {
        private FullScreenCrawlLobbyOverlay currentState;
        /// <summary>
        /// The two join overlays are separate fields of one type, so each keeps its own reference.
        /// </summary>
        private FullScreenSplitscreenJoinOverlay firstJoinOverlay;
        private FullScreenSplitscreenJoinOverlay secondJoinOverlay;
    }
}
