/*
 * Draws the ad-hoc marker as a "~" glyph turned into a path, sized to the marker and cached until
 * its size changes. Render shifts the origin to the marker's position, outlines the path with
 * DefaultPen, fills it with BorderColor, then restores the graphics state.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrireNor.PM.UI.Shapes.Markers
{
	/// <summary>
	/// Represents the icon to mark an Ad-Hoc sub-process <see cref="PrireNor.PM.BPMN"></see>.
	/// </summary>
	public class AdHocMarker: ActivityMarker
	{
		#region Private members
		private GraphicsPath	markerPath;
		#endregion

		#region Default constructor
		/// <summary>
		/// Default constructor
		///</summary>
		public AdHocMarker()
		{
			// Set default values
			this.BorderWidth = 1;
			this.Size = new SizeF(16, 16);
		}
		#endregion

		#region Protected properties
		protected GraphicsPath MarkerPath
		{
			get
			{
				// Built only on first use after a size change, in a rectangle of truncated Width
				// and Height (16x16 by default), centred, with style 1 (bold) and an em size equal
				// to Height.
				if (markerPath == null)
				{
					FontFamily f = new FontFamily("Arial Black");
					Rectangle rectangle = new Rectangle(0, 0, (int)Width, (int)Height);
					StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;

					markerPath = new GraphicsPath();
					markerPath.AddString("~", f, 1, Height, rectangle, sf);
				}

				return markerPath;
			}
		}
		#endregion

		#region Class overrides
		protected override void OnSizeChanged() 
		{
			base.OnSizeChanged ();

			// Dropping the cached path makes the next MarkerPath read rebuild it at the new size.
			if (markerPath != null)
			{
				markerPath.Dispose();
				markerPath = null;
			}
		}
		#endregion

		#region Public methods
		public override void Render (Graphics graphics)
		{
			// configured the position
			GraphicsState graphicState = graphics.Save() ;

			// The path is built at the origin, so this translation places it at the marker's
			// location.
			graphics.TranslateTransform (X, Y);

			// Draw special ~ character
			using (Brush brush = new SolidBrush(BorderColor))
			{
                GraphicsPath path = MarkerPath;
				graphics.DrawPath(DefaultPen, path);
				graphics.FillPath(brush, path);
			}
		
			graphics.Restore(graphicState);
		}
		#endregion

	}
}
