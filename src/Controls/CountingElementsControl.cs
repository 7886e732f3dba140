/*
 * Lists, for each diagram of a project, how many elements of each kind it holds. Setting Project
 * runs fill, which clears the list view and rebuilds every row. fill takes the elements that
 * ProjectElements.GetElements returns for a diagram and groups them by the kind text from
 * EnumStrings.GetElementType. Rows therefore follow the project's diagram order, and within one
 * diagram they are sorted by kind text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.Resources;

namespace PrireNor.PM.UI.Controls
{
    /// <summary>
    /// The element count report: for each diagram of the project, how many elements of each
    /// kind it holds (one row per diagram and kind present).
    /// </summary>
    public class CountingElementsControl : UserControl
    {
        #region Instance Variables

        /// <summary>
        /// Created and configured in the constructor and docked to fill the control; fill is the
        /// only code that changes its rows.
        /// </summary>
        private readonly ListView listView;
        private Project project;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty report.
        /// </summary>
        public CountingElementsControl()
        {
            this.listView = new ListView();
            this.listView.Name = "countListView";
            this.listView.View = View.Details;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView.Dock = DockStyle.Fill;
            this.listView.Columns.Add("Diagram", 170);
            this.listView.Columns.Add("Element", 150);
            this.listView.Columns.Add("Count", 60, HorizontalAlignment.Right);
            this.Controls.Add(this.listView);
            this.Size = new Size(400, 300);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the project counted; setting it fills the report.
        /// </summary>
        public Project Project
        {
            get { return this.project; }
            set
            {
                // Setting the same project again still refills the list, and setting null leaves
                // it empty.
                this.project = value;
                fill();
            }
        }

        #endregion

        #region Private methods

        private void fill()
        {
            // Redrawing is held off while rows are added, so the view repaints once when EndUpdate
            // runs.
            this.listView.BeginUpdate();
            this.listView.Items.Clear();
            if (this.project != null)
            {
                foreach (BusinessProcessDiagram diagram in this.project.Diagrams)
                {
                    // A new dictionary for each diagram keeps one diagram's counts from adding to
                    // the next one's.
                    SortedDictionary<string, int> counts = new SortedDictionary<string, int>();
                    foreach (GraphicalElement element in ProjectElements.GetElements(diagram))
                    {
                        string kind = EnumStrings.GetElementType(element);
                        int count;
                        // When the kind is not yet a key, TryGetValue leaves count at 0, so three
                        // tasks store 1, then 2, then 3.
                        counts.TryGetValue(kind, out count);
                        counts[kind] = count + 1;
                    }
                    foreach (KeyValuePair<string, int> pair in counts)
                    {
                        // Only kinds that occur get a row, so a diagram with no elements adds no
                        // row at all.
                        this.listView.Items.Add(new ListViewItem(new string[] { diagram.Name, pair.Key, pair.Value.ToString() }));
                    }
                }
            }
            this.listView.EndUpdate();
        }

        #endregion
    }
}
