// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region SuperTooltip

    /// <summary>Arguments of SuperTooltip.BeforeTooltipDisplay; Location may be moved.</summary>
    public class SuperTooltipEventArgs : EventArgs
    {
        internal SuperTooltipEventArgs(object source, Point location)
        {
            this.Source = source;
            this.Location = location;
        }

        /// <summary>The item or control the tooltip belongs to.</summary>
        public object Source { get; private set; }

        /// <summary>Screen point of the tooltip's top-left corner.</summary>
        public Point Location { get; set; }
    }

    /// <summary>Handler of SuperTooltip.BeforeTooltipDisplay.</summary>
    public delegate void SuperTooltipEventHandler(object sender, SuperTooltipEventArgs e);

    /// <summary>Content of a super tooltip: header, body, footer.</summary>
    public class SuperTooltipInfo
    {
        internal readonly string Header;
        internal readonly string Footer;
        internal readonly string Body;
        internal readonly bool HeaderVisible;
        internal readonly bool FooterVisible;

        /// <summary>Creates the content.</summary>
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color, bool headerVisible, bool footerVisible, Size customSize)
        {
            // The bodyImage, footerImage, color and customSize arguments are dropped here, so this
            // stub's tooltip shows plain header, body and footer text only. DotNetBar's
            // SuperTooltipInfo keeps them and uses them for the images, colour scheme and custom
            // size of the tooltip.
            this.Header = headerText ?? string.Empty;
            this.Footer = footerText ?? string.Empty;
            this.Body = bodyText ?? string.Empty;
            this.HeaderVisible = headerVisible;
            this.FooterVisible = footerVisible;
        }
    }

    /// <summary>Shows rich tooltips for items when the mouse rests on them.</summary>
    public class SuperTooltip : Component
    {
        /// <summary>Creates the component.</summary>
        public SuperTooltip()
        {
            this.DefaultFont = SystemFonts.DefaultFont;
        }

        /// <summary>Font of the tooltip text.</summary>
        public Font DefaultFont { get; set; }

        /// <summary>Licence key text; not checked.</summary>
        public string LicenseKey { get; set; }

        /// <summary>Raised before a tooltip shows; the handler may move it.</summary>
        public event SuperTooltipEventHandler BeforeTooltipDisplay;

        /// <summary>Gives an item (or a control) its tooltip; null removes it.</summary>
        public void SetSuperTooltip(object target, SuperTooltipInfo info)
        {
            BaseItem item = target as BaseItem;
            if (item != null)
            {
                item.SuperTooltip = info == null ? null : this;
                item.SuperTooltipInfo = info;
                return;
            }
            Control control = target as Control;
            if (control != null && info != null)
            {
                control.MouseHover += (s, e) => this.Show(control, control.RectangleToScreen(control.ClientRectangle), info);
                control.MouseLeave += (s, e) => TooltipPopup.HideAll();
            }
        }

        internal void Show(object source, Rectangle screenBounds, SuperTooltipInfo info)
        {
            SuperTooltipEventArgs e = new SuperTooltipEventArgs(source, new Point(screenBounds.Left, screenBounds.Bottom + 2));
            this.BeforeTooltipDisplay?.Invoke(this, e);
            TooltipPopup.ShowAt(info.HeaderVisible ? info.Header : null, info.Body + (info.FooterVisible && info.Footer.Length > 0 ? "\n\n" + info.Footer : string.Empty), e.Location, this.DefaultFont);
        }
    }

    /// <summary>The window a tooltip is drawn in.</summary>
    internal class TooltipPopup : Form
    {
        private static TooltipPopup current;
        private string header;
        private string body;

        private TooltipPopup()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.BackColor = SystemColors.Info;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        internal static void ShowAt(string header, string body, Point location, Font font)
        {
            HideAll();
            TooltipPopup popup = new TooltipPopup { header = header, body = body, Font = font ?? SystemFonts.DefaultFont };
            Size h = string.IsNullOrEmpty(header) ? Size.Empty : TextRenderer.MeasureText(header, new Font(popup.Font, FontStyle.Bold));
            Size b = TextRenderer.MeasureText(body ?? string.Empty, popup.Font, new Size(260, 0), TextFormatFlags.WordBreak);
            popup.Size = new Size(Math.Max(h.Width, b.Width) + 16, h.Height + b.Height + (h.IsEmpty ? 10 : 16));
            popup.Location = location;
            current = popup;
            popup.Show();
        }

        internal static void HideAll()
        {
            if (current == null) return;
            current.Close();
            current.Dispose();
            current = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, this.Width - 1, this.Height - 1);
            int y = 5;
            if (!string.IsNullOrEmpty(this.header))
            {
                using (Font bold = new Font(this.Font, FontStyle.Bold))
                {
                    TextRenderer.DrawText(e.Graphics, this.header, bold, new Point(8, y), SystemColors.InfoText);
                    y += TextRenderer.MeasureText(this.header, bold).Height + 6;
                }
            }
            TextRenderer.DrawText(e.Graphics, this.body, this.Font, new Rectangle(8, y, this.Width - 16, this.Height - y), SystemColors.InfoText, TextFormatFlags.WordBreak);
        }
    }

    #endregion

    #region Balloon and LabelX

    /// <summary>A balloon window with a tip, shown next to a rectangle of the screen.</summary>
    public class Balloon : Form
    {
        private const int TipHeight = 14;
        private Timer animation;
        private int targetTop;

        /// <summary>Creates a hidden balloon.</summary>
        public Balloon()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.BackColor2 = Color.Empty;
            this.BorderColor = SystemColors.ControlDark;
            this.TipPosition = eTipPosition.Top;
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>Shape of the balloon.</summary>
        public eBallonStyle Style { get; set; }

        /// <summary>Second colour of the background gradient.</summary>
        public Color BackColor2 { get; set; }

        /// <summary>Colour of the outline.</summary>
        public Color BorderColor { get; set; }

        /// <summary>How the balloon appears.</summary>
        public eAlertAnimation AlertAnimation { get; set; }

        /// <summary>Edge the tip is on.</summary>
        public eTipPosition TipPosition { get; set; }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>Shows the balloon with its tip pointing at a screen rectangle (above it when the tip is at the bottom).</summary>
        public void Show(Rectangle referenceRectangle, bool balloonFocus)
        {
            Size content = this.Size;
            foreach (Control c in this.Controls)
            {
                content = new Size(Math.Max(content.Width, c.Right + 10), Math.Max(content.Height, c.Bottom + 10));
            }
            if (!this.MaximumSize.IsEmpty) content = new Size(Math.Min(content.Width, this.MaximumSize.Width), Math.Min(content.Height, this.MaximumSize.Height - TipHeight));
            bool tipBottom = this.TipPosition == eTipPosition.Bottom;
            this.Padding = tipBottom ? new Padding(0, 0, 0, TipHeight) : new Padding(0, TipHeight, 0, 0);
            if (!tipBottom)
            {
                foreach (Control c in this.Controls) c.Top += TipHeight;
            }
            this.Size = new Size(content.Width, content.Height + TipHeight);
            this.Region = new Region(this.Outline());
            this.targetTop = tipBottom ? referenceRectangle.Top - this.Height : referenceRectangle.Bottom;
            int start = this.AlertAnimation == eAlertAnimation.BottomToTop ? this.targetTop + 20 : this.targetTop;
            this.Location = new Point(referenceRectangle.Left, start);
            if (balloonFocus) this.Show(); else this.Show(this.Owner);
            if (start != this.targetTop)
            {
                this.animation = new Timer { Interval = 15 };
                this.animation.Tick += (s, e) =>
                {
                    this.Top = Math.Max(this.targetTop, this.Top - 4);
                    if (this.Top == this.targetTop) this.animation.Stop();
                };
                this.animation.Start();
            }
        }

        private GraphicsPath Outline()
        {
            bool tipBottom = this.TipPosition == eTipPosition.Bottom;
            Rectangle body = new Rectangle(0, tipBottom ? 0 : TipHeight, this.Width - 1, this.Height - TipHeight - 1);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(body);
            int x = Math.Min(20, this.Width / 3);
            path.AddPolygon(tipBottom
                ? new[] { new Point(x, body.Bottom - 1), new Point(x + 14, body.Bottom - 1), new Point(x, this.Height - 1) }
                : new[] { new Point(x, body.Top + 1), new Point(x + 14, body.Top + 1), new Point(x, 0) });
            path.FillMode = FillMode.Winding;
            return path;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle r = this.ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0) return;
            using (Brush brush = this.BackColor2.IsEmpty ? (Brush)new SolidBrush(this.BackColor) : new LinearGradientBrush(r, this.BackColor, this.BackColor2, 90f))
            using (GraphicsPath path = this.Outline())
            using (Pen pen = new Pen(this.BorderColor))
            {
                e.Graphics.FillPath(brush, path);
                e.Graphics.DrawPath(pen, path);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) this.animation?.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A label whose text may wrap and be aligned vertically.</summary>
    public class LabelX : Label
    {
        private StringAlignment textLineAlignment = StringAlignment.Center;

        /// <summary>Whether the text wraps within MaximumSize.</summary>
        public bool WordWrap { get; set; }

        /// <summary>Vertical alignment of the text.</summary>
        public StringAlignment TextLineAlignment
        {
            get { return this.textLineAlignment; }
            set
            {
                this.textLineAlignment = value;
                this.TextAlign = value == StringAlignment.Near ? ContentAlignment.TopLeft : value == StringAlignment.Far ? ContentAlignment.BottomLeft : ContentAlignment.MiddleLeft;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (!this.WordWrap) return base.GetPreferredSize(proposedSize);
            int max = this.MaximumSize.Width > 0 ? this.MaximumSize.Width : int.MaxValue;
            Size s = TextRenderer.MeasureText(this.Text, this.Font, new Size(max, 0), TextFormatFlags.WordBreak);
            return new Size(s.Width + this.Padding.Horizontal, s.Height + this.Padding.Vertical);
        }
    }

    #endregion
}
