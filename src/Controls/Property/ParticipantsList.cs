using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Property
{
    /// <summary>
    /// Edits the project's participants: type a name, then Add, Rename (the chosen one) or
    /// Remove. Blank names and names already in the list are refused.
    /// </summary>
    public class ParticipantsList : UserControl
    {
        #region Instance Variables

        private readonly ListBox listBox;
        private readonly TextBox nameTextBox;
        private readonly Button addButton;
        private readonly Button renameButton;
        private readonly Button removeButton;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public ParticipantsList()
        {
            // Sized first, so that the anchors keep the layout below when the dialog resizes.
            this.Size = new Size(300, 200);
            this.nameTextBox = new TextBox();
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.SetBounds(0, 0, 200, 22);
            this.nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            this.listBox = new ListBox();
            this.listBox.Name = "participantsListBox";
            this.listBox.IntegralHeight = false;
            this.listBox.SetBounds(0, 28, 200, 172);
            this.listBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBox.SelectedIndexChanged += onSelectedIndexChanged;

            this.addButton = createButton("addButton", "Add", 0, onAddClick);
            this.renameButton = createButton("renameButton", "Rename", 32, onRenameClick);
            this.removeButton = createButton("removeButton", "Remove", 64, onRemoveClick);

            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.listBox);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.renameButton);
            this.Controls.Add(this.removeButton);
            updateButtons();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a copy of the edited names, or sets the names to edit (copied, so the given list
        /// changes only when the caller stores the result).
        /// </summary>
        public List<string> Value
        {
            get
            {
                List<string> names = new List<string>();
                foreach (string name in this.listBox.Items)
                    names.Add(name);
                return names;
            }
            set
            {
                this.listBox.Items.Clear();
                if (value != null)
                {
                    foreach (string name in value)
                        this.listBox.Items.Add(name);
                }
                updateButtons();
            }
        }

        #endregion

        #region Private methods

        private Button createButton(string name, string text, int top, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.SetBounds(210, top, 90, 26);
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The typed name, trimmed, or null when it is blank or an entry other than
        /// <paramref name="except"/> already has it (case aside).
        /// </summary>
        private string newName(int except)
        {
            string name = this.nameTextBox.Text.Trim();
            if (name.Length == 0)
                return null;
            for (int i = 0; i < this.listBox.Items.Count; i++)
            {
                if (i != except && string.Equals((string)this.listBox.Items[i], name, StringComparison.OrdinalIgnoreCase))
                    return null;
            }
            return name;
        }

        private void onAddClick(object sender, EventArgs e)
        {
            string name = newName(-1);
            if (name != null)
            {
                this.listBox.SelectedIndex = this.listBox.Items.Add(name);
            }
        }

        private void onRenameClick(object sender, EventArgs e)
        {
            int index = this.listBox.SelectedIndex;
            string name = index >= 0 ? newName(index) : null;
            if (name != null)
            {
                this.listBox.Items[index] = name;
            }
        }

        private void onRemoveClick(object sender, EventArgs e)
        {
            int index = this.listBox.SelectedIndex;
            if (index >= 0)
            {
                this.listBox.Items.RemoveAt(index);
                this.listBox.SelectedIndex = Math.Min(index, this.listBox.Items.Count - 1);
                updateButtons();
            }
        }

        private void onSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBox.SelectedItem != null)
                this.nameTextBox.Text = (string)this.listBox.SelectedItem;
            updateButtons();
        }

        private void updateButtons()
        {
            this.renameButton.Enabled = this.listBox.SelectedIndex >= 0;
            this.removeButton.Enabled = this.listBox.SelectedIndex >= 0;
        }

        #endregion
    }
}
