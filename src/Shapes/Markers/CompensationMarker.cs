using Crainiate.ERM4;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrireNor.PM.UI.Shapes.Markers
{
	/// <summary>
	/// Summary description for CompensationMarker.
	/// </summary>
	public class CompensationMarker : ActivityMarker
	{
        /// <summary>
        /// Built lazily from the current Width and Height, so it must be dropped whenever the size
        /// changes.
        /// </summary>
        private GraphicsPath markerPath;

		public CompensationMarker()
		{
            BorderWidth = 2.0f;
            Size = new SizeF(20.0f, 16.0f);
		}

        protected GraphicsPath MarkerPath
        {
            get
            {
                if (markerPath == null)
                {
                    markerPath = new GraphicsPath();
                    // One left-pointing triangle filling the left half: tip at mid-height, upright
                    // edge one unit inside the centre line. At the default 20x16 the tip is (1,8)
                    // and the upright runs from (9,1) to (9,15).
                    markerPath.AddLine(1.0f, Height / 2, Width / 2 - 1.0f, 1.0f);
                    markerPath.AddLine(Width / 2 - 1.0f, 1.0f, Width / 2 - 1.0f, Height - 1.0f);
                    markerPath.CloseFigure();
                }

                return markerPath;
            }
        }

        /// <summary>
        /// Dispose and clear the cached path so the next Render rebuilds it at the new size.
        /// </summary>
        protected override void OnSizeChanged()
        {
            base.OnSizeChanged();

            if (markerPath != null)
            {
                markerPath.Dispose();
                markerPath = null;
            }
        }

		/// <summary>
		/// Renders this shape during diagram paint operations.
		/// If overriden, must remember to save and restore the graphics 
		/// state to preserve the antialiasing mode and other settings.
		/// </summary>
		public override void Render(Graphics graphics)
		{
            // Fetched before the transform so the path is built in local coordinates.
            GraphicsPath path = MarkerPath;
            GraphicsState state = graphics.Save();

            graphics.TranslateTransform(X, Y);

            graphics.DrawPath(DefaultPen, path);
            // Shifts by the same offset the triangle's upright uses, so the second copy's tip
            // touches the first copy's upright.
            graphics.TranslateTransform(Width / 2 - 1.0f, 0.0f);
            graphics.DrawPath(DefaultPen, path);
            // Restores the transforms and antialiasing settings saved above.
            graphics.Restore(state);
		}
	}
}
