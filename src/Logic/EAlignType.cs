/*
 * Six byte-backed alignment values numbered from zero: Horizontal and Vertical first, then Top,
 * Bottom, Left and Right.
 */
using PrireNor.PM.BPMN;
using PrireNor.PM.Routing;
using Crainiate.ERM4;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.UI.Controls;

namespace PrireNor.PM.UI.Logic
{
    /// <summary>
    /// Align type enumeration
    /// </summary>
    public enum EAlignType : byte
    {
        Horizontal = 0,
        Vertical,
        Top,
        Bottom,
        Left,
        Right
    }
}
