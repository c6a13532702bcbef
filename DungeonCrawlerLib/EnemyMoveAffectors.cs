/*
 * Three projectile reactions; HeavyAvoidProjectiles is 0, the default value.
 */
namespace DungeonCrawlerLib
{
    public enum EnemyMoveAffectors
    {
        HeavyAvoidProjectiles,
        MildAvoidProjectiles,
        IgnoreProjectiles
    }
}
