// Stand-in for the AlphaFormTransformer library: a small replacement written from this program's calls.

using System.Drawing;
using System.Windows.Forms;

namespace AlphaFormTransformer
{
    /// <summary>
    /// Marks an area of an AlphaFormTransformer that stays visible whatever the background image's
    /// transparency there, so that the controls placed over it show. It paints nothing: TransformForm
    /// hides it once the form's shape is made.
    /// </summary>
    public class AlphaFormMarker : Control
    {
        /// <summary>
        /// Pixels added on every side of the marker to the visible area.
        /// </summary>
        public uint FillBorder { get; set; }

        /// <summary>
        /// The visible area in the coordinates of the marker's parent.
        /// </summary>
        internal Rectangle FillBounds
        {
            get
            {
                Rectangle bounds = this.Bounds;
                bounds.Inflate((int)this.FillBorder, (int)this.FillBorder);
                return bounds;
            }
        }
    }
}
