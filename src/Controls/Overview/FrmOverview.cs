/*
 * Keeps a single tool window that draws a scaled-down picture of a diagram and a red frame over
 * the part the diagram control shows. A left click or drag in the window scrolls the diagram.
 * Setting Diagram moves the event handlers from the old diagram to the new one. Diagram paints
 * invalidate the window so the frame follows at once, while the costly picture is rebuilt only
 * after the paints pause, through the timer and Refresh. The picture is made lazily in OnPaint
 * whenever pictureDirty is set. pictureSize, in diagram units, converts between window and diagram
 * coordinates both when painting and when scrolling.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Overview
{
    /// <summary>
    /// A small tool window that shows the whole active diagram scaled down, with a rectangle
    /// around the part the canvas shows. Clicking or dragging in it moves the canvas there. There
    /// is one window for the program (<see cref="Instance"/>); closing it only hides it.
    /// </summary>
    public class FrmOverview : Form
    {
        #region Fields

        /// <summary>
        /// Created on first use by Instance and replaced once it has been disposed.
        /// </summary>
        private static FrmOverview instance;

        private Crainiate.ERM4.Diagram diagram;
        /// <summary>
        /// Owned by the window; it is disposed whenever it is rebuilt and when the window is
        /// disposed.
        /// </summary>
        private Image picture;
        /// <summary>
        /// Diagram size the picture stands for; dividing the drawn width by it gives window pixels
        /// per diagram unit.
        /// </summary>
        private Size pictureSize;
        /// <summary>
        /// Starts true so the first paint builds a picture.
        /// </summary>
        private bool pictureDirty = true;
        private readonly Timer repaintTimer;

        #endregion

        #region Constructor

        private FrmOverview()
        {
            this.Text = "Overview";
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(240, 180);
            this.BackColor = Color.White;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);

            // Canvas paints come in bursts while the user drags; the picture is made again once
            // they have stopped for half a second.
            this.repaintTimer = new Timer();
            // Each diagram paint restarts this countdown, so the picture is rebuilt only after
            // half a second with no paints.
            this.repaintTimer.Interval = 500;
            this.repaintTimer.Tick += this.onRepaintTimerTick;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The one overview window (made again if it was disposed).
        /// </summary>
        public static FrmOverview Instance
        {
            get
            {
                // A disposed instance is replaced, so callers always get a usable window.
                if (instance == null || instance.IsDisposed)
                    instance = new FrmOverview();
                return instance;
            }
        }

        /// <summary>
        /// The diagram shown, or null for none.
        /// </summary>
        public Crainiate.ERM4.Diagram Diagram
        {
            get { return this.diagram; }
            set
            {
                // Handlers are moved only when the diagram really changes, which avoids
                // subscribing twice.
                if (this.diagram != value)
                {
                    if (this.diagram != null)
                        this.unhook(this.diagram);

                    this.diagram = value;

                    if (this.diagram != null)
                    {
                        this.diagram.Paint += this.onDiagramPaint;
                        this.diagram.Scroll += this.onDiagramViewChanged;
                        this.diagram.Resize += this.onDiagramViewChanged;
                        this.diagram.ZoomChanged += this.onDiagramViewChanged;
                        this.diagram.Disposed += this.onDiagramDisposed;
                    }
                }
                // Refresh runs even when the value is unchanged, so setting the same diagram
                // rebuilds the picture.
                this.Refresh();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes the picture of the diagram again and redraws the window.
        /// </summary>
        public override void Refresh()
        {
            this.pictureDirty = true;
            base.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.diagram == null)
                return;

            // Building only during paint means a hidden window never exports the diagram.
            if (this.pictureDirty)
                this.makePicture();
            // If the export failed, only the white background is shown.
            if (this.picture == null)
                return;

            RectangleF area = this.pictureArea();
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            e.Graphics.DrawImage(this.picture, area);
            e.Graphics.DrawRectangle(Pens.Gray, area.X, area.Y, area.Width, area.Height);

            RectangleF view = this.visibleArea();
            // Example: a diagram 1000 units wide drawn 232 px wide gives 0.232, so a view starting
            // at x=500 appears at area.X+116.
            float scale = area.Width / this.pictureSize.Width;
            RectangleF frame = new RectangleF(area.X + view.X * scale, area.Y + view.Y * scale, view.Width * scale, view.Height * scale);
            // Clips the frame to the picture when the canvas shows space outside the diagram.
            frame.Intersect(area);
            using (Pen pen = new Pen(Color.Red, 2))
            {
                // Subtracting 1 keeps the right and bottom edges inside; the minimum of 1 keeps a
                // tiny frame visible.
                e.Graphics.DrawRectangle(pen, frame.X, frame.Y, Math.Max(1, frame.Width - 1), Math.Max(1, frame.Height - 1));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button scrolls; OnMouseMove repeats this while it is held, which lets
            // the user drag.
            if (e.Button == MouseButtons.Left)
                this.scrollDiagramTo(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                this.scrollDiagramTo(e.Location);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The window is kept for the next show; only the program's end disposes it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // The close is cancelled and the window hidden, so Instance returns the same
                // window next time.
                e.Cancel = true;
                this.Hide();
                return;
            }
            base.OnFormClosing(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Diagram paints are ignored while hidden, so the picture may be stale and is rebuilt
            // on show.
            if (this.Visible)
                this.pictureDirty = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.diagram != null)
                    this.unhook(this.diagram);
                this.diagram = null;
                // Disposing stops the timer and its Tick handler.
                this.repaintTimer.Dispose();
                if (this.picture != null)
                    this.picture.Dispose();
                this.picture = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Draws the whole diagram (not only the part around its elements) through its own
        /// picture export, at 100 %.
        /// </summary>
        private void makePicture()
        {
            // Cleared first so a failed export is not retried on every paint, only after the next
            // Refresh or show.
            this.pictureDirty = false;
            if (this.picture != null)
                this.picture.Dispose();
            this.picture = null;

            Crainiate.ERM4.Component settings = Crainiate.ERM4.Component.Instance;
            // ClipExport lives on the shared Component instance; it is switched off for the export
            // and restored in finally even when Save throws.
            bool clip = settings.ClipExport;
            try
            {
                settings.ClipExport = false;
                using (MemoryStream stream = new MemoryStream())
                {
                    // The PNG is written to memory and read back from position 0.
                    this.diagram.Save(stream, Crainiate.ERM4.SaveFormat.Png);
                    stream.Position = 0;
                    using (Image image = Image.FromStream(stream))
                    {
                        // Copying into a new Bitmap frees the picture from the stream, which
                        // Image.FromStream needs open while the image is used and which is
                        // disposed here.
                        this.picture = new Bitmap(image);
                    }
                }
                this.pictureSize = this.diagram.DiagramSize;
                // Falls back to the bitmap's pixel size when the diagram reports no positive size.
                if (this.pictureSize.Width <= 0 || this.pictureSize.Height <= 0)
                    this.pictureSize = this.picture.Size;
            }
            catch (ArgumentException)
            {
                // Decoding or GDI+ failures leave no picture; other exceptions propagate to the
                // caller.
                this.picture = null;
            }
            catch (ExternalException)
            {
                this.picture = null;
            }
            finally
            {
                settings.ClipExport = clip;
            }
        }

        /// <summary>
        /// Where the picture is drawn: as large as fits the window, keeping its proportions.
        /// </summary>
        private RectangleF pictureArea()
        {
            Size client = this.ClientSize;
            // Leaves 4 px on each side. Example: a 240x180 client and a 1000x500 diagram give
            // min(0.232, 0.344) = 0.232, a 232x116 area placed at (4, 32).
            float scale = Math.Min((client.Width - 8f) / this.pictureSize.Width, (client.Height - 8f) / this.pictureSize.Height);
            // The floor keeps a very small window from producing a zero or negative scale.
            scale = Math.Max(scale, 0.001f);
            float width = this.pictureSize.Width * scale;
            float height = this.pictureSize.Height * scale;
            return new RectangleF((client.Width - width) / 2, (client.Height - height) / 2, width, height);
        }

        /// <summary>
        /// The part of the diagram the canvas shows, in diagram units.
        /// </summary>
        private RectangleF visibleArea()
        {
            // Zoom is in percent and AutoScrollPosition is negative when scrolled. Example: zoom
            // 200, scroll (-400,-200) and an 800x600 client give (200, 100, 400, 300).
            float scale = this.diagram.Zoom / 100f;
            Point scroll = this.diagram.AutoScrollPosition;
            Size client = this.diagram.ClientSize;
            return new RectangleF(-scroll.X / scale, -scroll.Y / scale, client.Width / scale, client.Height / scale);
        }

        private void scrollDiagramTo(Point location)
        {
            if (this.diagram == null || this.picture == null)
                return;

            RectangleF area = this.pictureArea();
            float scale = area.Width / this.pictureSize.Width;
            // Turns the window point into diagram units using the same area and scale as OnPaint.
            this.diagram.ScrollToPoint(new PointF((location.X - area.X) / scale, (location.Y - area.Y) / scale));
            // Redraws the frame at once without rebuilding the picture.
            this.Invalidate();
        }

        private void unhook(Crainiate.ERM4.Diagram oldDiagram)
        {
            // Must mirror the subscriptions made in the Diagram setter so the old diagram stops
            // calling into this window.
            oldDiagram.Paint -= this.onDiagramPaint;
            oldDiagram.Scroll -= this.onDiagramViewChanged;
            oldDiagram.Resize -= this.onDiagramViewChanged;
            oldDiagram.ZoomChanged -= this.onDiagramViewChanged;
            oldDiagram.Disposed -= this.onDiagramDisposed;
        }

        private void onDiagramPaint(object sender, PaintEventArgs e)
        {
            if (!this.Visible)
                return;
            // The frame follows every paint (scrolling by wheel or by dragging raises no Scroll).
            this.Invalidate();
            // Stopping before starting restarts the countdown instead of letting an earlier one
            // finish.
            this.repaintTimer.Stop();
            this.repaintTimer.Start();
        }

        private void onRepaintTimerTick(object sender, EventArgs e)
        {
            // Stopped first so each pause in paints triggers exactly one rebuild.
            this.repaintTimer.Stop();
            if (this.Visible)
                this.Refresh();
        }

        private void onDiagramViewChanged(object sender, EventArgs e)
        {
            // Scrolling, resizing and zooming move only the frame, so invalidating is enough.
            if (this.Visible)
                this.Invalidate();
        }

        private void onDiagramDisposed(object sender, EventArgs e)
        {
            // Setting Diagram to null unhooks the disposed diagram and clears the window.
            if (sender == this.diagram)
                this.Diagram = null;
        }

        #endregion
    }
}
