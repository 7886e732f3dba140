/*
 * Drives the ParticipantsList control through its name box and its Add, Rename and Remove buttons.
 * " manager " must be refused as a duplicate of Manager, or it would survive to the end. Then
 * Buyer is added, Clerk at index 0 is renamed Cashier, and Manager at index 1 is removed, which
 * leaves Cashier and Buyer.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PrireNor.PM.UI.Controls.Property;
using Xunit;

namespace PrireNor.Tests.Property
{
    public class ParticipantsListTests
    {
        [Fact]
        public void AddsRenamesAndRemovesOnACopyRefusingDuplicates()
        {
            List<string> participants = new List<string> { "Clerk", "Manager" };
            using (Form form = new Form())
            using (ParticipantsList list = new ParticipantsList())
            {
                form.Controls.Add(list);
                // Showing the form creates the control's handle before Value is set and the
                // buttons are clicked.
                form.Show();
                list.Value = participants;
                TextBox name = (TextBox)list.Controls.Find("nameTextBox", true)[0];
                ListBox box = (ListBox)list.Controls.Find("participantsListBox", true)[0];
                Button add = (Button)list.Controls.Find("addButton", true)[0];

                name.Text = " manager ";
                add.PerformClick();
                name.Text = "Buyer";
                add.PerformClick();
                box.SelectedIndex = 0;
                name.Text = "Cashier";
                ((Button)list.Controls.Find("renameButton", true)[0]).PerformClick();
                box.SelectedIndex = 1;
                ((Button)list.Controls.Find("removeButton", true)[0]).PerformClick();

                Assert.Equal(new[] { "Cashier", "Buyer" }, list.Value);
                // The caller's list is unchanged, so Value is expected to work on a copy.
                Assert.Equal(new[] { "Clerk", "Manager" }, participants);
            }
        }
    }
}
