/*
 * Extends UIElementConfig with text settings: the string, a font chosen by a plain int, and
 * optional colors, style, style width and a static flag. Text and FontEnumVal carry no Optional
 * marker, so content is expected to supply them; the rest may be omitted.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public class UITextConfig : UIElementConfig
    {
        private string text;
        private int fontEnumVal;

        #region Optional Values

        private Color textColor;
        private Color accentColor;
        private TextStyle textStyle;
        private int styleWidth;

        #endregion

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public int FontEnumVal
        {
            get { return fontEnumVal; }
            set { fontEnumVal = value; }
        }

        /// <summary>
        /// Omitted colors stay at the Color default, with all four channels zero, which is
        /// transparent black.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public Color TextColor
        {
            get { return textColor; }
            set { textColor = value; }
        }

        [ContentSerializer(Optional = true)]
        public Color AccentColor
        {
            get { return accentColor; }
            set { accentColor = value; }
        }

        [ContentSerializer(Optional = true)]
        public TextStyle TextStyle 
        {
            get { return textStyle; }
            set { textStyle = value; }
        }

        [ContentSerializer(Optional = true)]
        public int StyleWidth 
        {
            get { return styleWidth; }
            set { styleWidth = value; }
        }

        /// <summary>
        /// When omitted, this reads false.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public bool IsTextStatic { get; set; }
    }
}
