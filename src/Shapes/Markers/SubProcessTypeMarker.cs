using System;
using System.Drawing;
using PrireNor.PM.BPMN;

namespace PrireNor.PM.UI.Shapes.Markers
{
	/// <summary>
	/// Implements the subprocess type <see cref="SubProcessType"/> 
	/// indicator based on the type of SubPrecess. 
	/// </summary>
	public class SubProcessTypeMarker : BaseMarker
	{
		#region Private members
		/// <summary>
		/// Type of subprocess
		/// </summary>
		private SubProcessType subProcessType;
		#endregion

		#region Default constructors
		/// <summary>
		/// default constructor
		/// </summary>
		public SubProcessTypeMarker()
		{
			// base definitions
			this.BorderWidth = 2;
			// 12 by 12 is the default size; every drawing method scales from Width and Height.
			this.Size = new SizeF(12, 12);
		}

		/// <summary>
		/// default constructor that initialize the subprocess type
		/// </summary>
		/// <param name="subProcessType">SubProcessType<see cref="PrireNor.PM.BPMN.SubProcessType"/> type</param>
		public SubProcessTypeMarker(SubProcessType subProcessType)
		{
			// base definitions
			this.BorderWidth = 2;
			this.subProcessType = subProcessType;
			this.Size = new SizeF(12, 12);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets or sets the subprocess type <see cref="PrireNor.PM.BPMN.SubProcessType"/>
		/// </summary>
		public SubProcessType SubProcessType
		{
			get {return subProcessType;}
			set {subProcessType = value;}
		}
		#endregion

		#region Class overrides
		public override void Render(Graphics graphics)
		{
			// draw content (depends on type)
			switch (subProcessType)
			{
				case SubProcessType.Embedded:
					renderEmbedded(graphics);
					break;

				case SubProcessType.Reference:
					renderReference(graphics);
					break;

				case SubProcessType.Reusable:
					renderReusable(graphics);
					break;
			}
		}
		#endregion

		#region Helper methods
		private void renderEmbedded(Graphics graphics)
		{
			graphics.DrawEllipse(DefaultPen, X, Y, Width, Height);
		}

		private void renderReference(Graphics graphics)
		{
			// An arrow pointing to the upper right: a diagonal from 20% to 80% of the box, with
			// two 30% strokes meeting at its tip.
			graphics.DrawLine(DefaultPen, X + Width * 0.2f, Y + Height * 0.8f, X + Width * 0.8f, Y + Height * 0.2f);
			graphics.DrawLine(DefaultPen, X + Width * 0.5f, Y + Height * 0.2f, X + Width * 0.8f, Y + Height * 0.2f);
			graphics.DrawLine(DefaultPen, X + Width * 0.8f, Y + Height * 0.2f, X + Width * 0.8f, Y + Height * 0.5f);
		}

		private void renderReusable(Graphics graphics)
		{
			// Calculate center
			PointF center = new PointF(X + Width / 2, Y + Height / 2);

			// Arc from 30° sweeping 120°
			graphics.DrawArc(DefaultPen, X, Y, Width, Height, 30, 120);
			// Ends of the arrow heads are placed at the 30° points on the ellipse, nudged by one
			// unit; the two arrows are point-symmetric about the centre.
			PointF arrowBase = new PointF(center.X + (float)Math.Cos(Math.PI / 6) * Width / 2 + 1, center.Y - (float)Math.Sin(Math.PI / 6) * Height / 2 + 1);
			graphics.DrawLine(DefaultPen, arrowBase.X, arrowBase.Y, arrowBase.X - Width * 0.3f, arrowBase.Y);
			graphics.DrawLine(DefaultPen, arrowBase.X, arrowBase.Y, arrowBase.X, arrowBase.Y - Height * 0.3f);

			// Arc from 210° sweeping 120°
			graphics.DrawArc(DefaultPen, X, Y, Width, Height, 210, 120);
			arrowBase = new PointF(center.X - (float)Math.Cos(Math.PI / 6) * Width / 2 - 1, center.Y + (float)Math.Sin(Math.PI / 6) * Height / 2 - 1);
			graphics.DrawLine(DefaultPen, arrowBase.X, arrowBase.Y, arrowBase.X + Width * 0.3f, arrowBase.Y);
			graphics.DrawLine(DefaultPen, arrowBase.X, arrowBase.Y, arrowBase.X, arrowBase.Y + Height * 0.3f);
		}
		#endregion
	}
}
