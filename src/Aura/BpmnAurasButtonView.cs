using System;
using System.Collections.Generic;
using Crainiate.ERM4;
using PrireNor.PM.UI.Logic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using PrireNor.PM.BusinessEntities.Actions;
using PrireNor.PM.BPMN;
using System.Timers;
using PrireNor.PM.UI.Shapes;

namespace PrireNor.PM.UI.Aura
{
    /// <summary>
    /// Aura icon state
    /// </summary>
    public enum EAuraIconState
    {
        /// <summary>
        /// Over marks the icon under the mouse pointer.
        /// </summary>
        Normal = 0,
        Over
    }

    /// <summary>
    /// Delegated Mouse Event handler
    /// </summary>
    public delegate void AuraIconMouseEvent(AuraIcon icon);

    /// <summary>
    /// Aura icon factory interface
    /// </summary>
    public interface IAuraIconFactory
    {
        /// <summary>
        /// The factory builds the icons shown around a given shape, or those for a given action.
        /// </summary>
        List<AuraIcon> GetAuraIcons(Shape shape);

        List<AuraIcon> GetAuraIcons(PrireNor.PM.BusinessEntities.Actions.Action type);

    }
}
