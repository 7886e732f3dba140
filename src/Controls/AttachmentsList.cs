/*
 * Lists the project's file attachments, one row for each attachment of each element in each
 * diagram. Setting Project clears and rebuilds the rows, and each row's Tag keeps its element so
 * that SelectedElement can hand it back. A double click on a chosen row sets the hosting form's
 * DialogResult to OK, which closes a modally shown dialog.
 */
using System.Drawing;
using System.Windows.Forms;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.CustomProperties;
using PrireNor.PM.Resources;

namespace PrireNor.PM.UI.Controls
{
    /// <summary>
    /// The attachments report: every element of the project with an attached file. The chosen
    /// row gives <see cref="SelectedElement"/>; a double click confirms the dialog around it.
    /// </summary>
    public class AttachmentsList : UserControl
    {
        #region Instance Variables

        private readonly ListView listView;
        private Project project;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public AttachmentsList()
        {
            this.listView = new ListView();
            this.listView.Name = "attachmentsListView";
            this.listView.View = View.Details;
            this.listView.FullRowSelect = true;
            // With single selection at most one row is chosen, so the first selected row
            // SelectedElement finds is the only one.
            this.listView.MultiSelect = false;
            // Keeps the chosen row highlighted while focus is on the dialog's buttons.
            this.listView.HideSelection = false;
            this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView.Dock = DockStyle.Fill;
            this.listView.Columns.Add("Diagram", 120);
            this.listView.Columns.Add("Element", 140);
            this.listView.Columns.Add("Type", 100);
            this.listView.Columns.Add("File", 220);
            this.listView.DoubleClick += onListViewDoubleClick;
            this.Controls.Add(this.listView);
            this.Size = new Size(600, 300);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the project listed; setting it fills the list.
        /// </summary>
        public Project Project
        {
            get { return this.project; }
            set
            {
                this.project = value;
                // The list is rebuilt on every set; a null project leaves it empty.
                fill();
            }
        }

        /// <summary>
        /// Gets the element of the chosen row, or null when no row is chosen.
        /// </summary>
        public GraphicalElement SelectedElement
        {
            get
            {
                // Items is scanned, not SelectedItems; this gives the same result because only one
                // row can be selected.
                foreach (ListViewItem item in this.listView.Items)
                {
                    if (item.Selected)
                        return (GraphicalElement)item.Tag;
                }
                return null;
            }
        }

        #endregion

        #region Private methods

        private void fill()
        {
            // Redrawing is suspended while rows are cleared and added, and EndUpdate below must
            // run to resume it.
            this.listView.BeginUpdate();
            this.listView.Items.Clear();
            if (this.project != null)
            {
                foreach (BusinessProcessDiagram diagram in this.project.Diagrams)
                {
                    foreach (GraphicalElement element in ProjectElements.GetElements(diagram))
                    {
                        // An element with no attachment adds no row; one with three adds three
                        // rows, all tagged with that same element.
                        foreach (CustomPropertyValue value in ProjectElements.GetAttachments(this.project, element))
                        {
                            ListViewItem item = new ListViewItem(new string[] {
                                diagram.Name, element.Name, EnumStrings.GetElementType(element), value.Content });
                            item.Tag = element;
                            this.listView.Items.Add(item);
                        }
                    }
                }
            }
            this.listView.EndUpdate();
        }

        private void onListViewDoubleClick(object sender, System.EventArgs e)
        {
            Form form = FindForm();
            // A double click on empty space, or while the control sits on no form, leaves the
            // dialog open.
            if (form != null && this.SelectedElement != null)
            {
                form.DialogResult = DialogResult.OK;
            }
        }

        #endregion
    }
}
