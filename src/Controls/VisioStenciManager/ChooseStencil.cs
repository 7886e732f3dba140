/*
 * Shows the offered Visio stencils in a drop-down and the mapping of the selected one in a
 * two-column grid. Setting VisioStencils or DefaultVisioStencil calls selectStencil, which picks
 * the matching entry or else the first one and refills the grid through fillMapping. When the user
 * picks another stencil, the grid is also refilled and the change is recorded. Edits in the master
 * column are committed at once and written into the VisioStencilMapping stored in the row's Tag,
 * so the stencil's mapping changes in place. The filling flag is set while the code itself changes
 * the combo or grid, so those changes are not taken as user edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PrireNor.PM.Visio;

namespace PrireNor.PM.UI.Controls.VisioStenciManager
{
    /// <summary>
    /// Chooses the Visio stencil and edits its mapping: a grid of element kinds, each with the
    /// master of the stencil that stands for it.
    /// </summary>
    public class ChooseStencil : UserControl
    {
        #region Constants

        /// <summary>
        /// messageLabel shows one of these two texts, chosen by IsImport.
        /// </summary>
        private const string ImportMessage = "The shapes of the drawing become the elements their masters are mapped to.";
        private const string ExportMessage = "Each element is drawn with the master it is mapped to.";

        #endregion

        #region Instance Variables

        private readonly Label stencilLabel;
        private readonly ComboBox stencilCombo;
        private readonly Label messageLabel;
        private readonly DataGridView mappingGrid;
        private readonly DataGridViewComboBoxColumn masterColumn;
        private VisioStencil defaultVisioStencil;
        private bool isImport;
        private bool haveChange;
        private bool filling;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the control with no stencil.
        /// </summary>
        public ChooseStencil()
        {
            this.Size = new Size(540, 380);

            this.stencilLabel = new Label();
            this.stencilLabel.Text = "Stencil:";
            this.stencilLabel.AutoSize = true;
            this.stencilLabel.Location = new Point(0, 6);

            this.stencilCombo = new ComboBox();
            this.stencilCombo.Name = "stencilCombo";
            this.stencilCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.stencilCombo.Location = new Point(70, 2);
            this.stencilCombo.Width = 470;
            this.stencilCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.stencilCombo.SelectedIndexChanged += new EventHandler(onStencilChanged);

            this.messageLabel = new Label();
            this.messageLabel.Location = new Point(0, 32);
            this.messageLabel.Size = new Size(540, 20);
            this.messageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.messageLabel.Text = ExportMessage;

            DataGridViewTextBoxColumn kindColumn = new DataGridViewTextBoxColumn();
            kindColumn.HeaderText = "Element";
            kindColumn.ReadOnly = true;
            kindColumn.Width = 160;
            this.masterColumn = new DataGridViewComboBoxColumn();
            this.masterColumn.HeaderText = "Master";
            this.masterColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            this.mappingGrid = new DataGridView();
            this.mappingGrid.Name = "mappingGrid";
            this.mappingGrid.Location = new Point(0, 56);
            this.mappingGrid.Size = new Size(540, 324);
            this.mappingGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mappingGrid.AllowUserToAddRows = false;
            this.mappingGrid.AllowUserToDeleteRows = false;
            this.mappingGrid.RowHeadersVisible = false;
            this.mappingGrid.Columns.Add(kindColumn);
            this.mappingGrid.Columns.Add(this.masterColumn);
            this.mappingGrid.CellValueChanged += new DataGridViewCellEventHandler(onMappingChanged);
            this.mappingGrid.CurrentCellDirtyStateChanged += new EventHandler(onCurrentCellDirty);

            this.Controls.Add(this.stencilLabel);
            this.Controls.Add(this.stencilCombo);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.mappingGrid);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the chosen stencil.
        /// </summary>
        public VisioStencil DefaultVisioStencil
        {
            get { return this.defaultVisioStencil; }
            set
            {
                this.defaultVisioStencil = value;
                // If the given stencil is not among the items, the first offered one is selected,
                // and fillMapping makes it the chosen stencil instead.
                selectStencil();
            }
        }

        /// <summary>
        /// Sets the stencils offered; the chosen one stays selected when it is among them.
        /// </summary>
        public List<VisioStencil> VisioStencils
        {
            set
            {
                // Clearing and refilling the items can change the selection and raise
                // SelectedIndexChanged; filling keeps that from counting as a user change.
                this.filling = true;
                this.stencilCombo.Items.Clear();
                if (value != null)
                {
                    foreach (VisioStencil stencil in value)
                    {
                        this.stencilCombo.Items.Add(stencil);
                    }
                }
                this.filling = false;
                selectStencil();
            }
        }

        /// <summary>
        /// Gets or sets whether the stencil is chosen for an import (else for an export); it
        /// decides the message shown.
        /// </summary>
        public bool IsImport
        {
            get { return this.isImport; }
            set
            {
                this.isImport = value;
                this.messageLabel.Text = value ? ImportMessage : ExportMessage;
            }
        }

        /// <summary>
        /// Gets whether the user chose another stencil or changed a master in the mapping.
        /// </summary>
        public bool HaveChange
        {
            get { return this.haveChange; }
        }

        #endregion

        #region Private methods

        private void selectStencil()
        {
            this.filling = true;
            // With no items the index stays -1, so nothing is selected and the grid stays empty.
            // The chosen stencil is then kept, because fillMapping only replaces it when a stencil
            // is selected.
            int index = this.defaultVisioStencil != null ? this.stencilCombo.Items.IndexOf(this.defaultVisioStencil) : -1;
            if (index < 0 && this.stencilCombo.Items.Count > 0)
            {
                index = 0;
            }
            this.stencilCombo.SelectedIndex = index;
            this.filling = false;
            fillMapping();
        }

        private void fillMapping()
        {
            this.filling = true;
            this.mappingGrid.Rows.Clear();
            this.masterColumn.Items.Clear();
            VisioStencil stencil = this.stencilCombo.SelectedItem as VisioStencil;
            if (stencil != null)
            {
                // The shown stencil becomes the chosen one, so DefaultVisioStencil reads back what
                // the combo displays.
                this.defaultVisioStencil = stencil;
                // The empty first entry lets an element kind have no master, and null master names
                // are shown as empty.
                this.masterColumn.Items.Add(string.Empty);
                foreach (string master in stencil.Masters)
                {
                    this.masterColumn.Items.Add(master);
                }
                foreach (VisioStencilMapping entry in stencil.Mapping)
                {
                    // A mapped master that is missing from stencil.Masters is added to the list,
                    // because a combo cell can only show a value its column lists.
                    if (!string.IsNullOrEmpty(entry.MasterName) && !this.masterColumn.Items.Contains(entry.MasterName))
                    {
                        this.masterColumn.Items.Add(entry.MasterName);
                    }
                    int row = this.mappingGrid.Rows.Add(entry.ElementKind, entry.MasterName ?? string.Empty);
                    // The Tag holds the mapping entry that onMappingChanged writes back to.
                    this.mappingGrid.Rows[row].Tag = entry;
                }
            }
            this.filling = false;
        }

        private void onStencilChanged(object sender, EventArgs e)
        {
            if (!this.filling)
            {
                this.haveChange = true;
                fillMapping();
            }
        }

        private void onCurrentCellDirty(object sender, EventArgs e)
        {
            // A combo cell's pick normally reaches CellValueChanged only when the cell is left.
            // Committing as soon as the cell is dirty makes each pick update the mapping and
            // HaveChange at once.
            if (this.mappingGrid.IsCurrentCellDirty)
            {
                this.mappingGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void onMappingChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Changes made while filling are ignored, as are the header row and the read-only
            // element column.
            if (this.filling || e.RowIndex < 0 || e.ColumnIndex != this.masterColumn.Index)
            {
                return;
            }
            VisioStencilMapping entry = (VisioStencilMapping)this.mappingGrid.Rows[e.RowIndex].Tag;
            // A null cell value is stored as an empty string, the same as choosing the empty
            // entry.
            entry.MasterName = (string)this.mappingGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value ?? string.Empty;
            // This control never resets haveChange, so once set it stays true.
            this.haveChange = true;
        }

        #endregion
    }
}
