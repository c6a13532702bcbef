namespace DungeonCrawlerLib
{
    /// <summary>
    /// The six particle draw layers, matching Particle.Layer and the systems' vertex arrays.
    /// </summary>
    public enum DrawLayer
    {
        Layer0 = 0,
        Layer1 = 1,
        Layer2 = 2,
        Layer3 = 3,
        Layer4 = 4,
        Layer5 = 5
    }
}
