namespace DungeonCrawlerLib
{
    /// <summary>
    /// Explicit values keep config data stable. Static kinds stay fixed relative to the player or
    /// projectile, and _NoRotate skips rotation.
    /// </summary>
    public enum ConfigEffectType
    {
        // effect is static, but follows the player
        StaticPlayer = 0,
        StaticPlayer_NoRotate = 1,
        StaticProjectile = 2,
        StaticProjectile_NoRotate = 3,
        FollowingPlayer = 4,
        FollowingProjectile = 5,
    }
}
