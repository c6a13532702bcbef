/*
 * Holds the content-loaded settings for generating one kind of armor, as get/set properties over
 * private fields with no logic of their own. Members marked ContentSerializer Optional may be left
 * out of the content file and then keep their type defaults. The unmarked ones, ItemString, both
 * decorator arrays, QualityRequirement and CharacterClass, are expected to be present.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public class ArmorGeneratorConfig
    {
        private string itemString;

        /// <summary>
        /// Both arrays stay null until content or a caller assigns them; nothing in this class
        /// allocates them.
        /// </summary>
        private DecoratorBuilders[] randomDecorators;
        private DecoratorBuilders[] specificDecorators;

        private string name;
        private CharacterSlot equipSlot;
        private ItemQuality qualityRequirement;
        private CharacterClass characterClass;
        private int minDecoratorCount;
        private int maxDecoratorCount;
        private Point characterSheetCoord;
        private Point itemSheetCoord;

        public string ItemString
        {
            get { return itemString; }
            set { itemString = value; }
        }

        public DecoratorBuilders[]  RandomDecorators
        {
            get { return randomDecorators; }
            set { randomDecorators = value; }
        }
        public DecoratorBuilders[] SpecificDecorators 
        {
            get { return specificDecorators; }
            set { specificDecorators = value; }
        }

        /// <summary>
        /// Left out of content, Name stays null.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// An omitted slot holds the enum's zero value.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public CharacterSlot EquipSlot 
        {
            get { return equipSlot; }
            set { equipSlot = value; }
        }
        
        public ItemQuality QualityRequirement 
        {
            get { return qualityRequirement; }
            set { qualityRequirement = value; }
        }  
        public CharacterClass CharacterClass 
        {
            get { return characterClass; }
            set { characterClass = value; }
        } 

        /// <summary>
        /// As an optional Point, an omitted range reads as (0, 0).
        /// </summary>
        [ContentSerializer(Optional = true)]
        public Point LevelRange { get; set; }

        /// <summary>
        /// Omitted counts stay 0.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public int MinDecoratorCount
        {
            get { return minDecoratorCount; }
            set { minDecoratorCount = value; }
        } 

        [ContentSerializer(Optional = true)]
        public int MaxDecoratorCount
        {
            get { return maxDecoratorCount; }
            set { maxDecoratorCount = value; }
        }

        [ContentSerializer(Optional = true)]
        public Point CharacterSheetCoord { 
            get { return characterSheetCoord; }
            set { characterSheetCoord = value; }
        }

        [ContentSerializer(Optional = true)]
        public Point ItemSheetCoord { 
            get { return itemSheetCoord; }
            set { itemSheetCoord = value; }
        }

        /// <summary>
        /// Sets nothing, so each field keeps its type default until the content reader or a caller
        /// fills it.
        /// </summary>
        public ArmorGeneratorConfig() 
        { 
        }
    }
}
