// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>The few colours of a ribbon scheme and how they are put on the ribbon, its panels and bars.</summary>
    internal class ColorSchemes
    {
        internal Color Back;
        internal Color Panel;
        internal Color Text;

        /// <summary>
        /// This stub keeps a scheme to three colours, unlike the DotNetBar Office 2007 colour
        /// tables, which colour many more ribbon parts.
        /// </summary>
        internal static ColorSchemes Get(eOffice2007ColorScheme scheme, Color tint)
        {
            ColorSchemes s = new ColorSchemes();
            switch (scheme)
            {
                case eOffice2007ColorScheme.Black:
                    s.Back = Color.FromArgb(83, 83, 83); s.Panel = Color.FromArgb(218, 218, 218); s.Text = Color.Black;
                    break;
                case eOffice2007ColorScheme.Silver:
                    s.Back = Color.FromArgb(208, 212, 221); s.Panel = Color.FromArgb(235, 238, 242); s.Text = Color.FromArgb(76, 83, 92);
                    break;
                case eOffice2007ColorScheme.VistaGlass:
                    s.Back = Color.FromArgb(185, 209, 234); s.Panel = Color.FromArgb(241, 245, 251); s.Text = Color.FromArgb(30, 57, 91);
                    break;
                default:
                    s.Back = Color.FromArgb(191, 219, 255); s.Panel = Color.FromArgb(223, 236, 255); s.Text = Color.FromArgb(21, 66, 139);
                    break;
            }
            if (!tint.IsEmpty)
            {
                s.Back = Blend(s.Back, tint, 0.5);
                s.Panel = Blend(s.Panel, tint, 0.2);
            }
            return s;
        }

        internal static void Apply(RibbonControl ribbon, ColorSchemes scheme)
        {
            ribbon.BackColor = scheme.Back;
            foreach (Control c in ribbon.Controls)
            {
                if (c is RibbonPanel)
                {
                    c.BackColor = scheme.Panel;
                    foreach (Control bar in c.Controls) bar.ForeColor = scheme.Text;
                }
            }
            ribbon.Invalidate(true);
        }

        private static Color Blend(Color a, Color b, double f)
        {
            return Color.FromArgb((int)(a.R + (b.R - a.R) * f), (int)(a.G + (b.G - a.G) * f), (int)(a.B + (b.B - a.B) * f));
        }
    }
}
