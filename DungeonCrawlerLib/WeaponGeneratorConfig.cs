/*
 * Content-loaded settings for generating an item: an item string, random and specific decorator
 * builder arrays, quality and character-class requirements, an equip slot, a level range,
 * decorator count bounds and sprite-sheet coordinates. Every property is a plain get/set with no
 * checks. Properties marked Optional may be absent from the content file and then keep their
 * default.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public class WeaponGeneratorConfig
    {
        private string itemString;
        public string ItemString
        {
            get { return itemString; }
            set { itemString = value; }
        }

        /// <summary>
        /// The decorator arrays are not created here and stay null unless content or a caller sets
        /// them.
        /// </summary>
        private DecoratorBuilders[] randomDecorators;
        public DecoratorBuilders[] RandomDecorators
        {
            get { return randomDecorators; }
            set { randomDecorators = value; }
        }

        private DecoratorBuilders[] specificDecorators;
        public DecoratorBuilders[] SpecificDecorators
        {
            get { return specificDecorators; }
            set { specificDecorators = value; }
        }

        private string name;
        [ContentSerializer(Optional = true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private CharacterSlot equipSlot;
        [ContentSerializer(Optional = true)]
        public CharacterSlot EquipSlot
        {
            get { return equipSlot; }
            set { equipSlot = value; }
        }

        private ItemQuality qualityRequirement;
        public ItemQuality QualityRequirement
        {
            get { return qualityRequirement; }
            set { qualityRequirement = value; }
        }

        /// <summary>
        /// Holds two ints in X and Y; when omitted from content, it stays (0, 0).
        /// </summary>
        [ContentSerializer(Optional = true)]
        public Point LevelRange { get; set; }

        /// <summary>
        /// Both counts default to 0 when omitted, and neither setter validates, so negatives or a
        /// minimum above the maximum are stored as given.
        /// </summary>
        private int minDecoratorCount;
        [ContentSerializer(Optional = true)]
        public int MinDecoratorCount
        {
            get { return minDecoratorCount; }
            set 
            { 
                minDecoratorCount = value; 
            }
        }

        private int maxDecoratorCount;
        [ContentSerializer(Optional=true)]
        public int MaxDecoratorCount
        {
            get { return maxDecoratorCount; }
            set 
            { 
                maxDecoratorCount = value; 
            }
        }

        private CharacterClass characterClass;
        public CharacterClass CharacterClass
        {
            get { return characterClass; }
            set { characterClass = value; }
        }

        /// <summary>
        /// The four sheet coordinates default to (0, 0) when omitted, which cannot be told apart
        /// from an explicit (0, 0).
        /// </summary>
        private Point characterSheetCoord;
        [ContentSerializer(Optional=true)]
        public Point CharacterSheetCoord
        {
            get { return characterSheetCoord; }
            set { characterSheetCoord = value; }
        }

        private Point characterSheetAnimateCoord;
        [ContentSerializer(Optional = true)]
        public Point CharacterSheetAnimateCoord
        {
            get { return characterSheetAnimateCoord; }
            set { characterSheetAnimateCoord = value; }
        }

        private Point characterSheetAnimateCenter;
        [ContentSerializer(Optional = true)]
        public Point CharacterSheetAnimateCenter
        {
            get { return characterSheetAnimateCenter; }
            set { characterSheetAnimateCenter = value; }
        }

        private Point itemSheetCoord;
        [ContentSerializer(Optional = true)]
        public Point ItemSheetCoord
        {
            get { return itemSheetCoord; }
            set { itemSheetCoord = value; }
        }
    }

    
    
}
