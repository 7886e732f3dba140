/*
 * Lets the user check which diagrams, processes, elements and element properties to document, and
 * where to write the documentation. When the form loads, fill builds a four-level tree from
 * DiagramCollection. It presets the check marks from SelectedDiagrams and from the settings the
 * project stores for each diagram. Checking a node checks its subtree and its ancestors, while
 * unchecking clears only its subtree. On OK the path is required, then takeChoice turns the
 * checked nodes into per-diagram settings, replaces SelectedDiagrams and DocumentationSettings,
 * and flags the project when the choice differs from what it stores. Derived wizards supply the
 * path caption, the path text and the browse dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.Documentation.Generation;
using PrireNor.PM.UI.Controls.Common;

namespace PrireNor.PM.UI.Controls.Property.Wizards
{
    /// <summary>
    /// The common part of the documentation wizards: a tree of the diagrams, their elements and
    /// the elements' properties to check, and a row for the place the documentation is written to.
    /// On OK the choice comes back as <see cref="DocumentationSettings"/> and
    /// <see cref="SelectedDiagrams"/>; the project's flag ChangeDocumentationSettings is set when it
    /// differs from the stored one.
    /// </summary>
    public class DocumentationWizard : Form
    {
        #region Instance Variables

        private readonly TreeView tree;
        private readonly TextBox pathBox;
        private readonly Label pathLabel;
        /// <summary>
        /// Holds the preset choice until OK. After a successful OK it holds a new list built by
        /// takeChoice.
        /// </summary>
        private List<string> selectedDiagrams = new List<string>();
        /// <summary>
        /// Starts empty and is replaced as a whole by takeChoice on a successful OK.
        /// </summary>
        private Dictionary<string, DocumentationSettings> documentationSettings = new Dictionary<string, DocumentationSettings>();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the wizard.
        /// </summary>
        public DocumentationWizard()
        {
            this.ClientSize = new Size(520, 520);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;

            Label treeLabel = new Label();
            treeLabel.Text = "Check the diagrams, elements and properties to document:";
            treeLabel.Dock = DockStyle.Top;
            treeLabel.Height = 24;
            treeLabel.TextAlign = ContentAlignment.MiddleLeft;

            this.tree = new TreeView();
            this.tree.Name = "documentationTree";
            this.tree.CheckBoxes = true;
            // The Fill control is added to Controls before the docked label and panel, so that it
            // takes only the space those two leave.
            this.tree.Dock = DockStyle.Fill;
            this.tree.AfterCheck += new TreeViewEventHandler(onTreeAfterCheck);

            Panel bottom = new Panel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 80;
            // The panel gets the form's width before its children are anchored. pathBox then spans
            // 90 to 470, and browse ends at 512, 8 pixels inside the 520-wide client area.
            bottom.Width = this.ClientSize.Width;

            this.pathLabel = new Label();
            this.pathLabel.SetBounds(8, 10, 80, 20);
            this.pathBox = new TextBox();
            this.pathBox.Name = "pathBox";
            this.pathBox.SetBounds(90, 8, 380, 20);
            this.pathBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            Button browse = new Button();
            browse.Text = "...";
            browse.SetBounds(476, 7, 36, 22);
            browse.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            browse.Click += new EventHandler(onBrowseClick);

            Button ok = new Button();
            ok.Name = "okButton";
            ok.Text = "OK";
            ok.SetBounds(356, 44, 75, 25);
            ok.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            // OK has no DialogResult of its own, so the form stays open until onOkClick has
            // checked the path and the tree.
            ok.Click += new EventHandler(onOkClick);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(437, 44, 75, 25);
            cancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;

            bottom.Controls.AddRange(new Control[] { this.pathLabel, this.pathBox, browse, ok, cancel });
            this.Controls.Add(this.tree);
            this.Controls.Add(treeLabel);
            this.Controls.Add(bottom);
            // Enter runs onOkClick's checks, and Escape closes the form with Cancel.
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the project documented; its stored settings preset the choice.
        /// </summary>
        public Project Project { get; set; }

        /// <summary>
        /// Gets or sets the diagrams offered.
        /// </summary>
        public BusinessProcessDiagramCollection DiagramCollection { get; set; }

        /// <summary>
        /// Gets or sets the ids (Guid text) of the chosen diagrams: the last choice before the
        /// wizard opens (all diagrams when empty), a new list with the user's choice after OK.
        /// </summary>
        public List<string> SelectedDiagrams
        {
            get { return this.selectedDiagrams; }
            // A null value becomes an empty list, which fill reads as "check every diagram".
            set { this.selectedDiagrams = value ?? new List<string>(); }
        }

        /// <summary>
        /// Gets the settings of the chosen diagrams, keyed by diagram id (Guid text), after OK.
        /// </summary>
        public Dictionary<string, DocumentationSettings> DocumentationSettings
        {
            get { return this.documentationSettings; }
        }

        /// <summary>
        /// Gets or sets the text of the path row.
        /// </summary>
        protected string PathText
        {
            get { return this.pathBox.Text; }
            set { this.pathBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the caption of the path row.
        /// </summary>
        protected string PathCaption
        {
            get { return this.pathLabel.Text; }
            set { this.pathLabel.Text = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the tree when the wizard opens.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The tree is filled at load rather than in the constructor, so Project,
            // DiagramCollection and SelectedDiagrams set after construction are used.
            fill();
        }

        /// <summary>
        /// Lets the user pick the path; the wizards override it with their dialog.
        /// </summary>
        protected virtual void browse()
        {
        }

        /// <summary>
        /// Takes the user's choice: the chosen diagrams and, for each, its settings (one
        /// <see cref="ProcessDocSettings"/> per process, holding the checked element ids and
        /// "elementId/PropertyKey" for each checked property). Sets the project's
        /// ChangeDocumentationSettings when the choice differs from the stored one.
        /// </summary>
        /// <returns>False when no diagram is checked.</returns>
        protected bool takeChoice()
        {
            // The new choice is built in locals. When no diagram is checked, the method returns
            // false before touching the fields, so the previous values stay.
            List<string> selected = new List<string>();
            Dictionary<string, DocumentationSettings> settings = new Dictionary<string, DocumentationSettings>();
            bool changed = false;

            foreach (TreeNode diagramNode in this.tree.Nodes)
            {
                if (!diagramNode.Checked)
                {
                    continue;
                }
                BusinessProcessDiagram diagram = (BusinessProcessDiagram)diagramNode.Tag;
                string key = diagram.Id.Id.ToString();
                selected.Add(key);

                DocumentationSettings diagramSettings = new DocumentationSettings();
                diagramSettings.Element = diagram;
                // Every process node yields a settings entry, even one with no checked elements,
                // and the process node's own check mark is not read. The order of the entries
                // follows the tree, which sameChoice relies on.
                foreach (TreeNode processNode in diagramNode.Nodes)
                {
                    ProcessDocSettings process = new ProcessDocSettings();
                    foreach (TreeNode elementNode in processNode.Nodes)
                    {
                        if (!elementNode.Checked)
                        {
                            continue;
                        }
                        string elementId = ((GraphicalElement)elementNode.Tag).Id.Id.ToString();
                        process.Elements.Add(elementId);
                        foreach (TreeNode propertyNode in elementNode.Nodes)
                        {
                            if (propertyNode.Checked)
                            {
                                process.Elements.Add(DocumentationElements.GetPropertyEntry(elementId, (string)propertyNode.Tag));
                            }
                        }
                    }
                    diagramSettings.Settings.Add(process);
                }
                settings.Add(key, diagramSettings);

                // A diagram counts as changed when its settings differ from the stored ones or
                // when it was not among the diagrams chosen before.
                changed |= !sameChoice(diagramSettings, this.Project != null ? this.Project.GetDocumentationSettings(key) : null);
                changed |= !this.selectedDiagrams.Contains(key);
            }

            if (selected.Count == 0)
            {
                return false;
            }
            // The count test catches diagrams that were chosen before and are now unchecked. For
            // example, with A and B chosen before and only A now with equal settings, changed
            // stays false but 1 ≠ 2 sets the flag. When the old list was empty, every checked
            // diagram sets changed.
            if (this.Project != null && (changed || selected.Count != this.selectedDiagrams.Count))
            {
                this.Project.ChangeDocumentationSettings = true;
            }
            this.selectedDiagrams = selected;
            this.documentationSettings = settings;
            return true;
        }

        #endregion

        #region Private methods

        private void fill()
        {
            // BeginUpdate and EndUpdate stop the tree from repainting while every node is added.
            this.tree.BeginUpdate();
            this.tree.Nodes.Clear();
            if (this.DiagramCollection != null)
            {
                foreach (BusinessProcessDiagram diagram in this.DiagramCollection)
                {
                    string key = diagram.Id.Id.ToString();
                    TreeNode diagramNode = new TreeNode(string.IsNullOrEmpty(diagram.Name) ? "Diagram" : diagram.Name);
                    diagramNode.Tag = diagram;
                    // An empty preset list checks every diagram. Otherwise only the diagrams whose
                    // id text is in the list are checked.
                    diagramNode.Checked = this.selectedDiagrams.Count == 0 || this.selectedDiagrams.Contains(key);

                    DocumentationSettings stored = this.Project != null ? this.Project.GetDocumentationSettings(key) : null;
                    // Without stored settings, choice stays null, and every element and property
                    // below is checked.
                    Dictionary<string, List<string>> choice = stored != null && stored.Element != null ? DocumentationElements.ReadChoice(stored) : null;

                    List<List<GraphicalElement>> processes = DocumentationElements.GetProcesses(diagram);
                    for (int i = 0; i < processes.Count; i++)
                    {
                        // A process whose first element is a pool takes that pool's title. Others
                        // are numbered from 1, so the second process becomes "Process 2".
                        TreeNode processNode = new TreeNode(processes[i].Count > 0 && processes[i][0] is Pool ? DocumentationElements.GetTitle(processes[i][0]) : "Process " + (i + 1));
                        processNode.Checked = true;
                        foreach (GraphicalElement element in processes[i])
                        {
                            List<string> chosen = null;
                            // TryGetValue also fills chosen with the stored property keys of this
                            // element, which the property nodes below test. An element that is not
                            // in the stored choice stays unchecked, with all its properties
                            // unchecked.
                            bool elementChecked = choice == null || choice.TryGetValue(element.Id.Id.ToString(), out chosen);
                            TreeNode elementNode = new TreeNode(string.Format("{0} ({1})", DocumentationElements.GetTitle(element), DocumentationElements.GetTypeName(element)));
                            elementNode.Tag = element;
                            elementNode.Checked = elementChecked;
                            foreach (string[] property in DocumentationElements.GetProperties(element, diagram))
                            {
                                TreeNode propertyNode = new TreeNode(property[1]);
                                propertyNode.Tag = property[0];
                                // property[0] is the key kept in the node's Tag for takeChoice,
                                // and property[1] is the text shown.
                                propertyNode.Checked = choice == null || (chosen != null && chosen.Contains(property[0]));
                                elementNode.Nodes.Add(propertyNode);
                            }
                            processNode.Nodes.Add(elementNode);
                        }
                        diagramNode.Nodes.Add(processNode);
                        processNode.Expand();
                    }
                    this.tree.Nodes.Add(diagramNode);
                    diagramNode.Expand();
                }
            }
            this.tree.EndUpdate();
        }

        private static bool sameChoice(DocumentationSettings chosen, DocumentationSettings stored)
        {
            // Missing stored settings, or a different number of processes, always count as a
            // difference.
            if (stored == null || stored.Element == null || stored.Settings.Count != chosen.Settings.Count)
            {
                return false;
            }
            for (int i = 0; i < chosen.Settings.Count; i++)
            {
                List<string> a = chosen.Settings[i].Elements;
                List<string> b = stored.Settings[i].Elements;
                // Entries are compared per process by count and containment, so order does not
                // matter. For example, [x, x/Name] equals [x/Name, x]. Processes are compared by
                // position.
                if (a.Count != b.Count || !a.TrueForAll(entry => b.Contains(entry)))
                {
                    return false;
                }
            }
            return true;
        }

        private static void setChildren(TreeNode node, bool value)
        {
            foreach (TreeNode child in node.Nodes)
            {
                // Each change raises AfterCheck with action Unknown, which onTreeAfterCheck
                // ignores, so this recursion is the only walk down the subtree.
                child.Checked = value;
                setChildren(child, value);
            }
        }

        #endregion

        #region Event handling

        private void onTreeAfterCheck(object sender, TreeViewEventArgs e)
        {
            // Changes made in code (fill, setChildren, and the parent loop below) arrive with
            // action Unknown and are ignored. Only a user's click or key press spreads the check.
            if (e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            setChildren(e.Node, e.Node.Checked);
            if (e.Node.Checked)
            {
                // Checking a property also checks its element, process and diagram, so a checked
                // node is never hidden under an unchecked one. Unchecking leaves the ancestors as
                // they are.
                for (TreeNode parent = e.Node.Parent; parent != null; parent = parent.Parent)
                {
                    parent.Checked = true;
                }
            }
        }

        private void onBrowseClick(object sender, EventArgs e)
        {
            browse();
        }

        private void onOkClick(object sender, EventArgs e)
        {
            // The path is checked before takeChoice, so a missing path leaves SelectedDiagrams,
            // DocumentationSettings and the project flag untouched.
            if (string.IsNullOrEmpty(this.pathBox.Text.Trim()))
            {
                MessageBoxPrireNor.Show(this, "Choose where the documentation is written.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!takeChoice())
            {
                MessageBoxPrireNor.Show(this, "Check at least one diagram.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
