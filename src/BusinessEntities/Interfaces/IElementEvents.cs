using System;

using PrireNor.PM.BusinessEntities.EventArgs;

namespace PrireNor.PM.BusinessEntities.Interfaces
{
    /// <summary>
    /// Requests on one element's properties.
    /// </summary>
    public interface IElementEvents
    {
        /// <summary>
        /// Asks to change an element's properties (the arguments carry the changed copy).
        /// </summary>
        event EventHandler<GraphicalElementEventArgs> ChangingElementProperties;
    }
}
