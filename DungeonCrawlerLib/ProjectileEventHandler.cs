/*
 * Base for projectile callbacks: every virtual hook does nothing, so subclasses override only the
 * events they need; characters and projectiles arrive as untyped objects.
 */
namespace DungeonCrawlerLib
{
    public class ProjectileEventHandler
    {
        public virtual void OnExpireAction(object baseProjectile)
        { }

        public virtual void OnDamageCharacter(object character, object baseProjectile,int damageDone)
        {
        }

        public virtual void OnReplenishCharacter(object character, object baseProjectile, int energyReplenished)
        { }
    }
}
