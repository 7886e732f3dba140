/*
 * Exercises EditableTabItem editing inside a bare TabStrip and EditableLabelEdit commands inside a
 * plain form, without the main window. Keys are delivered by building a key-down message on the
 * control's handle and passing it to PreProcessMessage.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PrireNor.PM.UI.Controls.Editing;
using Xunit;

namespace PrireNor.Tests.Editing
{
    /// <summary>
    /// The in-place editors: renaming a document tab and the clipboard commands of the label editor.
    /// </summary>
    public class EditingTests
    {
        private const int WM_KEYDOWN = 0x100;

        /// <summary>
        /// Reading control.Handle creates the window handle if none exists yet, so the message can
        /// be built for a label that has just been made.
        /// </summary>
        private static void press(Control control, Keys key)
        {
            Message m = Message.Create(control.Handle, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
            control.PreProcessMessage(ref m);
        }

        [Fact]
        public void CommittingATabEditRaisesTextChangingAndACancelKeepsTheOldText()
        {
            using (TabStrip strip = new TabStrip { Width = 400 })
            {
                // Windows Forms shows '&&' in tab text as one '&'. The editor is expected to show
                // 'R&D', and committed text is expected to be escaped back, so 'R&D 2' becomes
                // 'R&&D 2'.
                EditableTabItem tab = new EditableTabItem { Text = "R&&D" };
                strip.Tabs.Add(tab);
                string proposed = null;
                // Records every proposed text and cancels only 'Default diagram'. The first commit
                // must therefore leave the text unchanged and the second must apply it.
                tab.TextChanging += (s, e) => { proposed = e.NewText; e.Cancel = e.NewText == "Default diagram"; };

                tab.StartEdit();
                Assert.Equal("R&D", tab.EditingLabel.Text);
                tab.EditingLabel.Text = "Default diagram";
                press(tab.EditingLabel, Keys.Enter);
                Assert.Equal("Default diagram", proposed);
                Assert.Equal("R&&D", tab.Text);
                // The editing label is expected to be gone after Enter even when the change was
                // cancelled.
                Assert.Null(tab.EditingLabel);

                tab.StartEdit();
                tab.EditingLabel.Text = "R&D 2";
                press(tab.EditingLabel, Keys.Enter);
                Assert.Equal("R&D 2", proposed);
                Assert.Equal("R&&D 2", tab.Text);
                // An empty Controls collection shows that the editing label no longer sits in the
                // strip.
                Assert.Empty(strip.Controls);
            }
        }

        [Fact]
        public void EscapeEndsATabEditWithoutTextChanging()
        {
            using (TabStrip strip = new TabStrip { Width = 400 })
            {
                EditableTabItem tab = new EditableTabItem { Text = "Main" };
                strip.Tabs.Add(tab);
                bool raised = false;
                tab.TextChanging += (s, e) => raised = true;

                tab.StartEdit();
                tab.EditingLabel.Text = "Other";
                // Escape must end the edit without raising TextChanging at all, whereas a
                // cancelled Enter still raises it.
                press(tab.EditingLabel, Keys.Escape);

                Assert.False(raised);
                Assert.Equal("Main", tab.Text);
                Assert.Null(tab.EditingLabel);
            }
        }

        [Fact]
        public void DoCommandCutsPastesAndSelectsAllOfTheText()
        {
            using (Form form = new Form())
            {
                EditableLabelEdit edit = new EditableLabelEdit { Text = "Check order" };
                form.Controls.Add(edit);
                form.Show();

                edit.SelectionStart = 0;
                edit.SelectionEnd = 6;
                // Selecting 0 to 6 of 'Check order' covers 'Check ' with its space, so the cut
                // leaves 'order'. Pasting at the end then appends that text, giving 'orderCheck '.
                edit.DoCommand("cut");
                Assert.Equal("order", edit.Text);

                edit.SelectionStart = edit.TextLength;
                edit.DoCommand("paste");
                Assert.Equal("orderCheck ", edit.Text);

                edit.DoCommand("select all");
                Assert.Equal(0, edit.SelectionStart);
                Assert.Equal(edit.TextLength, edit.SelectionEnd);
            }
        }
    }
}
