/*
 * Interface with Release, AllocateIfFree returning bool, and InUse property.
 */
namespace DungeonCrawlerLib
{
    public interface PooledObject
    {
        void Release();

        bool AllocateIfFree();

        bool InUse { get; }
    }
}
