/*
 * Describes a character's appearance as eight ClothingDef layers, from base body through weapon.
 * Two static presets supply ready-made looks, and CopyCharacter makes an independent instance
 * whose layers can be edited without affecting its source.
 */
namespace DungeonCrawlerLib
{
    public class CharacterDefinition
    {
        /// <summary>
        /// Presets are single shared instances with public fields, so editing one directly changes
        /// it for every user; edit a CopyCharacter result instead.
        /// </summary>
        public static CharacterDefinition testDefinition = new CharacterDefinition
        {
            baseLayer = new ClothingDef(0, 2),
            feetLayer = new ClothingDef(4, 0),
            pantsLayer = new ClothingDef(3, 5),
            topLayer = new ClothingDef(12, 1),
            hairLayer = new ClothingDef(26, 1),
            hatLayer = new ClothingDef(30, 5),
            shieldLayer = new ClothingDef(34, 3),
            weaponLayer = new ClothingDef(47, 3)
        };
        public static CharacterDefinition baseCharacter = new CharacterDefinition
        {
            
            baseLayer = new ClothingDef(0, 0),
            feetLayer = new ClothingDef(0,20),
            pantsLayer = new ClothingDef(3,1),
            topLayer = new ClothingDef(6,5),
            hairLayer = new ClothingDef(19,0),
            hatLayer = new ClothingDef(0,20),
            shieldLayer = new ClothingDef(0, 20),
            weaponLayer = new ClothingDef(0, 20)
        };
        public ClothingDef baseLayer;
        public ClothingDef feetLayer;
        public ClothingDef pantsLayer;
        public ClothingDef topLayer;
        public ClothingDef hairLayer;
        public ClothingDef hatLayer;
        public ClothingDef shieldLayer;
        public ClothingDef weaponLayer;

        /// <summary>
        /// Adds one to X and keeps Y, so testDefinition's base (0, 2) gives (1, 2); it is computed
        /// on each read and follows later changes to baseLayer.
        /// </summary>
        public ClothingDef baseLayer_Talking
        {
            get
            {
                return new ClothingDef(baseLayer.X + 1, baseLayer.Y);
            }
        }

        /// <summary>
        /// ClothingDef is a struct, so each assignment copies the value; a layer field added to the
        /// class must also be copied here, or copies keep its default.
        /// </summary>
        public CharacterDefinition CopyCharacter()
        {
            CharacterDefinition definition = new CharacterDefinition();
            definition.baseLayer = this.baseLayer;
            definition.feetLayer = this.feetLayer;
            definition.pantsLayer = this.pantsLayer;
            definition.topLayer = this.topLayer;
            definition.hairLayer = this.hairLayer;
            definition.hatLayer = this.hatLayer;
            definition.shieldLayer = this.shieldLayer;
            definition.weaponLayer = this.weaponLayer;
            return definition;
        }
    }
}
