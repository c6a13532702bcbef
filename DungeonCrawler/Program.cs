/*
 * Entry point that creates the game, runs its loop until exit, then disposes it.
 */
namespace DungeonCrawler
{
    public static class Program
    {
        public static void Main()
        {
            using (var game = new DungeonCrawlerGame())
                game.Run();
        }
    }
}
