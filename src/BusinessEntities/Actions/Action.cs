using System;

using PrireNor.PM.BPMN;
using PrireNor.PM.CustomProperties;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.Actions
{
    /// <summary>
    /// What browsing an element offers: a file, a text, an image or a link to open.
    /// </summary>
    [Serializable]
    public class Action
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id of the element the action belongs to.
        /// </summary>
        public Object ElementId { get; set; }

        /// <summary>
        /// Gets or sets the kind of action.
        /// </summary>
        public ActionType Type { get; set; }

        /// <summary>
        /// Gets or sets the custom property the action shows; when set, <see cref="DisplayName"/>
        /// is what is opened.
        /// </summary>
        public CustomProperty CustomProperty { get; set; }

        /// <summary>
        /// Gets or sets the text shown for the action.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the content opened by the action (a path or a URL).
        /// </summary>
        public string Content { get; set; }

        #endregion
    }
}
