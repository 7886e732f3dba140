/*
 * Draws the small markers inside activity shapes: TaskTypeMarker outlines an icon for the task
 * type, and LoopMarker draws the loop or multi-instance symbol. TaskTypeMarker builds its icon as
 * a GraphicsPath in local coordinates scaled to Width and Height. It caches the path and, on
 * render, translates to the marker's X and Y before drawing with DefaultPen. The cache is disposed
 * and rebuilt lazily after a type or size change. LoopMarker draws from its Location and Size on
 * each render.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using PrireNor.PM.BPMN;


namespace PrireNor.PM.UI.Shapes.Markers
{
	/// <summary>
	/// A marker which allows to indicate the type of a task.
	/// </summary>
	public class TaskTypeMarker : BaseMarker
	{
		#region Fields

		private TaskType taskType;
		private GraphicsPath markerPath = null;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new <c>TaskTypeMarker</c> instance.
		/// </summary>
		public TaskTypeMarker()
			: base()
		{
			this.BorderWidth = 2;
			this.Size = new SizeF(16f, 16f);
		}

		/// <summary>
		/// Initializes a new <c>TaskTypeMarker</c> instance.
		/// </summary>
		/// <param name="taskType">Initial task type.</param>
		public TaskTypeMarker(TaskType taskType)
		{
			// This overload does not set BorderWidth, so the marker keeps the value left by the
			// base class.
			this.taskType = taskType;
			this.Size = new SizeF(16f, 16f);
		}
		#endregion Constructors

		#region BaseMarker overriden members		
		/// <summary>
		/// Gets the graphics path for the current marker type.
		/// </summary>
		protected GraphicsPath MarkerPath
		{
			// The path is built on the first read after an invalidation, and later renders reuse
			// it while the type and size stay the same.
			get
			{
				if (this.markerPath == null)
				{
					this.markerPath = newMarkerPath();
				}
				return this.markerPath;
			}
		}
		#endregion

		#region TaskTypeMarker Methods

		/// <summary>
		/// Gets or sets the type of the task.
		/// </summary>
		/// <value>The type of the task.</value>
		public TaskType TaskType
		{
			get
			{
				return taskType;
			}
			set
			{
				this.taskType = value;
				// Disposing releases the old GDI+ path, and null makes the next MarkerPath read
				// build the icon for the new type.
				if (this.markerPath != null)
				{
					this.markerPath.Dispose();
					this.markerPath = null;
				}

			}
		}

		/// <summary>
		/// Fires when the <b>Size</b> properties have changed
		/// </summary>
		protected override void OnSizeChanged()
		{
			base.OnSizeChanged();
			// Path points are fractions of Width and Height, so a resize discards the cached path
			// to rebuild it at the new size.
			if (this.markerPath != null)
			{
				this.markerPath.Dispose();
				this.markerPath = null;
			}
		}

		/// <summary>
		/// Renders the marker.
		/// </summary>
		/// <param name="graphics">Graphics to draw.</param>
		public override void Render(Graphics graphics)
		{
			// Types without a case here draw nothing, even though newMarkerPath would build the
			// user icon for them.
			switch (taskType)
			{
				case TaskType.Manual:
					// The manual icon is drawn with a 1-unit pen, and the previous width is put
					// back afterwards so later drawing with DefaultPen is unchanged.
					float prevBorder = this.DefaultPen.Width;
					this.DefaultPen.Width = 1;
					renderMarkerPath(graphics);
					this.DefaultPen.Width = prevBorder;
					break;
				case TaskType.Receive:
					renderMarkerPath(graphics);
					break;
				case TaskType.Reference:
					renderMarkerPath(graphics);
					break;
				case TaskType.Script:
					renderMarkerPath(graphics);
					break;
				case TaskType.Send:
					renderMarkerPath(graphics);
					break;
				case TaskType.Service:
					renderMarkerPath(graphics);
					break;
				case TaskType.User:
					renderMarkerPath(graphics);
					break;
			}
		}

		private GraphicsPath createManualPath()
		{
			GraphicsPath path = new GraphicsPath();

			// At the default 16 by 16 size, the first segment runs from (0, 4.96) to (3.04, 4.96).
			// Steps at 25%, 38%, 51%, 64% and 77% of the height form stacked bands on the right
			// before the figure closes.
			path.AddLine(0, Height * 0.31f, Width * 0.19f, Height * 0.31f);
			path.AddLine(Width * 0.19f, Height * 0.31f, Width * 0.5f, Height * 0.12f);
			path.AddLine(Width * 0.5f, Height * 0.12f, Width * 0.6f, Height * 0.12f);
			path.AddLine(Width * 0.6f, Height * 0.12f, Width * 0.6f, Height * 0.25f);
			path.AddLine(Width * 0.6f, Height * 0.25f, Width * 0.5f, Height * 0.25f);
			path.AddLine(Width * 0.5f, Height * 0.25f, Width * 1f, Height * 0.25f);
			path.AddLine(Width * 1f, Height * 0.25f, Width * 1f, Height * 0.38f);
			path.AddLine(Width * 1f, Height * 0.38f, Width * 0.5f, Height * 0.38f);
			path.AddLine(Width * 0.75f, Height * 0.38f, Width * 0.75f, Height * 0.51f);
			path.AddLine(Width * 0.75f, Height * 0.51f, Width * 0.5f, Height * 0.51f);
			path.AddLine(Width * 0.75f, Height * 0.51f, Width * 0.75f, Height * 0.64f);
			path.AddLine(Width * 0.75f, Height * 0.64f, Width * 0.5f, Height * 0.64f);
			path.AddLine(Width * 0.625f, Height * 0.64f, Width * 0.625f, Height * 0.77f);
			path.AddLine(Width * 0.625f, Height * 0.77f, Width * 0.2f, Height * 0.77f);
			path.AddLine(Width * 0.2f, Height * 0.77f, 0, Height * 0.7f);
			path.AddLine(0, Height * 0.7f, 0, Height * 0.31f);
			path.CloseFigure();

			return path;
		}

		private GraphicsPath createReceivePath()
		{
			GraphicsPath path = new GraphicsPath();
			// This is an envelope: a rectangle from 12.5% to 87.5% of the height, then a V from
			// both top corners to the center.
			path.AddLine(0, Height * 0.125f, Width, Height * 0.125f);
			path.AddLine(Width, Height * 0.125f, Width, Height * 0.875f);
			path.AddLine(Width, Height * 0.875f, 0, Height * 0.875f);
			path.AddLine(0, Height * 0.875f, 0, Height * 0.125f);
			path.CloseFigure();
			path.AddLine(0, Height * 0.125f, Width * 0.5f, Height * 0.5f);
			path.AddLine(Width * 0.5f, Height * 0.5f, Width, Height * 0.125f);
			path.CloseFigure();
			// A left-pointing arrow has its tip at (0.125W, 0.625H), which is (2, 10) on 16 by 16,
			// with barbs back to 0.25W.
			path.AddLine(Width * 0.125f, Height * 0.625f, Width * 0.5f, Height * 0.625f);
			path.AddLine(Width * 0.125f, Height * 0.625f, Width * 0.25f, Height * 0.5f);
			path.AddLine(Width * 0.125f, Height * 0.625f, Width * 0.25f, Height * 0.75f);
			path.CloseFigure();

			return path;
		}

		/// <summary>
		/// An open diagonal line runs with a hook at (0.8W, 0.2H); the figure is never closed, so
		/// no segment returns to the start.
		/// </summary>
		private GraphicsPath createReferencePath()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddLine(Width * 0.2f, Height * 0.8f, Width * 0.8f, Height * 0.2f);
			path.AddLine(Width * 0.5f, Height * 0.2f, Width * 0.8f, Height * 0.2f);
			path.AddLine(Width * 0.8f, Height * 0.2f, Width * 0.8f, Height * 0.5f);

			return path;
		}

		private GraphicsPath createScriptPath()
		{
			GraphicsPath path = new GraphicsPath();
			// A frame surrounds the marker, and three horizontal lines are inset 3 units from the
			// sides at the top, middle and bottom; each CloseFigure starts a new figure.
			path.AddRectangle(new RectangleF(0, 0, Width, Height));
			path.CloseFigure();
			path.AddLine(3, 3, Width - 3, 3);
			path.CloseFigure();
			path.AddLine(3, Height * 0.5f, Width - 3, Height * 0.5f);
			path.CloseFigure();
			path.AddLine(3, Height - 3, Width - 3, Height - 3);
			path.CloseFigure();

			return path;
		}

		private GraphicsPath createSendPath()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddLine(0, Height * 0.125f, Width, Height * 0.125f);
			path.AddLine(Width, Height * 0.125f, Width, Height * 0.875f);
			path.AddLine(Width, Height * 0.875f, 0, Height * 0.875f);
			path.AddLine(0, Height * 0.875f, 0, Height * 0.125f);
			path.CloseFigure();
			path.AddLine(0, Height * 0.125f, Width * 0.5f, Height * 0.5f);
			path.AddLine(Width * 0.5f, Height * 0.5f, Width, Height * 0.125f);
			path.CloseFigure();
			// Same envelope as the receive icon, but the arrow points right, with its tip at
			// 0.875W and barbs back to 0.75W.
			path.AddLine(Width * 0.875f, Height * 0.625f, Width * 0.5f, Height * 0.625f);
			path.AddLine(Width * 0.875f, Height * 0.625f, Width * 0.75f, Height * 0.5f);
			path.AddLine(Width * 0.875f, Height * 0.625f, Width * 0.75f, Height * 0.75f);
			path.CloseFigure();

			return path;
		}

		private GraphicsPath createServicePath()
		{
			GraphicsPath points = new GraphicsPath();
			// For each of the 8 angles 0, 45, …, 315, the loop adds a 10-degree outer arc of
			// radius 0.5H centered on that angle. It then adds a 13-degree inner arc of radius
			// 0.3H starting 16 degrees later; the path joins the arcs into teeth.
			for (int i = 0; i < 8 * 45; i += 45)
			{
				points.AddArc((int)(-0.5f * Height), (int)(-0.5f * Height), (int)(Height), (int)(Height), (float)(i - 5), 10);
				points.AddArc((int)(-0.3f * Height), (int)(-0.3f * Height), (int)(0.6f * Height), (int)(0.6f * Height), (float)(i + 20 - 4), 13);
			}
			points.CloseFigure();
			// The hub is a separate circle; the int casts give a 16-unit height the bounding box
			// (-3, -3, 6, 6).
			points.AddEllipse((int)(-0.2f * Height), (int)(-0.2f * Height), (int)(0.4f * Height), (int)(0.4f * Height));
			points.CloseFigure();
			
			// The shapes are built around the origin and then moved by half the width and height
			// to the marker's middle.
			Matrix matrix = new Matrix();
			matrix.Translate(Width / 2, Height / 2);

            points.Transform(matrix);
			
			return points;
		}

		private GraphicsPath createUserPath()
		{
			GraphicsPath points = new GraphicsPath();
			
			// Sizes derive from Height only. Arcs of a circle spanning y from -0.5H to 0 and of a
			// wider ellipse starting at 0.2H are joined into one closed outline, then centered.
			points.AddArc((int)(-0.25f * Height), (int)(-0.5f * Height), (int)(0.5f * Height), (int)(0.5f * Height), 200, 140);
			points.AddArc((int)(-0.25f * Height), (int)(-0.5f * Height), (int)(0.5f * Height), (int)(0.5f * Height), 20, 50);
			points.AddArc((int)(-0.5f * Height), (int)(0.2f * Height), (int)(Height), (int)(0.5f * Height), -70, 70);
			points.AddArc((int)(-0.5f * Height), (int)(0.2f * Height), (int)(Height), (int)(0.5f * Height), 180, 70);
			points.AddArc((int)(-0.25f * Height), (int)(-0.5f * Height), (int)(0.5f * Height), (int)(0.5f * Height), 110, 50);
			points.CloseFigure();
			
			Matrix matrix = new Matrix();
			matrix.Translate(Width / 2, Height / 2);
			points.Transform(matrix);
			
			return points;
		}

		private GraphicsPath newMarkerPath()
		{
			switch (this.taskType)
			{
				case TaskType.Manual:
					return createManualPath();
				case TaskType.Receive:
					return createReceivePath();
				case TaskType.Reference:
					return createReferencePath();
				case TaskType.Script:
					return createScriptPath();
				case TaskType.Send:
					return createSendPath();
				case TaskType.Service:
					return createServicePath();
				case TaskType.User:
					return createUserPath();
				default:
					return createUserPath();
			}
		}

		private void renderMarkerPath(Graphics graphics)
		{
			// Keep current clipping region
			GraphicsState oldState = graphics.Save();
			// Moving the origin to X and Y places the locally built path on the marker; Restore
			// also undoes this translation.
			graphics.TranslateTransform(this.X, this.Y);
			graphics.DrawPath(DefaultPen, this.MarkerPath);
			// Restore old clipping region
			graphics.Restore(oldState);
		}
		#endregion Methods


	}

	/// <summary>
	/// A marker wich allows to indicate the type of a flow object.
	/// </summary>
	public class LoopMarker : ActivityMarker
	{
		#region Fields

		private LoopType loopType;
		#endregion Fields
		#region Constructors
		/// <summary>
		/// Initializes a new <c>LoopMarker</c> instance
		/// </summary>
		public LoopMarker()
			: base()
		{
			this.BorderWidth = 2;
			this.Width = 12;
			this.Height = 12;
		}
		#endregion

		#region LoopMarker members

		/// <summary>
		/// Gets or sets the type of the loop.
		/// </summary>
		/// <value>The type of the loop.</value>
		public LoopType LoopType
		{
			get
			{
				return loopType;
			}
			set
			{
				loopType = value;
			}
		}

		/// <summary>
		/// Gets or sets a <c>bool</c> value indicating if the element is visible.
		/// </summary>
		/// <value></value>
		public override bool Visible
		{
			get
			{
				// A None loop type hides the marker even when base.Visible is true.
				if (LoopType == LoopType.None)
				{
					return false;
				}
				else
				{
					return base.Visible;
				}
			}
			set
			{
				base.Visible = value;
			}
		}

		/// <summary>
		/// Renders the marker.
		/// </summary>
		/// <param name="graphics">Graphics to draw.</param>
		public override void Render(Graphics graphics)
		{
			switch (this.LoopType)
			{
				case LoopType.Standard:
					// Draw standard marker
					this.renderStandar(graphics);
					break;
				case LoopType.MultiInstance:
					// Draw multi-instance marker
					this.renderMultiInstance(graphics);
					break;
				default:
					// Do nothing
					break;
			}
		}

		private void renderStandar(Graphics graphics)
		{
			// The arc spans the marker bounds from 120 degrees through 300 more, leaving a
			// 60-degree gap at the bottom.
			graphics.DrawArc(DefaultPen, new RectangleF(this.Location, this.Size), 120, 300);
			PointF center = new PointF(this.X + (this.Width / 2.0f), this.Y + (this.Height / 2.0f));
			// The head is the arc's start point shifted 1 unit right: on a 12 by 12 marker it is
			// at (X + 4, Y + 11.2), since cos 60° is 0.5 and sin 60° is about 0.866.
			PointF head = new PointF(((center.X + 1) - (float)(Math.Cos(Math.PI / 3.0))*Width/2.0f), 
				(center.Y + (float)(Math.Sin(Math.PI / 3.0))*Height/2.0f));
				graphics.DrawLine(DefaultPen, head.X, head.Y, head.X - Width*0.4f, head.Y);
			graphics.DrawLine(DefaultPen, head.X, head.Y, head.X, head.Y - Height*0.4f);
		}

		private void renderMultiInstance(Graphics graphics)
		{
			// Three vertical lines are spaced 2 × BorderWidth apart around the center. With
			// BorderWidth 2 they sit at Center.X - 4, Center.X and Center.X + 4, each inset 1 unit
			// top and bottom.
			float center = this.Center.X - (2f * BorderWidth);
			for (int i = 0; i < 3; i++)
			{
				graphics.DrawLine(DefaultPen, center + (2 * i * BorderWidth), this.Y + (1), center + (2 * i * BorderWidth), this.Y + this.Height - (1));
			}
		}

		#endregion
	}
}
