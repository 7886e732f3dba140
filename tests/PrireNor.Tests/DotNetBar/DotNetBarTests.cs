using System;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using Xunit;

namespace PrireNor.Tests.DotNetBar
{
    /// <summary>
    /// The DotNetBar stand-in on a form built the way FrmModelerBase.Designer builds one: a ribbon with tabs,
    /// bars and caption items, and the document tab control.
    /// </summary>
    public class DotNetBarTests
    {
        private const int WM_KEYDOWN = 0x100;

        #region Test form

        private class RibbonForm : Office2007RibbonForm
        {
            internal readonly RibbonControl mainRibbon = new RibbonControl();
            internal readonly RibbonTabItem rtiHome = new RibbonTabItem();
            internal readonly RibbonTabItem rtiView = new RibbonTabItem();
            internal readonly RibbonPanel panHome = new RibbonPanel();
            internal readonly RibbonPanel panView = new RibbonPanel();
            internal readonly RibbonBar rbClipboard = new RibbonBar();
            internal readonly RibbonBar rbZoom = new RibbonBar();
            internal readonly ButtonItem btnPaste = new ButtonItem();
            internal readonly ButtonItem btnHelpSC = new ButtonItem();
            internal readonly ComboBoxItem cbZoomTo = new ComboBoxItem();
            internal readonly DevComponents.DotNetBar.TabControl tcDocuments = new DevComponents.DotNetBar.TabControl();
            internal readonly TabItem tiNewDocumentTab = new TabItem();
            internal readonly TabControlPanel tcpNewDocument = new TabControlPanel();

            internal RibbonForm()
            {
                this.btnPaste.Name = "btnPaste";
                this.btnPaste.Text = "Paste";
                this.btnPaste.ImagePosition = eImagePosition.Top;
                this.btnPaste.Shortcuts.Add(eShortcut.CtrlV);
                this.rbClipboard.Items.AddRange(new BaseItem[] { this.btnPaste });
                this.panHome.Controls.Add(this.rbClipboard);

                this.cbZoomTo.Name = "cbZoomTo";
                this.cbZoomTo.DropDownStyle = ComboBoxStyle.DropDown;
                this.cbZoomTo.Items.AddRange(new object[] { new ComboItem { Text = "100%" }, new ComboItem { Text = "Fit" } });
                this.rbZoom.Items.AddRange(new BaseItem[] { this.cbZoomTo });
                this.panView.Controls.Add(this.rbZoom);

                this.btnHelpSC.Name = "btnHelpSC";
                this.btnHelpSC.Text = "Help";
                this.btnHelpSC.Shortcuts.Add(eShortcut.F1);

                this.rtiHome.Text = "Home";
                this.rtiHome.Checked = true;
                this.rtiHome.Panel = this.panHome;
                this.rtiView.Text = "View";
                this.rtiView.Panel = this.panView;
                this.mainRibbon.Controls.Add(this.panHome);
                this.mainRibbon.Controls.Add(this.panView);
                this.mainRibbon.Items.AddRange(new BaseItem[] { this.rtiHome, this.rtiView, this.btnHelpSC });

                ((System.ComponentModel.ISupportInitialize)this.tcDocuments).BeginInit();
                this.tcDocuments.Dock = DockStyle.Fill;
                this.tcDocuments.TabAlignment = eTabStripAlignment.Bottom;
                this.tcDocuments.Controls.Add(this.tcpNewDocument);
                this.tcDocuments.SelectedTabIndex = 0;
                this.tcDocuments.Tabs.Add(this.tiNewDocumentTab);
                this.tcpNewDocument.TabItem = this.tiNewDocumentTab;
                this.tiNewDocumentTab.AttachedControl = this.tcpNewDocument;
                this.tcDocuments.SelectedTabChanging += this.onTabControlDocumentsSelectedTabChanging;
                ((System.ComponentModel.ISupportInitialize)this.tcDocuments).EndInit();

                this.Controls.Add(this.tcDocuments);
                this.Controls.Add(this.mainRibbon);
                this.KeyPreview = true;
            }

            internal int Changings;

            // As FrmModelerBase: the new-document tab cannot be selected while documents exist.
            private void onTabControlDocumentsSelectedTabChanging(object sender, TabStripTabChangingEventArgs e)
            {
                this.Changings++;
                if (e.NewTab == this.tiNewDocumentTab && this.tcDocuments.Tabs.Count > 1)
                {
                    e.Cancel = true;
                    this.tcDocuments.SelectedTabIndex = this.tcDocuments.Tabs.Count - 2;
                }
            }
        }

        private static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T;
                if (found != null && match(found)) return found;
                found = Find(c, match);
                if (found != null) return found;
            }
            return null;
        }

        private static RibbonForm Show()
        {
            RibbonForm form = new RibbonForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        #endregion

        // Ribbon buttons are not selectable (they leave the focus where it is), so PerformClick
        // does nothing: raise the click a mouse click ends with.
        private static void ClickOn(Button button)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(button, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void ClickingRibbonButtonRaisesItsClick()
        {
            using (RibbonForm form = Show())
            {
                object sender = null;
                form.btnPaste.Click += (s, e) => sender = s;

                ClickOn(Find<Button>(form.rbClipboard, b => b.Text == "Paste"));

                Assert.Same(form.btnPaste, sender);
            }
        }

        [Fact]
        public void ShortcutKeyReachesItsItem()
        {
            using (RibbonForm form = Show())
            {
                int clicks = 0;
                form.btnHelpSC.Click += (s, e) => clicks++;

                Message m = Message.Create(form.Handle, WM_KEYDOWN, (IntPtr)Keys.F1, IntPtr.Zero);
                bool handled = form.PreProcessMessage(ref m);

                Assert.True(handled);
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void SelectingRibbonTabShowsItsPanel()
        {
            using (RibbonForm form = Show())
            {
                ClickOn(Find<Button>(form.mainRibbon, b => b.Text == "View"));

                Assert.True(form.rtiView.Checked);
                Assert.False(form.rtiHome.Checked);
                Assert.True(form.panView.Visible);
                Assert.False(form.panHome.Visible);
            }
        }

        [Fact]
        public void ComboCommitsTypedTextWithClick()
        {
            using (RibbonForm form = Show())
            {
                string committed = null;
                form.cbZoomTo.Click += (s, e) => committed = form.cbZoomTo.ControlText;
                ComboBox combo = Find<ComboBox>(form.rbZoom, c => true);
                combo.Text = "150%";

                Message m = Message.Create(combo.Handle, WM_KEYDOWN, (IntPtr)Keys.Enter, IntPtr.Zero);
                combo.PreProcessMessage(ref m);

                Assert.Equal("150%", committed);
            }
        }

        [Fact]
        public void DocumentTabChangeCanBeCancelled()
        {
            using (RibbonForm form = Show())
            {
                TabItem first = new TabItem { Text = "Process 1", AttachedControl = new Panel() };
                TabItem second = new TabItem { Text = "Process 2", AttachedControl = new Panel() };
                form.tcDocuments.Controls.Add(first.AttachedControl);
                form.tcDocuments.Controls.Add(second.AttachedControl);
                form.tcDocuments.Tabs.Insert(0, first);
                form.tcDocuments.Tabs.Insert(1, second);
                form.tcDocuments.SelectedTab = first;
                form.Changings = 0;

                form.tcDocuments.SelectedTab = form.tiNewDocumentTab;

                Assert.Equal(2, form.Changings);
                Assert.Same(second, form.tcDocuments.SelectedTab);
                Assert.True(second.AttachedControl.Visible);
                Assert.False(form.tcpNewDocument.Visible);
            }
        }
    }
}
