/*
 * Describes one UI element for loading from content: a name, a position and size as UICoordinates,
 * vertical and horizontal orientation, and a list of child configs. The child lists make the
 * configs a tree. UIPanelConfig and UITextConfig derive from it.
 */
using System.Collections.Generic;

namespace DungeonCrawlerLib
{
    public class UIElementConfig
    {
        private string elementName;

        private UICoordinate position;
        private UICoordinate size;

        private VerticalOrientation verticalOrientation;
        private HorizontalOrientation horizontalOrientation;

        //optional objects
        private List<UIElementConfig> elementConfigList;

        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        public UICoordinate Position
        {
            get { return position; }
            set { position = value; }
        }

        public UICoordinate Size
        {
            get { return size; }
            set { size = value; }
        }

        public VerticalOrientation VerticalOrientation
        {
            get { return verticalOrientation; }
            set { verticalOrientation = value; }
        }

        public HorizontalOrientation HorizontalOrientation
        {
            get { return horizontalOrientation; }
            set { horizontalOrientation = value; }
        }


        public List<UIElementConfig> ElementConfigList
        {
            get { return elementConfigList; }
            set { elementConfigList = value; }
        }

        /// <summary>
        /// Every instance, derived ones included, starts with an empty child list instead of null.
        /// </summary>
        public UIElementConfig() 
        {
            elementConfigList = new List<UIElementConfig>();
        }
    }
}
