/*
 * Flags enum, so its values combine bitwise; All sets bits 0 to 7, which includes Enemy.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
    [FlagsAttribute]
    public enum CharacterClass
    {
        Warrior = 1,
        Mage = 2,
        Cleric = 4,
        Enemy = 128,
        All = 255
    }
}
