/*
 * Plain settable properties describing one boss: name and character definition, ids for logic and
 * script, hit and death effects, loot and experience, blood and gut colour pairs, weapons, move
 * speed and seven Point stats. The Category attributes group the properties when an editor such as
 * a PropertyGrid shows them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System.ComponentModel;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// Holds the configuration definition to make a unique boss
    /// </summary>
    public class BossConfiguration
    {

        /// <summary>
        /// Has no Category attribute, so a property grid lists it under the default Misc group.
        /// </summary>
        public string ItemString { get; set; }

        
        [Category("Character")]
        public string Name { get; set; }
        [Category("Character")]
        public string CharacterDef { get; set; }


        
        [Category("Logic")]
        public int BossId { get; set; }
        [Category("Logic")]
        public int ScriptId { get; set; }

        
        /// <summary>
        /// Optional lets content XML omit this element; the property then keeps its default of
        /// null. OnDeathEffect is marked the same way.
        /// </summary>
        [Category("Particle Effects")]
        [ContentSerializer(Optional = true)]
        public string OnHitEffect { get; set; }
        
        [ContentSerializer(Optional = true)]
        [Category("Particle Effects")]
        public string OnDeathEffect { get; set; }

        
        [Category("Drops")]
        public int EnemiesWorthOfLoot { get; set; }
        [Category("Drops")]
        public int ExperienceGained { get; set; }

        
        [Category("Blood")]
        public Color MinBloodColor { get; set; }
        [Category("Blood")]
        public Color MaxBloodColor { get; set; }

        
        [Category("Guts")]
        public Color MinGutColor { get; set; }
        [Category("Guts")]
        public Color MaxGutColor { get; set; }

        
        [Category("Weapons")]
        public string MainWeapon { get; set; }
        [Category("Weapons")]
        public string OffHandWeapon { get; set; }

        
        [Category("Aggro/Movement")]
        public float MoveSpeed { get; set; }

        
        /// <summary>
        /// Every stat is a Point; what X and Y mean is not set by this class.
        /// </summary>
        [Category("Stats")]
        public Point Attack { get; set; }
        [Category("Stats")]
        public Point Defense { get; set; }
        [Category("Stats")]
        public Point Speed { get; set; }
        [Category("Stats")]
        public Point Luck { get; set; }
        [Category("Stats")]
        public Point Endurance { get; set; }
        [Category("Stats")]
        public Point Energy { get; set; }
        [Category("Stats")]
        public Point Haste { get; set; }
    }
}
