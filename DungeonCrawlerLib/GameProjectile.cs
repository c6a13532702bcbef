/*
 * Names 53 projectile kinds numbered in declaration order, from NONE at 0 to SUICIDE_NOVA_CHARGE
 * at 52; adding a member anywhere but the end shifts every later value.
 */
namespace DungeonCrawlerLib
{
    public enum GameProjectile
    {
        /// <summary>
        /// Being 0, NONE is also what default(GameProjectile) and uninitialized fields hold.
        /// </summary>
        NONE,
        ENEMY_GREEN_BOLT,
        ENEMY_SLASH,
        ENEMY_ARROW,
        PLAYER_ARROW,
        PLAYER_SHOCKWAVE,
        PLAYER_SLASH,
        PLAYER_BLUE_BOLT,
        PLAYER_FIREBALL,
        PLAYER_CANNONBALL,
        BOSS_DELAYED_BEAM,
        BOSS_1_ATTACK_1_PREFIRE,
        BOSS_1_ATTACK_1_FIRE,
        BOSS_1_ATTACK_2_PREFIRE,
        BOSS_1_ATTACK_2_FIRE,
        CLERIC_HEALING_BOLT,
        ROGUE_MELEE_SLASH,
        PLAYER_WHIRLWIND_SLASH,
        PLAYER_FLAME_BREATH,
        PLAYER_FROST_NOVA,
        PLAYER_HEAL_NOVA,
        PLAYER_VAMPIRE_BOLT,
        BOSS_2_SMALL_FIREBALL,
        BOSS_2_SMALL_FIREPATCH,
        BOSS_2_MEDIUM_FIREBALL,
        BOSS_2_MEDIUM_FIREPATCH,
        BOSS_2_LARGE_FIREBALL,
        BOSS_2_LARGE_FIREPATCH,
        BOSS_2_MASSIVE_FIREBALL,
        BOSS_2_MASSIVE_FIREPATCH,
        HUB_WORLD_PORTAL_HACK,
        CLERIC_BOLT,
        AOE_SHOCKWAVE_64,
        SUICIDE_NOVA,
        SKELETON_ARROW,
        MONSTER_MAGIC,
        MONSTER_MAGIC_CHARGE,
        BOMBERMAN_EXPLOSION,
        BOMBERMAN_CHARGE,
        FREEZE_NOVA_CHARGE,
        FREEZE_NOVA,
        GHOUL_MANA_STEAL,
        GHOUL_LIFE_STEAL,
        SPAWN_MINION,
        SPAWN_MINION_CAST,
        CURATOR_BLAST_CHARGE,
        CURATOR_BLAST,
        CURATOR_SHIELD,
        BOSS_SLASH,
        BOSS_WHIRLWIND,
        WELLINGTON_MEDIUM_FIREPATCH,
        LEVEL_UP,
        /// <summary>
        /// The trailing comma is legal C#; new members added after this take value 53 onward.
        /// </summary>
        SUICIDE_NOVA_CHARGE,

    }
}
