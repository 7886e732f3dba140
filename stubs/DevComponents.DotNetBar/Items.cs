// Stand-in for the DevComponents DotNetBar library: a small replacement written from this program's calls.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region ButtonItem

    /// <summary>A button with text, image, check state, shortcuts and an optional drop-down of SubItems.</summary>
    public class ButtonItem : BaseItem
    {
        private Image image;
        private bool isChecked;
        private Color foreColor = Color.Empty;
        private readonly ShortcutsCollection shortcuts = new ShortcutsCollection();

        /// <summary>Whether a click opens the drop-down instead of raising Click.</summary>
        public bool AutoExpandOnClick { get; set; }

        /// <summary>What the button shows.</summary>
        public eButtonStyle ButtonStyle { get; set; }

        /// <summary>Image of the button.</summary>
        public Image Image
        {
            get { return this.image; }
            set { this.image = value; this.OnAppearanceChanged(); }
        }

        /// <summary>Small image, used on the quick access toolbar.</summary>
        public Image ImageSmall { get; set; }

        /// <summary>Size the image is drawn at; empty for its own size.</summary>
        public Size ImageFixedSize { get; set; }

        /// <summary>Vertical padding around the image.</summary>
        public int ImagePaddingVertical { get; set; }

        /// <summary>Horizontal padding around the image.</summary>
        public int ImagePaddingHorizontal { get; set; }

        /// <summary>Where the image sits; Top makes a large ribbon button.</summary>
        public eImagePosition ImagePosition { get; set; }

        /// <summary>Text colour; empty for the host's.</summary>
        public Color ForeColor
        {
            get { return this.foreColor; }
            set { this.foreColor = value; this.OnAppearanceChanged(); }
        }

        /// <summary>Width of the drop-down arrow part.</summary>
        public int SubItemsExpandWidth { get; set; }

        /// <summary>Keys that click the button.</summary>
        public ShortcutsCollection Shortcuts
        {
            get { return this.shortcuts; }
        }

        /// <summary>Whether the button shows pressed.</summary>
        public bool Checked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; this.OnAppearanceChanged(); }
        }

        /// <summary>Where the drop-down opens, relative to the control or menu showing the button; empty for below it.</summary>
        public Point PopupLocation { get; set; }

        internal virtual bool ShowArrow
        {
            get { return this.SubItems.Count > 0; }
        }

        internal virtual Image DisplayImage
        {
            get { return ItemViews.Scale(this.image, this.ImageFixedSize, this.ImagePosition == eImagePosition.Top ? 32 : 16); }
        }

        internal override Control CreateView(IItemHost host)
        {
            return new ItemButton(this, host);
        }

        internal override ToolStripItem CreateMenuItem()
        {
            return ItemViews.CreateMenuButton(this);
        }

        internal override void OnViewClick(Control view, bool arrow)
        {
            if (this.SubItems.Count > 0 && (this.AutoExpandOnClick || arrow))
            {
                this.Expanded = !this.Expanded;
            }
            else
            {
                this.RaiseClick();
            }
        }
    }

    /// <summary>The round application button that opens the start menu.</summary>
    public class Office2007StartButton : ButtonItem
    {
        private Timer pulseTimer;
        private int pulsesLeft;

        /// <summary>Creates the start button; it opens its menu on click.</summary>
        public Office2007StartButton()
        {
            this.AutoExpandOnClick = true;
            this.ShowSubItems = true;
        }

        /// <summary>How the button highlights under the mouse.</summary>
        public eHotTrackingStyle HotTrackingStyle { get; set; }

        /// <summary>Whether the drop-down arrow is drawn.</summary>
        public bool ShowSubItems { get; set; }

        internal override bool ShowArrow
        {
            get { return this.ShowSubItems && base.ShowArrow; }
        }

        /// <summary>Flashes the button the given number of times to draw the eye.</summary>
        public void Pulse(int count)
        {
            if (this.pulseTimer == null)
            {
                this.pulseTimer = new Timer { Interval = 250 };
                this.pulseTimer.Tick += this.onPulse;
            }
            this.pulsesLeft = count * 2;
            this.pulseTimer.Start();
        }

        private void onPulse(object sender, EventArgs e)
        {
            this.pulsesLeft--;
            if (this.View != null)
            {
                this.View.BackColor = this.pulsesLeft % 2 == 1 ? SystemColors.Highlight : Color.Transparent;
            }
            if (this.pulsesLeft <= 0)
            {
                this.pulseTimer.Stop();
            }
        }
    }

    #endregion

    #region CheckBoxItem

    /// <summary>Arguments of CheckBoxItem.CheckedChanged.</summary>
    public class CheckBoxChangeEventArgs : EventArgs
    {
    }

    /// <summary>Handler of CheckBoxItem.CheckedChanged.</summary>
    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);

    /// <summary>A check box item; a click flips Checked, then raises Click.</summary>
    public class CheckBoxItem : BaseItem
    {
        private bool isChecked;

        /// <summary>Whether the box is ticked; a change raises CheckedChanged.</summary>
        public bool Checked
        {
            get { return this.isChecked; }
            set
            {
                if (this.isChecked == value) return;
                this.isChecked = value;
                this.OnAppearanceChanged();
                this.CheckedChanged?.Invoke(this, new CheckBoxChangeEventArgs());
            }
        }

        /// <summary>Raised when Checked changes.</summary>
        public event CheckBoxChangeEventHandler CheckedChanged;

        internal override Control CreateView(IItemHost host)
        {
            return new ItemCheckBox(this);
        }

        internal override ToolStripItem CreateMenuItem()
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(this.Text) { Checked = this.Checked, Enabled = this.Enabled, Name = this.Name };
            menuItem.Click += (s, e) => this.OnViewClick(null, false);
            return menuItem;
        }

        internal override void OnViewClick(Control view, bool arrow)
        {
            if (!this.Enabled) return;
            this.Checked = !this.Checked;
            this.RaiseClick();
        }
    }

    #endregion

    #region ComboBoxItem

    /// <summary>A combo box item; picking an entry or pressing Enter in its text commits the value and raises Click.</summary>
    public class ComboBoxItem : BaseItem
    {
        private readonly ItemComboBox combo;
        private bool fontCombo;

        /// <summary>Creates the item with its combo box.</summary>
        public ComboBoxItem()
        {
            this.combo = new ItemComboBox(this) { Width = 100 };
            this.combo.SelectedIndexChanged += (s, e) => this.SelectedIndexChanged?.Invoke(this, e);
            this.combo.SelectionChangeCommitted += (s, e) => this.RaiseClick();
            this.combo.DropDown += (s, e) => this.SetExpanded(true, true);
            this.combo.DropDownClosed += (s, e) => this.SetExpanded(false, true);
        }

        /// <summary>Entries of the list (ComboItem or any object).</summary>
        public ComboBox.ObjectCollection Items
        {
            get { return this.combo.Items; }
        }

        /// <summary>Width of the combo box.</summary>
        public int ComboWidth
        {
            get { return this.combo.Width; }
            set { this.combo.Width = value; }
        }

        /// <summary>Height of the open list.</summary>
        public int DropDownHeight
        {
            get { return this.combo.DropDownHeight; }
            set { this.combo.DropDownHeight = value; }
        }

        /// <summary>Width of the open list.</summary>
        public int DropDownWidth
        {
            get { return this.combo.DropDownWidth; }
            set { this.combo.DropDownWidth = value; }
        }

        /// <summary>Height of one entry.</summary>
        public int ItemHeight
        {
            get { return this.combo.ItemHeight; }
            set { this.combo.ItemHeight = value; }
        }

        /// <summary>Whether the text can be typed.</summary>
        public ComboBoxStyle DropDownStyle
        {
            get { return this.combo.DropDownStyle; }
            set { this.combo.DropDownStyle = value; }
        }

        /// <summary>When set, the list is filled with the names of the installed fonts.</summary>
        public bool FontCombo
        {
            get { return this.fontCombo; }
            set
            {
                this.fontCombo = value;
                if (value)
                {
                    this.combo.Items.Clear();
                    using (InstalledFontCollection fonts = new InstalledFontCollection())
                    {
                        foreach (FontFamily family in fonts.Families)
                        {
                            this.combo.Items.Add(family.Name);
                        }
                    }
                }
            }
        }

        /// <summary>Whether Enter is swallowed without a beep.</summary>
        public bool PreventEnterBeep { get; set; }

        /// <summary>Text in the combo box.</summary>
        public string ControlText
        {
            get { return this.combo.Text; }
            set { this.combo.Text = value; }
        }

        /// <summary>Index of the selected entry, or -1.</summary>
        public int SelectedIndex
        {
            get { return this.combo.SelectedIndex; }
            set { this.combo.SelectedIndex = value; }
        }

        /// <summary>Raised when the selected entry changes.</summary>
        public event EventHandler SelectedIndexChanged;

        internal override Control CreateView(IItemHost host)
        {
            return this.combo;
        }

        internal override ToolStripItem CreateMenuItem()
        {
            return new ToolStripControlHost(this.combo);
        }

        internal bool Commit()
        {
            this.RaiseClick();
            return this.PreventEnterBeep;
        }
    }

    #endregion

    #region LabelItem, ColorPickerDropDown, containers

    /// <summary>A text label, used as a title in menus.</summary>
    public class LabelItem : BaseItem
    {
        /// <summary>Background colour.</summary>
        public Color BackColor { get; set; }

        /// <summary>Text colour.</summary>
        public Color ForeColor { get; set; }

        /// <summary>Colour of the border line.</summary>
        public Color SingleLineColor { get; set; }

        /// <summary>Sides the border is drawn on.</summary>
        public eBorderSide BorderSide { get; set; }

        /// <summary>Kind of border.</summary>
        public eBorderType BorderType { get; set; }

        /// <summary>Padding below the text.</summary>
        public int PaddingBottom { get; set; }

        /// <summary>Padding left of the text.</summary>
        public int PaddingLeft { get; set; }

        /// <summary>Padding right of the text.</summary>
        public int PaddingRight { get; set; }

        /// <summary>Padding above the text.</summary>
        public int PaddingTop { get; set; }

        /// <summary>Fixed width; 0 for the text's.</summary>
        public int Width { get; set; }

        /// <summary>Whether the text wraps.</summary>
        public bool WordWrap { get; set; }

        internal override Control CreateView(IItemHost host)
        {
            return new ItemLabel(this);
        }

        internal override ToolStripItem CreateMenuItem()
        {
            ToolStripLabel label = new ToolStripLabel(this.Text) { Name = this.Name };
            label.Font = new Font(SystemFonts.MenuFont, FontStyle.Bold);
            if (!this.ForeColor.IsEmpty) label.ForeColor = this.ForeColor;
            if (!this.BackColor.IsEmpty) label.BackColor = this.BackColor;
            label.Padding = new Padding(this.PaddingLeft, this.PaddingTop, this.PaddingRight, this.PaddingBottom);
            return label;
        }
    }

    /// <summary>A button that picks a colour with the colour dialog; the choice raises SelectedColorChanged, then Click.</summary>
    public class ColorPickerDropDown : ButtonItem
    {
        private Color selectedColor = Color.Empty;

        /// <summary>Part of the image painted with the selected colour.</summary>
        public Rectangle SelectedColorImageRectangle { get; set; }

        /// <summary>The chosen colour; a change raises SelectedColorChanged.</summary>
        public Color SelectedColor
        {
            get { return this.selectedColor; }
            set
            {
                if (this.selectedColor == value) return;
                this.selectedColor = value;
                this.OnAppearanceChanged();
                this.SelectedColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised when SelectedColor changes.</summary>
        public event EventHandler SelectedColorChanged;

        internal override bool ShowArrow
        {
            get { return true; }
        }

        internal override Image DisplayImage
        {
            get
            {
                Image image = base.DisplayImage;
                if (image == null || this.SelectedColorImageRectangle.IsEmpty || this.selectedColor.IsEmpty) return image;
                Bitmap copy = new Bitmap(image);
                using (Graphics g = Graphics.FromImage(copy))
                using (SolidBrush brush = new SolidBrush(this.selectedColor))
                {
                    g.FillRectangle(brush, this.SelectedColorImageRectangle);
                }
                return copy;
            }
        }

        internal override void OnViewClick(Control view, bool arrow)
        {
            if (!this.Enabled) return;
            using (ColorDialog dialog = new ColorDialog { Color = this.selectedColor.IsEmpty ? Color.Black : this.selectedColor, FullOpen = true })
            {
                if (dialog.ShowDialog(view?.FindForm()) != DialogResult.OK) return;
                this.SelectedColor = dialog.Color;
            }
            this.RaiseClick();
        }
    }

    /// <summary>Style of an item container, named by class.</summary>
    public class ElementStyle
    {
        /// <summary>Name of the style class.</summary>
        public string Class { get; set; }
    }

    /// <summary>Groups items in a row or a column.</summary>
    public class ItemContainer : BaseItem
    {
        private readonly ElementStyle backgroundStyle = new ElementStyle();

        /// <summary>Creates a horizontal container.</summary>
        public ItemContainer()
        {
            this.ItemSpacing = 1;
        }

        /// <summary>Background style.</summary>
        public ElementStyle BackgroundStyle
        {
            get { return this.backgroundStyle; }
        }

        /// <summary>Horizontal alignment of the content.</summary>
        public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; }

        /// <summary>Vertical alignment of the content.</summary>
        public eVerticalItemsAlignment VerticalItemAlignment { get; set; }

        /// <summary>Space between items.</summary>
        public int ItemSpacing { get; set; }

        /// <summary>Row or column.</summary>
        public eOrientation LayoutOrientation { get; set; }

        /// <summary>Smallest size of the container.</summary>
        public Size MinimumSize { get; set; }
    }

    /// <summary>Hosts a Windows Forms control as an item.</summary>
    public class ControlContainerItem : BaseItem
    {
        /// <summary>The hosted control.</summary>
        public Control Control { get; set; }

        /// <summary>Whether the host may resize the control.</summary>
        public bool AllowItemResize { get; set; }

        /// <summary>When the item shows in menus.</summary>
        public eMenuVisibility MenuVisibility { get; set; }

        internal override Control CreateView(IItemHost host)
        {
            return this.Control;
        }

        internal override ToolStripItem CreateMenuItem()
        {
            return this.Control != null ? new ToolStripControlHost(this.Control) : null;
        }
    }

    /// <summary>The quick access toolbar button that opens its customise menu.</summary>
    public class QatCustomizeItem : BaseItem
    {
        internal override Control CreateView(IItemHost host)
        {
            return new ItemButton(this, host);
        }

        internal override void OnViewClick(Control view, bool arrow)
        {
            IItemHost host = this.Host;
            host?.Ribbon?.ShowCustomizeMenu(view);
        }
    }

    /// <summary>A dock window page: shows its Control in a dock-container bar.</summary>
    public class DockContainerItem : BaseItem
    {
        private Control control;

        /// <summary>The control the page shows.</summary>
        public Control Control
        {
            get { return this.control; }
            set { this.control = value; this.Host?.ItemsChanged(); }
        }
    }

    /// <summary>A ribbon tab; checking it shows its Panel.</summary>
    public class RibbonTabItem : BaseItem
    {
        private bool isChecked;

        /// <summary>Whether this is the selected tab.</summary>
        public bool Checked
        {
            get { return this.isChecked; }
            set
            {
                if (this.isChecked == value) return;
                this.isChecked = value;
                this.OnAppearanceChanged();
                if (value)
                {
                    this.Host?.Ribbon?.SelectTab(this);
                }
            }
        }

        /// <summary>The panel shown while the tab is selected.</summary>
        public RibbonPanel Panel { get; set; }

        internal override Control CreateView(IItemHost host)
        {
            return new ItemButton(this, host);
        }

        internal override void OnViewClick(Control view, bool arrow)
        {
            this.Checked = true;
        }
    }

    #endregion
}
