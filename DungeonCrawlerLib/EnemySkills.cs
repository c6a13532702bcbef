/*
 * Ten enemy skill kinds numbered 0 (MeleeSkill) to 9 (GhoulLifeStealSkill) in declaration order.
 */
namespace DungeonCrawlerLib
{
    public enum EnemySkills
    {
        MeleeSkill,
        RangedSkill,
        MagicSkill,
        SuicideNovaSkill,
        TripleShotSkill,
        MonsterMagicSkill,
        FreezeNovaSkill,
        BombermanSkill,
        GhoulManaStealSkill,
        GhoulLifeStealSkill
    }
}
