/*
 * Draws a 16-by-16 square marker with a plus sign inside, building the path once and caching it.
 * Render draws the cached path offset to the marker's X and Y. OnSizeChanged disposes the cache,
 * so the next MarkerPath read rebuilds it at the new size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrireNor.PM.UI.Shapes.Markers
{
    public class SubProcessMarker : ActivityMarker
    {
        private GraphicsPath markerPath = null;

        #region Contructors

        public SubProcessMarker ()
	    {
            this.BorderWidth = 2f;
            this.Width = 16;
            this.Height = 16;
	    }

        #endregion Contructors

        #region Properties

        protected GraphicsPath MarkerPath
        {
            get
            {
                if (this.markerPath == null)
                {
                    RectangleF outerRectangle = new RectangleF(0f, 0f, this.Width, this.Height);

                    // gráfico del marcador
                    this.markerPath = new GraphicsPath();
                    this.markerPath.AddRectangle(outerRectangle);
                    this.markerPath.CloseFigure();

                    // adicionar el signo + con un alineamiento centrado
                    // horizontalmente, para que quede en el centro del marcador
                    FontFamily fontFamily = new FontFamily ("Arial");
                    StringFormat format = new StringFormat (StringFormatFlags.NoWrap);
                    format.Alignment = StringAlignment.Center;

                    // The em size is fixed at 16, so the plus does not scale with Width or Height;
                    // the rectangle only places it, centred horizontally and, by the default line
                    // alignment, at the top.
                    this.markerPath.AddString ("+", fontFamily, 0, 16f, outerRectangle, format);
                    this.markerPath.CloseFigure();
                }

                return this.markerPath;
            }
        }

        #endregion Properties

        #region Public functions

        #region From Marker

        protected override void OnSizeChanged()
        {
            base.OnSizeChanged();

            // Null means the path was never built or was already dropped, so there is nothing to
            // dispose.
            if (this.markerPath != null)
            {
                this.markerPath.Dispose();
                this.markerPath = null;
            }
        }

        public override void Render(Graphics graphics)
        {
            GraphicsPath path = this.MarkerPath;

            // Restoring the saved state keeps the translation from shifting anything drawn on this
            // Graphics afterwards.
            GraphicsState previousState = graphics.Save();

            graphics.TranslateTransform(this.X,
                                        this.Y);
                                        
            graphics.DrawPath(this.DefaultPen, path);

            graphics.Restore(previousState);
        }

        #endregion From Marker

        #endregion Public functions
    }
}
