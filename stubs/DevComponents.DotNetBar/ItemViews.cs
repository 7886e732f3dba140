// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Builds the controls and menu entries that show items, lays them out and opens drop-downs.</summary>
    internal static class ItemViews
    {
        #region Views in bars

        /// <summary>
        /// Each item is turned into its own Windows Forms control placed on the host, and
        /// containers add no control of their own: their sub-items go straight onto the host. In
        /// DotNetBar, items are components rather than controls, and the bar or ribbon that holds
        /// them paints them itself.
        /// </summary>
        internal static void Build(Control hostControl, IItemHost host, IEnumerable<BaseItem> items, List<Control> created)
        {
            foreach (BaseItem item in items)
            {
                if (item is ItemContainer)
                {
                    Build(hostControl, host, item.SubItems, created);
                    continue;
                }
                Control view = item.CreateView(host);
                item.View = view;
                if (view == null) continue;
                if (view.Parent != hostControl)
                {
                    hostControl.Controls.Add(view);
                }
                view.Visible = item.Visible;
                created.Add(view);
                AttachTooltip(view, item, host);
            }
        }

        internal static void Clear(Control hostControl, List<Control> created)
        {
            foreach (Control view in created)
            {
                if (view is ItemButton || view is ItemCheckBox || view is ItemLabel)
                {
                    hostControl.Controls.Remove(view);
                    view.Dispose();
                }
            }
            created.Clear();
        }

        /// <summary>Places an item at a point and returns its size; a large button takes the full height.</summary>
        internal static Size Arrange(BaseItem item, Point at, int fullHeight, bool apply)
        {
            if (!item.Visible) return Size.Empty;
            ItemContainer container = item as ItemContainer;
            if (container != null)
            {
                bool vertical = container.LayoutOrientation == eOrientation.Vertical;
                int width = 0, height = 0;
                foreach (BaseItem sub in container.SubItems)
                {
                    Point p = vertical ? new Point(at.X, at.Y + height) : new Point(at.X + width, at.Y);
                    Size s = Arrange(sub, p, fullHeight, apply);
                    if (s.IsEmpty) continue;
                    if (vertical)
                    {
                        width = Math.Max(width, s.Width);
                        height += s.Height + container.ItemSpacing;
                    }
                    else
                    {
                        width += s.Width + container.ItemSpacing;
                        height = Math.Max(height, s.Height);
                    }
                }
                Size size = new Size(Math.Max(width, container.MinimumSize.Width), Math.Max(height, container.MinimumSize.Height));
                if (apply) container.DisplayRectangle = new Rectangle(at, size);
                return size;
            }
            Control view = item.View;
            if (view == null) return Size.Empty;
            Size preferred = view is ComboBox || item is ControlContainerItem ? view.Size : view.GetPreferredSize(Size.Empty);
            ButtonItem button = item as ButtonItem;
            if (button != null && button.ImagePosition == eImagePosition.Top && fullHeight > 0)
            {
                preferred.Height = fullHeight;
            }
            if (apply)
            {
                view.Bounds = new Rectangle(at, preferred);
                item.DisplayRectangle = view.Bounds;
            }
            return preferred;
        }

        internal static Image Scale(Image image, Size fixedSize, int max)
        {
            if (image == null) return null;
            Size size = fixedSize;
            if (size.IsEmpty)
            {
                if (image.Width <= max && image.Height <= max) return image;
                double f = Math.Min((double)max / image.Width, (double)max / image.Height);
                size = new Size(Math.Max(1, (int)(image.Width * f)), Math.Max(1, (int)(image.Height * f)));
            }
            return new Bitmap(image, size);
        }

        private static void AttachTooltip(Control view, BaseItem item, IItemHost host)
        {
            // After a press the tooltip stays away until the mouse leaves the item: a dialog the
            // click opens would otherwise get the tooltip shown over the item until it closes.
            bool pressed = false;
            view.MouseHover += (s, e) =>
            {
                if (pressed) return;
                Rectangle screen = view.RectangleToScreen(view.ClientRectangle);
                if (item.SuperTooltip != null)
                {
                    item.SuperTooltip.Show(item, screen, item.SuperTooltipInfo);
                }
                else if (host.ShowToolTips && item.Tooltip.Length > 0)
                {
                    TooltipPopup.ShowAt(item.Text, item.Tooltip, new Point(screen.Left, screen.Bottom + 2), null);
                }
            };
            view.MouseLeave += (s, e) => { pressed = false; TooltipPopup.HideAll(); };
            view.MouseDown += (s, e) => { pressed = true; TooltipPopup.HideAll(); };
            view.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    host.Ribbon?.ShowItemMenu(item, view, e.Location);
                }
            };
        }

        #endregion

        #region Menus

        /// <summary>Fills a menu with items; containers are flattened, a separator marks each group.</summary>
        internal static void FillMenu(ToolStripItemCollection target, IEnumerable<BaseItem> items)
        {
            foreach (BaseItem item in items)
            {
                if (!item.Visible) continue;
                if ((item.BeginGroup || item is ItemContainer) && target.Count > 0 && !(target[target.Count - 1] is ToolStripSeparator))
                {
                    target.Add(new ToolStripSeparator());
                }
                if (item is ItemContainer)
                {
                    FillMenu(target, item.SubItems);
                    continue;
                }
                ToolStripItem menuItem = item.CreateMenuItem();
                item.MenuItem = menuItem;
                if (menuItem != null) target.Add(menuItem);
            }
        }

        /// <summary>After a menu is shown, stores where each item (and container) ended up.</summary>
        internal static Rectangle Measure(IEnumerable<BaseItem> items)
        {
            Rectangle all = Rectangle.Empty;
            foreach (BaseItem item in items)
            {
                Rectangle r = item is ItemContainer ? Measure(item.SubItems) : (item.MenuItem != null && item.MenuItem.Available ? item.MenuItem.Bounds : Rectangle.Empty);
                if (r.IsEmpty) continue;
                item.DisplayRectangle = r;
                all = all.IsEmpty ? r : Rectangle.Union(all, r);
            }
            return all;
        }

        internal static ToolStripMenuItem CreateMenuButton(ButtonItem button)
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(button.Text, button.DisplayImage)
            {
                Name = button.Name,
                Enabled = button.Enabled,
                Checked = button.Checked
            };
            if (!button.ForeColor.IsEmpty) menuItem.ForeColor = button.ForeColor;
            if (button.Shortcuts.Count > 0)
            {
                menuItem.ShortcutKeyDisplayString = ShortcutsCollection.Display(button.Shortcuts[0]);
            }
            menuItem.Click += (s, e) =>
            {
                if (button.SubItems.Count == 0 || !button.AutoExpandOnClick)
                {
                    button.OnViewClick(null, false);
                }
            };
            if (button.SubItems.Count > 0)
            {
                menuItem.DropDownItems.Add(new ToolStripMenuItem());
                menuItem.DropDownOpening += (s, e) =>
                {
                    menuItem.DropDownItems.Clear();
                    FillMenu(menuItem.DropDownItems, button.SubItems);
                    button.SetExpanded(true, true);
                };
                menuItem.DropDownOpened += (s, e) =>
                {
                    Measure(button.SubItems);
                    if (!button.PopupLocation.IsEmpty && menuItem.Owner != null)
                    {
                        menuItem.DropDown.Location = menuItem.Owner.PointToScreen(button.PopupLocation);
                    }
                };
                menuItem.DropDownClosed += (s, e) => button.SetExpanded(false, true);
            }
            return menuItem;
        }

        /// <summary>Opens or closes the drop-down of an item after code set Expanded.</summary>
        internal static void ShowExpanded(BaseItem item, bool expanded)
        {
            ToolStripMenuItem menuItem = item.MenuItem as ToolStripMenuItem;
            if (menuItem != null && menuItem.Owner != null && menuItem.Owner.Visible)
            {
                if (expanded) menuItem.ShowDropDown(); else menuItem.HideDropDown();
                return;
            }
            ItemButton view = item.View as ItemButton;
            if (view == null) return;
            if (!expanded)
            {
                view.Menu?.Close();
                return;
            }
            ContextMenuStrip menu = new ContextMenuStrip();
            FillMenu(menu.Items, item.SubItems);
            menu.Closed += (s, e) =>
            {
                item.SetExpanded(false, true);
                view.Menu = null;
            };
            view.Menu = menu;
            ButtonItem button = item as ButtonItem;
            Point location = button != null && !button.PopupLocation.IsEmpty ? button.PopupLocation : new Point(0, view.Height);
            menu.Show(view, location);
            Measure(item.SubItems);
        }

        #endregion
    }

    #region View controls

    /// <summary>Shows a button, tab or customise item in a bar: text, image, checked look, drop-down arrow.</summary>
    internal class ItemButton : Button
    {
        private const int ArrowWidth = 12;
        private static readonly Font BoldFont = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
        private readonly BaseItem item;
        private readonly IItemHost host;
        private bool arrowHit;

        internal ContextMenuStrip Menu;

        internal ItemButton(BaseItem item, IItemHost host)
        {
            this.item = item;
            this.host = host;
            // Ribbon items don't take the focus, so an open in-place edit keeps it.
            this.SetStyle(ControlStyles.Selectable, false);
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.Margin = Padding.Empty;
            this.UseVisualStyleBackColor = false;
            this.BackColor = Color.Transparent;
            this.item.AppearanceChanged += this.onItemChanged;
            this.Sync();
        }

        private bool HasArrow
        {
            get { return this.item is QatCustomizeItem || (this.item as ButtonItem)?.ShowArrow == true; }
        }

        private void Sync()
        {
            ButtonItem button = this.item as ButtonItem;
            Image image = button?.DisplayImage;
            bool compact = this.host != null && this.host.Compact && image != null;
            string text = this.item.Text.Length == 0 && image == null ? this.item.Name : this.item.Text;
            if (this.item is QatCustomizeItem) text = string.Empty;
            this.Text = compact ? string.Empty : text.Replace("&", "&&");
            this.Image = image;
            this.TextImageRelation = button != null && button.ImagePosition == eImagePosition.Top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            this.Padding = new Padding(2, 2, this.HasArrow ? ArrowWidth : 2, 2);
            this.Enabled = this.item.Enabled;
            this.Visible = this.item.Visible;
            bool on = (button != null && button.Checked) || (this.item as RibbonTabItem)?.Checked == true;
            this.BackColor = on ? SystemColors.GradientActiveCaption : Color.Transparent;
            this.ForeColor = button != null && !button.ForeColor.IsEmpty ? button.ForeColor : SystemColors.ControlText;
            this.Font = (this.item as RibbonTabItem)?.Checked == true ? BoldFont : SystemFonts.DefaultFont;
        }

        private void onItemChanged(object sender, EventArgs e)
        {
            this.Sync();
            this.Parent?.PerformLayout();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size text = this.Text.Length == 0 ? Size.Empty : TextRenderer.MeasureText(this.Text, this.Font);
            Size image = this.Image != null ? this.Image.Size : Size.Empty;
            bool above = this.TextImageRelation == TextImageRelation.ImageAboveText;
            int width = above ? Math.Max(text.Width, image.Width) : text.Width + image.Width + (text.Width > 0 && image.Width > 0 ? 2 : 0);
            int height = above ? text.Height + image.Height + 2 : Math.Max(text.Height, image.Height);
            return new Size(width + this.Padding.Horizontal + 4, height + this.Padding.Vertical + 4);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.arrowHit = this.HasArrow && e.X >= this.Width - ArrowWidth;
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            bool arrow = this.arrowHit;
            this.arrowHit = false;
            this.item.OnViewClick(this, arrow);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!this.HasArrow) return;
            int x = this.Width - ArrowWidth / 2 - 3, y = this.Height / 2 - 1;
            using (SolidBrush brush = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.GrayText))
            {
                e.Graphics.FillPolygon(brush, new[] { new Point(x - 3, y), new Point(x + 4, y), new Point(x, y + 4) });
            }
        }

        protected override void Dispose(bool disposing)
        {
            this.item.AppearanceChanged -= this.onItemChanged;
            base.Dispose(disposing);
        }
    }

    /// <summary>Shows a check box item.</summary>
    internal class ItemCheckBox : CheckBox
    {
        private readonly CheckBoxItem item;

        internal ItemCheckBox(CheckBoxItem item)
        {
            this.item = item;
            this.AutoCheck = false;
            this.AutoSize = true;
            this.Margin = Padding.Empty;
            this.Padding = new Padding(2);
            this.item.AppearanceChanged += this.onItemChanged;
            this.onItemChanged(null, EventArgs.Empty);
        }

        private void onItemChanged(object sender, EventArgs e)
        {
            this.Text = this.item.Text.Length == 0 ? this.item.Name : this.item.Text.Replace("&", "&&");
            this.Checked = this.item.Checked;
            this.Enabled = this.item.Enabled;
            this.Visible = this.item.Visible;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.item.OnViewClick(this, false);
        }

        protected override void Dispose(bool disposing)
        {
            this.item.AppearanceChanged -= this.onItemChanged;
            base.Dispose(disposing);
        }
    }

    /// <summary>The combo box of a ComboBoxItem; Enter commits the typed text.</summary>
    internal class ItemComboBox : ComboBox
    {
        private readonly ComboBoxItem item;

        internal ItemComboBox(ComboBoxItem item)
        {
            this.item = item;
            this.Margin = Padding.Empty;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                if (this.DroppedDown) this.DroppedDown = false;
                return this.item.Commit() || base.ProcessCmdKey(ref msg, keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>Shows a label item with its border line.</summary>
    internal class ItemLabel : Label
    {
        private readonly LabelItem item;

        internal ItemLabel(LabelItem item)
        {
            this.item = item;
            this.AutoSize = item.Width == 0;
            if (item.Width > 0) this.Size = new Size(item.Width, 20);
            this.Text = item.Text;
            this.Padding = new Padding(item.PaddingLeft, item.PaddingTop, item.PaddingRight, item.PaddingBottom);
            if (!item.ForeColor.IsEmpty) this.ForeColor = item.ForeColor;
            this.BackColor = item.BackColor.IsEmpty ? Color.Transparent : item.BackColor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.item.BorderType != eBorderType.SingleLine) return;
            using (Pen pen = new Pen(this.item.SingleLineColor.IsEmpty ? SystemColors.ControlDark : this.item.SingleLineColor))
            {
                Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                if ((this.item.BorderSide & eBorderSide.Bottom) != 0) e.Graphics.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
                if ((this.item.BorderSide & eBorderSide.Top) != 0) e.Graphics.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
                if ((this.item.BorderSide & eBorderSide.Left) != 0) e.Graphics.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
                if ((this.item.BorderSide & eBorderSide.Right) != 0) e.Graphics.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
            }
        }
    }

    #endregion
}
