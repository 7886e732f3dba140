/*
 * Gives every marker a location, a size, border and back colours, a visibility flag and lazily
 * created drawing tools, and leaves the actual drawing to the subclass's Render. Size changes go
 * through one setter that raises SizeChanged only when the value differs, and Width and Height
 * route through it too. The pen is updated in place when border settings change. The brush is
 * disposed on a back colour change and rebuilt by DefaultBrush on its next use.
 */
using System;
using System.Drawing;

namespace PrireNor.PM.UI.Shapes.Markers
{
    /// <summary>
    /// BaseMarker is the abstract class base for all markers.
    /// </summary>
    public abstract class BaseMarker
    {
        PointF location = new PointF (0, 0);

        SizeF size = new SizeF (10, 10);

        Color borderColor = Color.Black;
        float borderWidth = 1;

        Color backColor = Color.White;

        bool visible = true;

        /// <summary>
        /// Created on the first read of DefaultPen and reused afterwards. Setting BorderColor or
        /// BorderWidth creates it if needed and then changes it in place.
        /// </summary>
        Pen defaultPen;
        Brush defaultBrush;

        #region Events.
        
        protected virtual void OnSizeChanged ()
        {
          if (this.SizeChanged != null)
          {
            this.SizeChanged (this, EventArgs.Empty);
          }
        }


        public event EventHandler SizeChanged;

        #endregion


        protected BaseMarker ()
        {
        }

        protected BaseMarker (PointF location, SizeF size)
        {
          this.location = location;
          this.size = size;
        }

        public abstract void Render(Graphics graphics);


        public virtual PointF Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        public virtual float X
        {
            get
            {
                return location.X;
            }

            set
            {
                location.X = value;
            }
        }

        public virtual float Y
        {
            get
            {
                return location.Y;
            }
            set
            {
                location.Y = value;
            }
        }

        public virtual SizeF Size
        {
            get
            {
                return size;
            }
            set
            {
                // Setting the same size again raises no event, so handlers only see real changes.
                if (size != value)
                {
                    size = value;
                    this.OnSizeChanged ();
                }
            }
        }

        public virtual float Width
        {
            get
            {
                return size.Width;
            }

            set
            {
                // Goes through Size rather than the field so that SizeChanged is raised. Setting
                // Width to 20 on a 10x10 marker yields 20x10 and one event.
                this.Size = new SizeF (value, this.Size.Height);
            }
        }

        public virtual float Height
        {
            get
            {
                return size.Height;
            }
            
            set
            {
                this.Size = new SizeF (this.Size.Width, value);
            }
        }

        public virtual PointF Center
        {
            get
            {
                // Midpoint of the bounds: location (4, 6) with size 10x10 gives (9, 11).
                return new PointF (X + Width / 2, Y + Height / 2);
            }
        }


        public virtual Color BorderColor
        {
            get
            {
                return borderColor;
            }

            set
            {
                borderColor = value;
                this.DefaultPen.Color = borderColor;
            }
        }

        public virtual float BorderWidth
        {
            get
            {
                return borderWidth;
            }
            set
            {
                borderWidth = value;
                this.DefaultPen.Width = borderWidth;
            }
        }


        public virtual Color BackColor
        {
            get
            {
                return backColor;
            }

            set
            {
                backColor = value;

                // The old brush is disposed rather than recoloured, and DefaultBrush builds a new
                // SolidBrush with the new colour on its next read.
                if (defaultBrush != null)
                {
                    defaultBrush.Dispose();
                    defaultBrush = null;
                }
            }
        }


        public virtual bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        public virtual Pen DefaultPen
        {
            get
            {
                if (defaultPen == null)
                {
                    defaultPen = new Pen(borderColor, borderWidth);
                }

                return defaultPen;
            }
        }

        public virtual Brush DefaultBrush
        {
            get
            {
                if (defaultBrush == null)
                {
                    defaultBrush = new SolidBrush(backColor);
                }

                return defaultBrush;
            }
        }
    }
}
