using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Common
{
    /// <summary>
    /// A message above one radio button per item of a data source. The control is never lower
    /// than its message and items need (18 pixels an item).
    /// </summary>
    public class SelectionRadioList : UserControl
    {
        #region Constants

        private const int ItemHeight = 18;

        #endregion

        #region Instance Variables

        private readonly Label messageLabel;
        private readonly List<RadioListItem> radioItems = new List<RadioListItem>();
        private object dataSource;
        private string displayMember;
        private string valueMember;
        private bool checkSelected;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public SelectionRadioList()
        {
            this.messageLabel = new Label();
            this.Controls.Add(this.messageLabel);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The message shown above the items.
        /// </summary>
        public string Message
        {
            get { return this.messageLabel.Text; }
            set
            {
                this.messageLabel.Text = value;
                refitHeight();
            }
        }

        /// <summary>
        /// The property of an item whose value is shown (empty: the item's text).
        /// </summary>
        public string DisplayMember
        {
            get { return this.displayMember; }
            set
            {
                this.displayMember = value;
                fill();
            }
        }

        /// <summary>
        /// The property of an item given as <see cref="RadioListItem.DataValue"/> (empty: the item).
        /// </summary>
        public string ValueMember
        {
            get { return this.valueMember; }
            set
            {
                this.valueMember = value;
                fill();
            }
        }

        /// <summary>
        /// The items: any enumerable.
        /// </summary>
        public object DataSource
        {
            get { return this.dataSource; }
            set
            {
                this.dataSource = value;
                fill();
            }
        }

        /// <summary>
        /// When true, the first item is checked while none is.
        /// </summary>
        public bool CheckSelected
        {
            get { return this.checkSelected; }
            set
            {
                this.checkSelected = value;
                applyCheckSelected();
            }
        }

        /// <summary>
        /// The checked item, or null.
        /// </summary>
        public RadioListItem CheckedItem
        {
            get { return this.radioItems.Find(delegate(RadioListItem item) { return item.Checked; }); }
        }

        #endregion

        #region Methods

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, Math.Max(height, contentHeight(width)), specified);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            int width = this.ClientSize.Width;
            int top = ListItemText.MessageHeight(this.messageLabel.Text, this.Font, width);
            this.messageLabel.SetBounds(0, 0, width, top);
            foreach (RadioListItem item in this.radioItems)
            {
                item.SetBounds(0, top, width, ItemHeight);
                top += ItemHeight;
            }
        }

        private int contentHeight(int width)
        {
            return ListItemText.MessageHeight(this.messageLabel.Text, this.Font, width) + ItemHeight * this.radioItems.Count;
        }

        private void refitHeight()
        {
            this.Height = this.Height;
            PerformLayout();
        }

        private void fill()
        {
            foreach (RadioListItem item in this.radioItems)
            {
                this.Controls.Remove(item);
                item.Dispose();
            }
            this.radioItems.Clear();

            IEnumerable items = this.dataSource as IEnumerable;
            if (items != null)
            {
                foreach (object item in items)
                {
                    RadioListItem radio = new RadioListItem(ListItemText.GetMember(item, this.valueMember));
                    radio.Text = ListItemText.GetText(item, this.displayMember);
                    this.radioItems.Add(radio);
                    this.Controls.Add(radio);
                }
            }

            applyCheckSelected();
            refitHeight();
        }

        private void applyCheckSelected()
        {
            if (this.checkSelected && this.radioItems.Count > 0 && CheckedItem == null)
                this.radioItems[0].Checked = true;
        }

        #endregion
    }

    /// <summary>
    /// One item of a <see cref="SelectionRadioList"/>.
    /// </summary>
    public class RadioListItem : RadioButton
    {
        #region Constructors

        internal RadioListItem(object dataValue)
        {
            this.DataValue = dataValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The item's value (its ValueMember, or the item itself).
        /// </summary>
        public object DataValue { get; private set; }

        #endregion
    }
}
