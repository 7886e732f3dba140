using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Preferences;

namespace PrireNor.PM.UI
{
    /// <summary>
    /// The window's own jobs that the other parts call: reading and showing the formatting,
    /// zoom, recent projects, preferences, modes, the splash, presentation-mode helpers and
    /// keeping the window's place.
    /// </summary>
    public partial class FrmModelerBase : Office2007RibbonForm
    {
        #region Attributes

        /// <summary>
        /// Started when a tab is pressed; once it elapses (250 ms) <see cref="time"/> is set and
        /// dragging the tab shows the move cursor.
        /// </summary>
        private static System.Timers.Timer aTimer = new System.Timers.Timer(250);

        /// <summary>
        /// Set by <see cref="aTimer"/>; cleared by the tab strip's mouse-move handler.
        /// </summary>
        private static bool time;

        #endregion

        #region Formatting

        /// <summary>
        /// Reads the formatting from the font controls of the ribbon tab in front (Format or
        /// Home), and copies it to the other tab's twins so both show the same.
        /// </summary>
        private Formatting getFormatting()
        {
            Formatting format = new Formatting();
            bool formatTab = this.rtiFormat.Checked;

            ComboBoxItem font = formatTab ? this.cbFont : this.cbFont2;
            ComboBoxItem size = formatTab ? this.cbFontSize : this.cbFontSize2;
            ColorPickerDropDown color = formatTab ? this.cpddFontColor : this.cpddFontColor2;

            if (!string.IsNullOrEmpty(font.ControlText))
                format.FontName = font.ControlText;

            float sizeFont;
            if (float.TryParse(size.ControlText, NumberStyles.Float, CultureInfo.CurrentCulture, out sizeFont) && sizeFont > 0)
                format.SizeFont = sizeFont;

            if (!color.SelectedColor.IsEmpty)
                format.ColorFont = color.SelectedColor;

            format.Bold = formatTab ? this.btnBold.Checked : this.btnBold2.Checked;
            format.Italic = formatTab ? this.btnItalic.Checked : this.btnItalic2.Checked;
            format.Underline = formatTab ? this.btnUnderline.Checked : this.btnUnderline2.Checked;
            format.Strikeout = formatTab ? this.btnStrikethrough.Checked : this.btnStrikethrough2.Checked;

            bool left = formatTab ? this.btnTextAlignmentLeft.Checked : this.btnTextAlignmentLeft2.Checked;
            bool center = formatTab ? this.btnTextAlignmentCenter.Checked : this.btnTextAlignmentCenter2.Checked;
            bool right = formatTab ? this.btnTextAlignmentRight.Checked : this.btnTextAlignmentRight2.Checked;
            if (left)
                format.Alignment = StringAlignment.Near;
            else if (center || !right)
                format.Alignment = StringAlignment.Center;
            else
                format.Alignment = StringAlignment.Far;

            this.SetFormattingInfo(format);
            return format;
        }

        /// <summary>
        /// Shows a formatting (of the selection, or the defaults) on the font controls of both
        /// ribbon tabs, without applying it to the diagram again.
        /// </summary>
        protected void SetFormattingInfo(Formatting format)
        {
            if (format == null)
                format = new Formatting();

            string size = format.SizeFont.ToString(CultureInfo.CurrentCulture);
            foreach (ComboBoxItem combo in new ComboBoxItem[] { this.cbFont, this.cbFont2 })
            {
                if (combo.ControlText != format.FontName)
                    combo.ControlText = format.FontName;
            }
            foreach (ComboBoxItem combo in new ComboBoxItem[] { this.cbFontSize, this.cbFontSize2 })
            {
                if (combo.ControlText != size)
                    combo.ControlText = size;
            }

            // The pickers apply their colour to the selection when it changes, so they are
            // detached while the shown colour is set.
            foreach (ColorPickerDropDown picker in new ColorPickerDropDown[] { this.cpddFontColor, this.cpddFontColor2 })
            {
                picker.SelectedColorChanged -= new EventHandler(this.onToolbarElementClick);
                picker.SelectedColor = format.ColorFont;
                picker.SelectedColorChanged += new EventHandler(this.onToolbarElementClick);
            }

            this.btnBold.Checked = this.btnBold2.Checked = format.Bold;
            this.btnItalic.Checked = this.btnItalic2.Checked = format.Italic;
            this.btnUnderline.Checked = this.btnUnderline2.Checked = format.Underline;
            this.btnStrikethrough.Checked = this.btnStrikethrough2.Checked = format.Strikeout;

            this.btnTextAlignmentLeft.Checked = this.btnTextAlignmentLeft2.Checked = format.Alignment == StringAlignment.Near;
            this.btnTextAlignmentCenter.Checked = this.btnTextAlignmentCenter2.Checked = format.Alignment == StringAlignment.Center;
            this.btnTextAlignmentRight.Checked = this.btnTextAlignmentRight2.Checked = format.Alignment == StringAlignment.Far;
        }

        #endregion

        #region Preferences and recent projects

        /// <summary>
        /// Fills the start menu's recent-project entries: the file name as text, the path as
        /// Tag; entries past the end of the list are hidden.
        /// </summary>
        protected void SetRecentProjects(List<string> recentProjects)
        {
            ButtonItem[] buttons = new ButtonItem[]
            {
                this.btnRecentProject1, this.btnRecentProject2, this.btnRecentProject3, this.btnRecentProject4,
                this.btnRecentProject5, this.btnRecentProject6, this.btnRecentProject7, this.btnRecentProject8,
                this.btnRecentProject9, this.btnRecentProject10
            };

            for (int i = 0; i < buttons.Length; i++)
            {
                string path = recentProjects != null && i < recentProjects.Count ? recentProjects[i] : null;
                if (string.IsNullOrEmpty(path))
                {
                    buttons[i].Text = string.Empty;
                    buttons[i].Tag = null;
                    buttons[i].Tooltip = string.Empty;
                    buttons[i].Visible = false;
                }
                else
                {
                    buttons[i].Text = this.getString(Path.GetFileName(path));
                    buttons[i].Tag = path;
                    buttons[i].Tooltip = path;
                    buttons[i].Visible = true;
                }
            }
        }

        /// <summary>
        /// Shows the stored preferences on the ribbon: grid, align to grid, smart align, black
        /// and white, style, edition mode and language.
        /// </summary>
        protected void LoadPreferences()
        {
            this.chkShowGrid.Checked = this.chkShowGrid2.Checked = PreferencesData.ShowGrid;
            this.chkAlignToGrid.Checked = this.chkAlignToGrid2.Checked = PreferencesData.AlignGrid;
            this.chkSmartAlign.Checked = this.chkSmartAlign2.Checked = PreferencesData.SmartAlign;
            this.chkBlackWhite.Checked = this.chkBlackWhite2.Checked = PreferencesData.BlackAndWhite;

            this.showSytle(parse(PreferencesData.StyleSchema, ESupportedStyles.Blue));
            this.showStencilMode(parse(PreferencesData.Mode, ESupportedModes.Basic));
            this.showLanguage(PreferencesData.Language);
        }

        /// <summary>
        /// Keeps the window's normal size and place, and whether it was maximized, for the next
        /// start, unless the closing was cancelled.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
                return;

            // In presentation mode the window is maximized by the mode; the state kept is the one
            // it will return to.
            FormWindowState state = this._bFullScreenMode ? this.winState : this.WindowState;
            Rectangle normal = state == FormWindowState.Normal && this.WindowState == FormWindowState.Normal
                ? this.Bounds : this.RestoreBounds;

            if (state != FormWindowState.Minimized)
                PreferencesData.Maximized = state == FormWindowState.Maximized;
            if (normal.Width > 0 && normal.Height > 0)
            {
                PreferencesData.WindowSize = normal.Size;
                PreferencesData.WindowLocation = normal.Location;
            }
        }

        private static T parse<T>(string value, T defaultValue) where T : struct
        {
            T result;
            return System.Enum.TryParse(value, out result) && System.Enum.IsDefined(typeof(T), result) ? result : defaultValue;
        }

        #endregion

        #region Zoom

        /// <summary>
        /// Shows a zoom in the zoom combo, as whole percent.
        /// </summary>
        protected void SetZoomText(float zoom)
        {
            this.cbZoomTo.ControlText = string.Format(CultureInfo.InvariantCulture, "{0}%", (int)Math.Round(zoom));
        }

        /// <summary>
        /// Moves the status-bar slider to a zoom, without zooming again.
        /// </summary>
        protected void SetZoomBar(float zoom)
        {
            this.slider.ValueChanged -= new EventHandler(this.onToolbarElementClick);
            this.slider.Value = this.slider.ValueFromZoom(zoom);
            this.slider.ValueChanged += new EventHandler(this.onToolbarElementClick);
        }

        #endregion

        #region Documents and panels

        /// <summary>
        /// The document tab whose Name is the id, or null.
        /// </summary>
        protected TabItem GetDocumentTabItem(string documentId)
        {
            foreach (TabItem tab in this.tcDocuments.Tabs)
            {
                if (tab.Name == documentId)
                    return tab;
            }
            return null;
        }

        /// <summary>
        /// Shows the validation panel again if the user closed it.
        /// </summary>
        protected void ShowDiagramValidatorControl()
        {
            this.dciValidations.Visible = true;
            this.barValidations.Visible = true;
            if (!this._bFullScreenMode)
                this.dockSiteBottom.Visible = true;
        }

        /// <summary>
        /// Hides (presentation mode) or shows the ribbon and the docked panels. The status bar
        /// stays, since its button leaves presentation mode.
        /// </summary>
        private void ShowHideToolBar(bool visible)
        {
            this.mainRibbon.Visible = visible;
            this.dockSiteLeft.Visible = visible;
            this.dockSiteRight.Visible = visible;
            this.dockSiteBottom.Visible = visible;
        }

        /// <summary>
        /// Keeps what presentation mode changes, to restore it afterwards: the window state,
        /// border, top-most flag, bounds and the active diagram's zoom.
        /// </summary>
        private void Save(Form f)
        {
            this.winState = f.WindowState;
            this.brdStyle = f.FormBorderStyle;
            this.topMost = f.TopMost;
            this.bounds = f.Bounds;

            DiagramFlowChart diagram = this.ActiveDiagram;
            this.zoom = diagram != null
                ? Convert.ToInt32(diagram.Zoom).ToString(CultureInfo.InvariantCulture) + "%"
                : null;
        }

        /// <summary>
        /// Large images of buttons added to the quick access toolbar are shown at toolbar size,
        /// from their small image where they have one.
        /// </summary>
        private void SetQATFixedIcons()
        {
            foreach (BaseItem item in this.mainRibbon.QuickToolbarItems)
            {
                ButtonItem button = item as ButtonItem;
                if (button == null || button is Office2007StartButton)
                    continue;

                if (button.ImageSmall != null)
                    button.Image = button.ImageSmall;
                button.ImagePosition = eImagePosition.Left;
                button.ImageFixedSize = new Size(16, 16);
            }
        }

        #endregion

        #region Modes, style and language display

        /// <summary>
        /// Adjusts the ribbon to a mode: the editing commands and the stencil are available only
        /// while the user edits. The view mode is shown by the browse boxes themselves.
        /// </summary>
        private void showMode(Modes mode, ViewMode view)
        {
            bool editing = mode == Modes.Design;
            this.rbClipboard.Enabled = editing;
            this.rbFormatting.Enabled = editing;
            this.rbFormatting2.Enabled = editing;
            this.rbLayout.Enabled = editing;
            this.bpmnStencil.Enabled = editing;
        }

        /// <summary>
        /// Checks the edition-mode item of the mode in use.
        /// </summary>
        private void showStencilMode(ESupportedModes mode)
        {
            this.btnCoreModeSC.Checked = mode == ESupportedModes.Basic;
            this.btnExtendedModeSC.Checked = mode == ESupportedModes.Advanced;
        }

        /// <summary>
        /// Checks the language item of a culture ("en", "zh-CN", ...; "en-US" checks English).
        /// </summary>
        private void showLanguage(string culture)
        {
            ButtonItem[] items = new ButtonItem[]
            {
                this.btnEnglishLanguageSC, this.btnSpanishLanguageSC, this.btnDeutschLanguageSC, this.btnFrancaisLanguageSC,
                this.btnPortugueseLanguageSC, this.btnRussianLanguageSC, this.btnChineseLanguageSC, this.btnDutchLanguageSC,
                this.btnItalianoLanguageSC, this.btnJapaneseLanguageSC
            };
            string[] cultures = new string[] { "en", "es", "de", "fr", "pt", "ru", "zh-CN", "nl", "it", "ja" };

            culture = culture ?? string.Empty;
            int found = Array.FindIndex(cultures, c => string.Equals(c, culture, StringComparison.OrdinalIgnoreCase));
            if (found < 0)
            {
                string neutral = culture.Split('-')[0];
                found = Array.FindIndex(cultures, c => string.Equals(c, neutral, StringComparison.OrdinalIgnoreCase));
            }

            for (int i = 0; i < items.Length; i++)
                items[i].Checked = i == found;
        }

        /// <summary>
        /// Checks the style item of the style in use.
        /// </summary>
        private void showSytle(ESupportedStyles style)
        {
            this.btnBlueStyleSC.Checked = style == ESupportedStyles.Blue;
            this.btnDarkStyleSC.Checked = style == ESupportedStyles.Dark;
            this.btnSilverStyleSC.Checked = style == ESupportedStyles.Silver;
            this.btnVistaGlassStyleSC.Checked = style == ESupportedStyles.VistaGlass;
            this.cpdCustomStyleSC.Checked = style == ESupportedStyles.Custom;
        }

        #endregion

        #region Start and keyboard

        /// <summary>
        /// Shows the splash screen, which closes itself after a few seconds; not in the designer.
        /// </summary>
        private void ShowSplash()
        {
            if (this.DesignMode)
                return;

            Splash splash = new Splash();
            splash.Show();
            splash.Refresh();
        }

        /// <summary>
        /// Escape leaves presentation mode (the ribbon is hidden there).
        /// </summary>
        private void FrmModelerBase_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && this._bFullScreenMode)
            {
                this.PresentationMode();
                e.Handled = true;
            }
        }

        #endregion
    }
}
