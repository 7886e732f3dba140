/*
 * Draws a translucent rounded-rectangle outline around a diagram Shape and places a row of
 * clickable icons along its edges. Setting Shape or Action rebuilds the outline, pen and icon
 * list, and then lays the icons out again. Mouse positions are tested against the icons to track a
 * single hovered icon and to raise IconMouseDown. Every state change goes through Invalidate.
 * Callers can batch changes with Suspend and Resume, so that Invalidated fires once when the last
 * Resume runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Crainiate.ERM4;

using PrireNor.PM.BusinessEntities.Actions;

namespace PrireNor.PM.UI.Aura
{
    /// <summary>
    /// Holds its geometry in its own coordinates. Location is the top-left corner in diagram space,
    /// and the path and icon positions are relative to it.
    /// </summary>
    public class Aura
    {
        private PrireNor.PM.BusinessEntities.Actions.Action action;
        private Shape shape;
        private bool visible;
        /// <summary>
        /// Replaced whenever Shape or Action is set while a factory is present, so edits to the old
        /// list are lost.
        /// </summary>
        private List<AuraIcon> icons;
        private bool showIcons;
        /// <summary>
        /// The one icon currently in the Over state. IsMouseMove and IsMouseDown reset it to Normal
        /// before switching to another icon.
        /// </summary>
        private AuraIcon activeIcon;
        private IAuraIconFactory iconFactory;

        /// <summary>
        /// Nesting depth of Suspend calls. Invalidate only raises the event when this is zero.
        /// </summary>
        private int suspendedCount;
        /// <summary>
        /// Records that an Invalidate arrived while suspended, so that the final Resume can raise
        /// it.
        /// </summary>
        private bool invalidated;

        private Pen pen;
        private GraphicsPath path;
        /// <summary>
        /// Radius of the outline's corner arcs: 5% of width plus height, set in UpdatePath.
        /// </summary>
        private int roundedLenght;
        /// <summary>
        /// Margin in pixels between the shape's bounds and the outline on every side.
        /// </summary>
        private int increment = 10;
        private PointF location = new PointF(0, 0);
        private SizeF size = new SizeF(20, 20);
        private SizeF iconsSize = new SizeF(16, 16);
        /// <summary>
        /// Multiplies icon offsets in Render only. Mouse hit tests ignore it.
        /// </summary>
        private float scaleFactor = 1;

        public Aura()
            : this(null)
        {
        }

        /// <summary>
        /// iconFactory is still null at this point, so no icons are fetched. Set IconFactory first
        /// and then assign Shape to get icons.
        /// </summary>
        public Aura(Shape shape)
        {
            this.Shape = shape;
        }

        public event AuraIconMouseEvent IconMouseDown;
        public event EventHandler Invalidated;

        protected virtual void OnIconMouseDown(AuraIcon icon)
        {
            if (this.IconMouseDown != null)
            {
                this.IconMouseDown(icon);
            }
        }

        protected virtual void OnInvalidated()
        {
            if (this.Invalidated != null)
            {
                this.Invalidated(this, EventArgs.Empty);
            }
        }

        public Shape Shape
        {
            get { return this.shape; }
            // Order matters: UpdatePath sets size and roundedLenght, and UpdateIconsLocation
            // depends on both. A null shape clears the path and hides the aura and its icons.
            set
            {
                this.shape = value;
                UpdatePath();
                UpdatePen();
                if (this.iconFactory != null)
                {
                    this.icons = this.iconFactory.GetAuraIcons(this.shape);
                }
                UpdateIconsLocation();
                if (this.shape == null)
                {
                    this.showIcons = false;
                    this.visible = false;
                }
                this.Invalidate();
            }
        }

        public PrireNor.PM.BusinessEntities.Actions.Action Action
        {
            get
            {
                return this.action;
            }
            set
            {
                // Icons come from the action rather than the shape. They are laid out against the
                // current path, which needs Shape to have been set earlier.
                this.action = value;
                if (this.iconFactory != null)
                {
                    this.icons = this.iconFactory.GetAuraIcons(this.action);
                }
                UpdateIconsLocation();
                // Has no effect while shape is null, because UpdatePen(Color) only builds a pen
                // when a shape exists.
                UpdatePen(Color.Red);
                if(this.shape == null)
                {
                    this.showIcons = false;
                    this.visible = false;
                }
                this.Invalidate();
            }
        }

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (this.visible != value)
                {
                    this.visible = value;
                    this.Invalidate();
                }
            }
        }

        public int Increment
        {
            get { return this.increment; }
            set
            {
                // Values of 5 or less are silently ignored.
                if (value > 5)
                {
                    this.increment = value;
                    // Assigning Shape back to itself recomputes the path, the pen and the layout.
                    // With a factory set, it also reloads the icons from the shape, which replaces
                    // any icons taken from Action.
                    this.Shape = this.shape;
                }
            }
        }

        public PointF Location
        {
            get { return this.location; }
        }

        public float X
        {
            get { return this.location.X; }
        }

        public float Y
        {
            get { return this.location.Y; }
        }

        public SizeF Size
        {
            get { return this.size; }
        }

        public float Width
        {
            get { return this.size.Width; }
        }

        public float Height
        {
            get { return this.size.Height; }
        }

        public List<AuraIcon> Icons
        {
            get { return this.icons; }
            set { this.icons = value; }
        }

        public bool ShowIcons
        {
            get { return this.showIcons; }
            set
            {
                if (this.showIcons != value)
                {
                    this.showIcons = value;
                    this.Invalidate();
                }
            }
        }

        public SizeF IconsSize
        {
            get { return this.iconsSize; }
            set
            {
                // Calls OnInvalidated directly, so the event fires even while suspended.
                this.iconsSize = value;
                UpdateIconsSize();
                UpdateIconsLocation();
                OnInvalidated();
            }
        }

        public AuraIcon ActiveIcon
        {
            get { return this.activeIcon; }
        }

        public IAuraIconFactory IconFactory
        {
            get { return this.iconFactory; }
            set { this.iconFactory = value; }
        }

        public float ScaleFactor
        {
            get { return this.scaleFactor; }
            set { this.scaleFactor = value; }
        }

        public virtual void Render(Graphics graphics)
        {
            // Draws nothing until a non-null shape has produced a path and Visible is true.
            if (this.visible && this.path != null)
            {
                // The path spans (0,0) to (Width,Height) and is drawn at the current transform's
                // origin, not at Location.
                graphics.DrawPath(this.pen, this.path);
                if (this.showIcons && this.icons != null)
                {
                    for (int i = 0; i < this.icons.Count; i++)
                    {
                        if (this.icons[i] != null && this.icons[i].Visible)
                        {
                            AuraIcon icon = this.icons[i];
                            Matrix oldTransform = graphics.Transform;
                            // Append applies the offset after the existing transform, so it is
                            // scaled here by scaleFactor rather than by the transform.
                            graphics.TranslateTransform(icon.Location.X * this.scaleFactor, icon.Location.Y * this.scaleFactor, MatrixOrder.Append);
                            icon.Render(graphics);
                            // Restoring the transform keeps each icon's offset from adding onto
                            // the next one.
                            graphics.Transform = oldTransform;
                        }
                    }
                }
            }
        }

        public virtual void Invalidate()
        {
            // With no suspension, the pending flag is cleared and the event fires right away.
            if (this.suspendedCount == 0)
            {
                this.invalidated = false;
                this.OnInvalidated();
            }
            else
            {
                this.invalidated = true;
            }
        }

        /// <summary>
        /// Updates hover state and returns true when the point is over a visible icon. Only the
        /// first matching icon in list order wins.
        /// </summary>
        public bool IsMouseMove(PointF point)
        {
            if (!this.Visible || !this.ShowIcons || this.icons == null)
            {
                return false;
            }
            // Converts the diagram point into aura-local coordinates, the same space as the icon
            // locations. For example, Location (40,30) and point (150,35) give (110,5).
            PointF normalizedPoint = new PointF(point.X - this.X, point.Y - this.Y);
            for (int i = 0; i < this.icons.Count; i++)
            {
                if (this.icons[i] != null && this.icons[i].Visible)
                {
                    AuraIcon icon = this.icons[i];
                    if (icon.Contains(normalizedPoint))
                    {
                        if (this.activeIcon != null && this.activeIcon != icon)
                        {
                            this.activeIcon.State = EAuraIconState.Normal;
                        }
                        icon.State = EAuraIconState.Over;
                        this.activeIcon = icon;
                        this.Invalidate();
                        return true;
                    }
                }
            }
            // The pointer left every icon, so the previous hover is cleared and a repaint is
            // requested.
            if (this.activeIcon != null)
            {
                this.activeIcon.State = EAuraIconState.Normal;
                this.activeIcon = null;
                this.Invalidate();
            }
            return false;
        }

        /// <summary>
        /// Works like IsMouseMove but raises IconMouseDown for the hit icon. It does not call
        /// Invalidate.
        /// </summary>
        public bool IsMouseDown(PointF point)
        {
            if (!this.Visible || !this.ShowIcons || this.icons == null)
            {
                return false;
            }
            PointF normalizedPoint = new PointF(point.X - this.X, point.Y - this.Y);
            for (int i = 0; i < this.icons.Count; i++)
            {
                if (this.icons[i] != null && this.icons[i].Visible)
                {
                    AuraIcon icon = this.icons[i];
                    if (icon.Contains(normalizedPoint))
                    {
                        if (this.activeIcon != null && this.activeIcon != icon)
                        {
                            this.activeIcon.State = EAuraIconState.Normal;
                        }
                        this.activeIcon = icon;
                        this.activeIcon.State = EAuraIconState.Over;
                        this.OnIconMouseDown(this.activeIcon);
                        return true;
                    }
                }
            }
            if (this.activeIcon != null)
            {
                this.activeIcon.State = EAuraIconState.Normal;
                this.activeIcon = null;
            }
            return false;
        }

        public virtual void Resume()
        {
            // Extra Resume calls are clamped at zero, so they cannot make later Suspend calls
            // ineffective.
            this.suspendedCount--;
            if (this.suspendedCount < 0)
            {
                this.suspendedCount = 0;
            }
           if (this.suspendedCount == 0 && this.invalidated)
           {
               this.Invalidate();
           }
        }

        public virtual void Resume(bool force)
        {
            // Forcing sets the depth to 1 so that the Resume below drops it to 0 and flushes any
            // pending invalidation, however deep the nesting was.
            if (force)
            {
                this.suspendedCount = 1;
            }
            this.Resume();
        }

        /// <summary>
        /// Each call needs a matching Resume, or Invalidated stays held back.
        /// </summary>
        public void Suspend()
        {
            this.suspendedCount++;
        }

        protected virtual void UpdatePath()
        {
            if (this.shape != null)
            {
                // Example: a shape at (50,40) sized 100x60 with increment 10 gives Location
                // (40,30) and Size 120x80. The rounded length is then (120+80)*0.05 = 10.
                this.location.X = this.shape.X - this.increment;
                this.location.Y = this.shape.Y - this.increment;
                this.size.Width = this.shape.Width + 2 * this.increment;
                this.size.Height = this.shape.Height + 2 * this.increment;
                this.roundedLenght = (int)((this.Width + this.Height) * 0.05f);
                // The figure runs clockwise from the top edge. Each straight side stops
                // roundedLenght short of the corners, and an arc of diameter 2*roundedLenght joins
                // each pair of sides.
                path = new GraphicsPath();
                path.AddLine(this.roundedLenght, 0, (int)this.Width - this.roundedLenght, 0);
                path.AddArc((int)this.Width - 2 * this.roundedLenght, 0, 2 * this.roundedLenght, 2 * this.roundedLenght, 270, 90);
                path.AddLine((int)this.Width, this.roundedLenght, (int)this.Width, (int)this.Height - this.roundedLenght);
                path.AddArc((int)this.Width - 2 * this.roundedLenght, (int)this.Height - 2 * this.roundedLenght, 2 * this.roundedLenght, 2 * this.roundedLenght, 0, 90);
                path.AddLine((int)this.Width - this.roundedLenght, (int)this.Height, this.roundedLenght, (int)this.Height);
                path.AddArc(0, (int)this.Height - 2 * this.roundedLenght, 2 * this.roundedLenght, 2 * this.roundedLenght, 90, 90);
                path.AddLine(0, (int)this.Height - this.roundedLenght, 0, this.roundedLenght);
                path.AddArc(0, 0, 2 * this.roundedLenght, 2 * this.roundedLenght, 180, 90);
                path.CloseFigure();
            }
            else
            {
                this.path = null;
            }
        }

        protected virtual void UpdatePen()
        {
            if (this.shape != null)
            {
                // The old pen is disposed before it is replaced. When the shape is null, the
                // previous pen is kept.
                if (this.pen != null)
                {
                    this.pen.Dispose();
                }
                // Alpha 80 makes the outline a translucent copy of the shape's border colour, 2
                // pixels wide.
                this.pen = new Pen(Color.FromArgb(80, this.shape.BorderColor), 2.0f);
            }
        }

        protected virtual void UpdatePen(Color color)
        {
            if (this.shape != null)
            {
                if (this.pen != null)
                {
                    this.pen.Dispose();
                }
                this.pen = new Pen(Color.FromArgb(80, color), 2.0f);
            }
        }

        protected virtual void UpdateIconsSize()
        {
            if (this.icons != null)
            {
                for (int i = 0; i < this.icons.Count; i++)
                {
                    if (this.icons[i] != null)
                    {
                        this.icons[i].Size = this.iconsSize;
                    }
                }
            }
        }

        /// <summary>
        /// Places icons clockwise-ish in four runs: down the right edge, leftward along the bottom,
        /// leftward along the top, then down the left edge. Icons that don't fit are hidden.
        /// </summary>
        protected virtual void UpdateIconsLocation()
        {
            if (this.icons == null || this.icons.Count == 0)
            {
                return;
            }
            // A null path means there is no shape, so there are no bounds to lay out against.
            if (this.path == null)
            {
                return;
            }

            //first we need to update the icons size
            this.UpdateIconsSize();

            int iconSpacing = 5;
            // The corner zones are excluded, and 5 is added because the last icon needs no
            // trailing gap. For 120x80, r=10 and 16px icons: rows = 65/21 = 3 and cols = 105/21 =
            // 5, which gives room for 2*3 + 2*5 = 16 icons.
            int iconsRows = ((int)this.Height - 2 * this.roundedLenght + iconSpacing) / ((int)(this.iconsSize.Height) + iconSpacing);
            int iconsCols = ((int)this.Width - 2 * this.roundedLenght + iconSpacing) / ((int)(this.iconsSize.Width) + iconSpacing);
            int i = 0;

            PointF iconLocation;
            int row = 0;
            int col = 0;
            // 1° Upper-Right Corner Vertical
            // NOTE: the iconLocation from the AuraIcon is at the upper-left side of its body
            iconLocation = new PointF(this.Width - this.iconsSize.Height/2, this.roundedLenght);
            // Null entries are skipped without using up a slot, and i keeps advancing across all
            // four runs.
            while (i < this.icons.Count && row < iconsRows)
            {
                if (this.icons[i] != null)
                {
                    this.icons[i].Location = iconLocation;
                    this.icons[i].Visible = true;
                    iconLocation.Y += this.iconsSize.Height + iconSpacing;
                    row++;
                }
                i++;
            }

            // 2° Lower-Right Horizontal
            col = 0;
            // The first bottom icon sits left of the bottom-right arc and is centred on the bottom
            // line. Each next one is placed 21 pixels further left in the example.
            iconLocation = new PointF(this.Width - this.iconsSize.Width - this.roundedLenght, this.Height - this.iconsSize.Height/2);
            while (i < this.icons.Count && col < iconsCols)
            {
                if (this.icons[i] != null)
                {
                    this.icons[i].Location = iconLocation;
                    this.icons[i].Visible = true;
                    iconLocation.X -= this.iconsSize.Height + iconSpacing;
                    col++;
                }
                i++;
            }
            // 3° Upper-Right Horizontal
            col = 0;
            // A negative y centres these icons on the top edge, half outside the outline.
            iconLocation = new PointF(this.Width - this.iconsSize.Width - this.roundedLenght, - this.iconsSize.Height/2);
            while (i < this.icons.Count && col < iconsCols)
            {
                if (this.icons[i] != null)
                {
                    this.icons[i].Location = iconLocation;
                    this.icons[i].Visible = true;
                    iconLocation.X -= this.iconsSize.Height + iconSpacing;
                    col++;
                }
                i++;
            }
            // 4° Upper-Left Corner Vertical
            // NOTE: the iconLocation from the AuraIcon is at the upper-left side of its body

            row = 0;
            // A negative x centres these icons on the left edge, starting below the top-left arc.
            iconLocation = new PointF(-this.iconsSize.Height/2, this.roundedLenght);
            while (i < this.icons.Count && row < iconsRows)
            {
                if (this.icons[i] != null)
                {
                    this.icons[i].Location = iconLocation;
                    this.icons[i].Visible = true;
                    iconLocation.Y += this.iconsSize.Height + iconSpacing;
                    row++;
                }
                i++;
            }
            // 5° Hide the remaining icons
            for (; i < this.icons.Count; i++)
            {
                if (this.icons[i] != null)
                {
                    this.icons[i].Visible = false;
                }
            }
        }
    }
}
