using System.Collections.Generic;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Common
{
    /// <summary>
    /// A message above a list of items to tick.
    /// </summary>
    /// <typeparam name="T">The type of the items.</typeparam>
    public class SelectionCheckList<T> : UserControl
    {
        #region Instance Variables

        private readonly Label messageLabel;
        private readonly CheckedListBox listBox;
        private List<T> items = new List<T>();
        private string textMember;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public SelectionCheckList()
        {
            this.messageLabel = new Label();
            this.messageLabel.Dock = DockStyle.Top;
            this.messageLabel.Height = 0;

            this.listBox = new CheckedListBox();
            this.listBox.Dock = DockStyle.Fill;
            this.listBox.CheckOnClick = true;
            this.listBox.IntegralHeight = false;

            this.Controls.Add(this.listBox);
            this.Controls.Add(this.messageLabel);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The message shown above the list.
        /// </summary>
        public string Message
        {
            get { return this.messageLabel.Text; }
            set
            {
                this.messageLabel.Text = value;
                layoutMessage();
            }
        }

        /// <summary>
        /// The property of an item whose value is shown (empty: the item's text).
        /// </summary>
        public string TextMember
        {
            get { return this.textMember; }
            set
            {
                this.textMember = value;
                fill();
            }
        }

        /// <summary>
        /// The items of the list, none ticked.
        /// </summary>
        public List<T> Items
        {
            get { return this.items; }
            set
            {
                this.items = value ?? new List<T>();
                fill();
            }
        }

        /// <summary>
        /// The ticked items, in list order.
        /// </summary>
        public List<T> CheckedItems
        {
            get
            {
                List<T> result = new List<T>();
                foreach (int index in this.listBox.CheckedIndices)
                    result.Add(this.items[index]);
                return result;
            }
        }

        #endregion

        #region Methods

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            layoutMessage();
        }

        private void layoutMessage()
        {
            this.messageLabel.Height = ListItemText.MessageHeight(this.messageLabel.Text, this.Font, this.ClientSize.Width);
        }

        private void fill()
        {
            this.listBox.Items.Clear();
            foreach (T item in this.items)
                this.listBox.Items.Add(ListItemText.GetText(item, this.textMember));
        }

        #endregion
    }
}
