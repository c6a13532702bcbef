/*
 * Spawn point with enemy ids, difficulties and behaviour; the arrays are references, so struct
 * copies share them and default leaves them null.
 */
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    public enum EnemySpawnBehaviour
    {
        Stand, 
        Wander
    }


    public struct EnemySpawnPoint
    {
        public Point spawnPoint;
        public int[] enemyIds;
        public GameDifficulty[] difficulties;

        public EnemySpawnBehaviour spawnBehaviour;
    }


}
