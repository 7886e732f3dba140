// Stand-in for the AlphaFormTransformer library: a small replacement written from this program's calls.

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlphaFormTransformer
{
    /// <summary>
    /// A container that draws its BackgroundImage at its top left corner and, on TransformForm, gives
    /// its form the shape of the image's non-transparent pixels (plus the areas of its markers).
    /// Dragging it with the left button moves the form.
    /// </summary>
    public class AlphaFormTransformer : Control
    {
        #region Fields

        private Point dragStart;
        private bool dragging;
        private int lastDragTicks;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes an empty transformer.
        /// </summary>
        public AlphaFormTransformer()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Minimum milliseconds between two moves of the form while it is dragged.
        /// </summary>
        public uint DragSleep { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Shapes the form that holds this control: only the pixels of the background image that are
        /// not fully transparent, and the areas of the markers, stay visible. Markers are then hidden.
        /// An image without transparent pixels, or no image, leaves the form rectangular.
        /// </summary>
        /// <exception cref="InvalidOperationException">The control is not on a form.</exception>
        public void TransformForm()
        {
            Form form = this.FindForm();
            if (form == null)
            {
                throw new InvalidOperationException("The AlphaFormTransformer is not on a form.");
            }

            Bitmap image = this.BackgroundImage == null ? null : new Bitmap(this.BackgroundImage);
            try
            {
                // A region made of rectangles: a region made from a path of the same rectangles
                // takes seconds under libgdiplus.
                Region shape = new Region(Rectangle.Empty);
                bool transparent = image != null && AddOpaqueRuns(image, shape);
                foreach (Control child in this.Controls)
                {
                    AlphaFormMarker marker = child as AlphaFormMarker;
                    if (marker != null)
                    {
                        shape.Union(marker.FillBounds);
                        marker.Visible = false;
                    }
                }

                if (transparent)
                {
                    Point offset = form.PointToClient(this.PointToScreen(Point.Empty));
                    shape.Translate(offset.X, offset.Y);
                    form.Region = shape;
                }
                else
                {
                    shape.Dispose();
                }
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Adds to the region one rectangle per horizontal run of pixels with alpha above zero.
        /// Returns whether the image has any fully transparent pixel.
        /// </summary>
        private static bool AddOpaqueRuns(Bitmap image, Region shape)
        {
            Rectangle all = new Rectangle(0, 0, image.Width, image.Height);
            BitmapData data = image.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int[] row = new int[image.Width];
            bool transparent = false;
            try
            {
                for (int y = 0; y < image.Height; y++)
                {
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), row, 0, image.Width);
                    int start = -1;
                    for (int x = 0; x <= image.Width; x++)
                    {
                        bool opaque = x < image.Width && (row[x] >> 24 & 0xFF) != 0;
                        if (x < image.Width && !opaque)
                        {
                            transparent = true;
                        }
                        if (opaque && start < 0)
                        {
                            start = x;
                        }
                        else if (!opaque && start >= 0)
                        {
                            shape.Union(new Rectangle(start, y, x - start, 1));
                            start = -1;
                        }
                    }
                }
            }
            finally
            {
                image.UnlockBits(data);
            }
            return transparent;
        }

        /// <summary>
        /// Draws the background image unscaled at the top left corner, over the back colour.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
            if (this.BackgroundImage != null)
            {
                e.Graphics.DrawImage(this.BackgroundImage, new Rectangle(Point.Empty, this.BackgroundImage.Size));
            }
        }

        /// <summary>
        /// Starts dragging the form with the left button.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                this.dragging = true;
                this.dragStart = e.Location;
                this.lastDragTicks = Environment.TickCount;
            }
        }

        /// <summary>
        /// Moves the form with the mouse, at most once every DragSleep milliseconds.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Form form = this.FindForm();
            if (!this.dragging || form == null || unchecked(Environment.TickCount - this.lastDragTicks) < this.DragSleep)
            {
                return;
            }
            this.lastDragTicks = Environment.TickCount;
            form.Location = new Point(form.Left + e.X - this.dragStart.X, form.Top + e.Y - this.dragStart.Y);
        }

        /// <summary>
        /// Ends dragging.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.dragging = false;
        }

        #endregion Methods
    }
}
