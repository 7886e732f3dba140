// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Rendering
{
    /// <summary>Applies predefined ribbon colour schemes.</summary>
    public static class RibbonPredefinedColorSchemes
    {
        /// <summary>Recolours every ribbon in the control (and the control itself) from a scheme tinted with a colour.</summary>
        public static void ChangeOffice2007ColorTable(Control control, eOffice2007ColorScheme scheme, Color baseColor)
        {
            RibbonControl ribbon = control as RibbonControl;
            if (ribbon != null)
            {
                ColorSchemes.Apply(ribbon, ColorSchemes.Get(scheme, baseColor));
            }
            foreach (Control child in control.Controls)
            {
                ChangeOffice2007ColorTable(child, scheme, baseColor);
            }
        }
    }
}
