using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Property.Controls
{
    /// <summary>
    /// The zoom slider of the status bar: a track with a thumb the user drags or clicks to. The
    /// left half of the track runs from 10 % to 100 % (at the middle mark) and the right half,
    /// the second scale, from 100 % to 400 %.
    /// </summary>
    public class SliderControl : Control
    {
        #region Constants

        private const int MinimumZoom = 10;
        private const int MiddleZoom = 100;
        private const int MaximumZoom = 400;
        private const int ThumbWidth = 8;

        #endregion

        #region Fields

        private int maximum = 100;
        private int value;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a slider from 0 to 100.
        /// </summary>
        public SliderControl()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            this.Size = new Size(150, 20);
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when <see cref="Value"/> changes.
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Properties

        /// <summary>
        /// The largest value (the right end of the track).
        /// </summary>
        [DefaultValue(100)]
        public int Maximum
        {
            get { return this.maximum; }
            set
            {
                this.maximum = Math.Max(1, value);
                if (this.value > this.maximum)
                    this.Value = this.maximum;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The thumb's position, from 0 to <see cref="Maximum"/>.
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get { return this.value; }
            set
            {
                int newValue = Math.Max(0, Math.Min(this.maximum, value));
                if (newValue == this.value)
                    return;

                this.value = newValue;
                this.Invalidate();
                if (this.ValueChanged != null)
                    this.ValueChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The zoom in percent that a slider value stands for: on the first scale the left half
        /// of the track maps to 10-100 %, on the second scale the right half to 100-400 %.
        /// </summary>
        /// <param name="value">The slider value.</param>
        /// <param name="secondScale">True for a value in the right half of the track.</param>
        /// <returns>The zoom in whole percent.</returns>
        public int ChangeDisplayValue(int value, bool secondScale)
        {
            float half = this.maximum / 2f;
            float zoom;
            if (secondScale)
                zoom = MiddleZoom + (value - half) * (MaximumZoom - MiddleZoom) / half;
            else
                zoom = MinimumZoom + value * (MiddleZoom - MinimumZoom) / half;

            int result = (int)Math.Round(zoom);
            return Math.Max(MinimumZoom, Math.Min(MaximumZoom, result));
        }

        /// <summary>
        /// The slider value that shows a zoom: the reverse of <see cref="ChangeDisplayValue"/>.
        /// </summary>
        /// <param name="zoom">The zoom in percent.</param>
        /// <returns>The value, from 0 to <see cref="Maximum"/>.</returns>
        public int ValueFromZoom(float zoom)
        {
            float half = this.maximum / 2f;
            float position;
            if (zoom <= MiddleZoom)
                position = (zoom - MinimumZoom) * half / (MiddleZoom - MinimumZoom);
            else
                position = half + (zoom - MiddleZoom) * half / (MaximumZoom - MiddleZoom);

            return Math.Max(0, Math.Min(this.maximum, (int)Math.Round(position)));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle track = this.trackBounds();
            int middleY = this.ClientSize.Height / 2;

            e.Graphics.DrawLine(SystemPens.ControlDark, track.Left, middleY, track.Right, middleY);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, track.Left, middleY + 1, track.Right, middleY + 1);

            // The mark of 100 %.
            int middleX = track.Left + track.Width / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, middleX, middleY - 4, middleX, middleY + 4);

            int thumbX = track.Left + (int)((long)track.Width * this.value / this.maximum);
            Rectangle thumb = new Rectangle(thumbX - ThumbWidth / 2, middleY - 6, ThumbWidth, 12);
            e.Graphics.FillRectangle(this.Enabled ? SystemBrushes.Control : SystemBrushes.ControlLight, thumb);
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, thumb);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                this.Value = this.valueAt(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                this.Value = this.valueAt(e.X);
        }

        private Rectangle trackBounds()
        {
            return new Rectangle(ThumbWidth, 0, Math.Max(1, this.ClientSize.Width - 2 * ThumbWidth), this.ClientSize.Height);
        }

        private int valueAt(int x)
        {
            Rectangle track = this.trackBounds();
            return (int)Math.Round((double)(x - track.Left) * this.maximum / track.Width);
        }

        #endregion
    }
}
