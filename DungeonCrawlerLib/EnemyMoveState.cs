/*
 * Four movement states; Stand is 0 and so the default value.
 */
namespace DungeonCrawlerLib
{
    public enum EnemyMoveState
    {
        Stand,
        ChargePlayer,
        StayAtDistance,
        FleePlayer
    }
}
