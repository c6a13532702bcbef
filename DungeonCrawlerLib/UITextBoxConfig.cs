/*
 * Text box settings built on UITextConfig: a word-wrap flag, an incremental flag with a
 * letters-per-second rate, and horizontal and vertical justification. Each property simply stores
 * and returns its field, with no range checks.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace DungeonCrawlerLib
{
    public class UITextBoxConfig : UITextConfig
    {
        private bool isWordWrap;
        public bool IsWordWrap
        {
            get { return isWordWrap; }
            set { isWordWrap = value; }
        }
        private bool isIncremental;
        public bool IsIncremental
        {
            get { return isIncremental; }
            set { isIncremental = value; }
        }
        private int lettersPerSecond;
        public int LettersPerSecond
        {
            get { return lettersPerSecond; }
            set { lettersPerSecond = value; }
        }
        private HorizontalJustification horizontalTextJustification;
        /// <summary>
        /// Marked optional for XNA content, so a config that omits it leaves the enum at its zero
        /// value; the same holds for vertical justification below.
        /// </summary>
        [ContentSerializer(Optional=true)]
        public HorizontalJustification HorizontalTextJustification
        {
            get { return horizontalTextJustification; }
            set { horizontalTextJustification = value; }
        }
        private VerticalJustification verticalTextJustification;
        [ContentSerializer(Optional=true)]
        public VerticalJustification VerticalTextJustification
        {
            get { return verticalTextJustification; }
            set { verticalTextJustification = value; }
        }
    }
}
