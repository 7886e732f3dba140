using System;
using System.Drawing;
using PrireNor.PM.BPMN;

namespace PrireNor.PM.UI.Aura
{
    /// <summary>
    /// Brose aura icon
    /// </summary>
    public class BrowseAuraIcon : AuraIcon
    {
        /// <summary>
        /// Icon type
        /// </summary>
        private ActionType iconType;

        /// <summary>
        /// Brose aura icon constructor
        /// </summary>
        /// <param name="actionType">Action type</param>
        public BrowseAuraIcon(ActionType actionType)
            : this(actionType, null)
        { }

        /// <summary>
        /// Brose aura icon constructor
        /// </summary>
        /// <param name="actionType">Action type</param>
        /// <param name="image">The image</param>
        public BrowseAuraIcon(ActionType actionType, Image image)
            : base(image)
        {
            // The action type is kept as given; the image, which may be null through the
            // one-argument constructor, goes to the base icon.
            this.iconType = actionType;
        }

        /// <summary>
        /// Getter/Setter for icon type
        /// </summary>
        public virtual ActionType IconType
        {
            get { return iconType; }
            set { iconType = value; }
        }
    }
}
