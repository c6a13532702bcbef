using System.Linq;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Available types of enemy
    /// </summary>
    public enum EnemyType
    {
        /// <summary>
        /// Melee orc. Charge the player and do melee. Red. Fixed.
        /// </summary>
        MeleeOrc,

        /// <summary>
        /// Ranged orc. Keeps distance from the player, shoots if in range. Red. Fixed.
        /// </summary>
        RangedOrc,

        /// <summary>
        /// Magical orc. Keeps distance from the player, casts magic shot if in range. Red. Fixed.
        /// </summary>
        MagicOrc,

        /// <summary>
        /// Moves randomly, explodes dealing melee damage in and around itself. Looks mostly melee. Red?
        /// </summary>
        NovaCorpse,

        /// <summary>
        /// Melee skeleton, walk. Black. Fixed.
        /// </summary>
        MeleeSkeleton,

        /// <summary>
        /// Ranged skeleton, walk. Black. Fixed.
        /// </summary>
        RangedSkeleton,

        /// <summary>
        /// Triple shot skeleton, walk. Black. Fixed.
        /// </summary>
        TripleShotSkeleton,

        /// <summary>
        /// Magic goat, charge, magic. Blue. Fixed.
        /// </summary>
        MagicFeGoat,

        /// <summary>
        /// Magic goatman, charge, magic. Green. Fixed.
        /// </summary>
        MagicGoatman,

        /// <summary>
        /// Melee goat, charge, melee. Blue. Fixed.
        /// </summary>
        FeGoatMelee,

        /// <summary>
        /// Melee goatman, charge, melee. Green. Fixed.
        /// </summary>
        GoatmanMelee,

        /// <summary>
        /// Zombie, melee, run fast. Black.
        /// </summary>
        ZombieFastMelee,

        /// <summary>
        /// Slow zombie, melee, run slow. Black.
        /// </summary>
        ZombieSlowMelee,

        /// <summary>
        /// Moves randomly, explodes dealing magical damage only in a radius around itself. Black.
        /// </summary>
        OrcBomberman,

        /// <summary>
        /// Ghoul (zombie mage), walks, charge when close, cast mana stealing skill. Black/white.
        /// </summary>
        GhoulMana,

        /// <summary>
        /// Ghoul (zombie mage), walks, charge when close, cast life stealing skill. Black/red.
        /// </summary>
        GhoulLife,

        /// <summary>
        /// Green Orc Melee, charge, melee attack. Green.
        /// </summary>
        GreenOrcMelee,

        /// <summary>
        /// Ranged green Orc, keep distance, range attack. Green.
        /// </summary>
        GreenOrcRanged,

        /// <summary>
        /// Magic green Orc, keep distance, magic attack. Green.
        /// </summary>
        GreenOrcMagic,

        /// <summary>
        /// Black Orc Melee, charge, melee attack. Black.
        /// </summary>
        BlackOrcMelee,

        /// <summary>
        /// Ranged Black Orc, keep distance, range attack. Black.
        /// </summary>
        BlackOrcRanged,

        /// <summary>
        /// Magic Black Orc, keep distance, magic attack. Black.
        /// </summary>
        BlackOrcMagic
    }
}
