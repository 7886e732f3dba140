using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;

namespace PrireNor.PM.UI.Controls.Common
{
    /// <summary>
    /// The find and replace window, one for the program: finds the elements whose name contains a
    /// text across the project's diagrams and embedded sub-processes, shows them one by one
    /// (<see cref="ShowElement"/>) and asks for their text to be replaced (<see cref="ReplaceText"/>).
    /// Closing it only hides it.
    /// </summary>
    public class FindReplaceForm : Form
    {
        #region Texts

        private const string NotFound = "No element name contains \"{0}\".";
        private const string FoundOf = "Element {0} of {1}.";
        private const string Replaced = "{0} element(s) replaced.";

        #endregion

        #region Fields

        private static FindReplaceForm instance;

        private readonly Label lblFind;
        private readonly TextBox txtFind;
        private readonly Label lblReplace;
        private readonly TextBox txtReplace;
        private readonly Button btnFindNext;
        private readonly Button btnReplace;
        private readonly Button btnReplaceAll;
        private readonly Button btnClose;
        private readonly Label lblStatus;

        private Project project;
        private bool isFind = true;
        private GraphicalElement selectedElement;
        private List<GraphicalElement> elementsToReplace = new List<GraphicalElement>();

        #endregion

        #region Events

        /// <summary>Raised when a found element is to be shown: see <see cref="SelectedElement"/>.</summary>
        public event EventHandler ShowElement;

        /// <summary>Raised when <see cref="TextOld"/> is to be replaced by <see cref="TextNew"/> in the names of <see cref="ElementsToReplace"/>.</summary>
        public event EventHandler ReplaceText;

        #endregion

        #region Constructors

        private FindReplaceForm()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(390, 130);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;

            this.lblFind = newLabel("lblFind", "Find what:", 12, 15);
            this.txtFind = newTextBox("txtFind", 12);
            this.lblReplace = newLabel("lblReplace", "Replace with:", 12, 45);
            this.txtReplace = newTextBox("txtReplace", 42);
            this.btnFindNext = newButton("btnFindNext", "Find next", 10);
            this.btnReplace = newButton("btnReplace", "Replace", 40);
            this.btnReplaceAll = newButton("btnReplaceAll", "Replace all", 70);
            this.btnClose = newButton("btnClose", "Close", 100);
            this.lblStatus = newLabel("lblStatus", string.Empty, 12, 100);
            this.lblStatus.AutoSize = false;
            this.lblStatus.Size = new Size(270, 20);

            this.btnFindNext.Click += delegate { findNext(); };
            this.btnReplace.Click += delegate { replace(); };
            this.btnReplaceAll.Click += delegate { replaceAll(); };
            this.btnClose.Click += delegate { Hide(); };
            this.txtFind.TextChanged += delegate { updateButtons(); };

            this.AcceptButton = this.btnFindNext;
            this.CancelButton = this.btnClose;
            this.Controls.AddRange(new Control[] { this.lblFind, this.txtFind, this.lblReplace, this.txtReplace,
                this.btnFindNext, this.btnReplace, this.btnReplaceAll, this.btnClose, this.lblStatus });
            applyMode();
        }

        #endregion

        #region Properties

        /// <summary>Gets the window, created on first use (again after it was disposed).</summary>
        public static FindReplaceForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new FindReplaceForm();
                }
                return instance;
            }
        }

        /// <summary>Gets or sets the window title.</summary>
        public string TitleText
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        /// <summary>Gets or sets the project searched; setting it forgets the shown element.</summary>
        public Project Project
        {
            get { return this.project; }
            set
            {
                this.project = value;
                this.selectedElement = null;
                this.lblStatus.Text = string.Empty;
            }
        }

        /// <summary>Gets or sets whether the window only finds (true) or also replaces (false).</summary>
        public bool IsFind
        {
            get { return this.isFind; }
            set
            {
                this.isFind = value;
                applyMode();
            }
        }

        /// <summary>Gets or sets the text searched for.</summary>
        public string TextOld
        {
            get { return this.txtFind.Text; }
            set { this.txtFind.Text = value; }
        }

        /// <summary>Gets or sets the replacement text.</summary>
        public string TextNew
        {
            get { return this.txtReplace.Text; }
            set { this.txtReplace.Text = value; }
        }

        /// <summary>Gets the elements whose names the last <see cref="ReplaceText"/> asks to change.</summary>
        public List<GraphicalElement> ElementsToReplace
        {
            get { return this.elementsToReplace; }
        }

        /// <summary>Gets the found element shown last; null before the first find.</summary>
        public GraphicalElement SelectedElement
        {
            get { return this.selectedElement; }
        }

        #endregion

        #region Find and replace

        /// <summary>
        /// Every named element of the project in search order: per diagram its groups, pools,
        /// lanes, milestones and process elements, then the contents of its embedded sub-processes.
        /// </summary>
        private List<GraphicalElement> allElements()
        {
            List<GraphicalElement> elements = new List<GraphicalElement>();
            if (this.project == null)
            {
                return elements;
            }
            foreach (BusinessProcessDiagram diagram in this.project.Diagrams)
            {
                elements.AddRange(diagram.Groups.ToArray());
                foreach (Pool pool in diagram.Pools)
                {
                    if (!pool.MainPool)
                    {
                        elements.Add(pool);
                    }
                    elements.AddRange(pool.Lanes.ToArray());
                    elements.AddRange(pool.Milestones.ToArray());
                    if (pool.ProcessRef != null)
                    {
                        elements.AddRange(pool.ProcessRef.GraphicalElements);
                    }
                }
                foreach (EmbeddedSubProcess subProcess in diagram.GetEmbeddedSubProcesses(true))
                {
                    elements.AddRange(subProcess.GraphicalElements);
                    elements.AddRange(subProcess.Groups.ToArray());
                }
            }
            return elements;
        }

        private bool matches(GraphicalElement element)
        {
            return !string.IsNullOrEmpty(element.Name) && element.Name.IndexOf(TextOld, StringComparison.Ordinal) >= 0;
        }

        private List<GraphicalElement> foundElements()
        {
            List<GraphicalElement> found = new List<GraphicalElement>();
            if (!string.IsNullOrEmpty(TextOld))
            {
                foreach (GraphicalElement element in allElements())
                {
                    if (matches(element))
                    {
                        found.Add(element);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Shows the next found element after the shown one, starting again at the first.
        /// </summary>
        private void findNext()
        {
            if (string.IsNullOrEmpty(TextOld))
            {
                return;
            }
            List<GraphicalElement> all = allElements();
            int start = this.selectedElement == null ? -1 : all.IndexOf(this.selectedElement);
            for (int i = 1; i <= all.Count; i++)
            {
                GraphicalElement element = all[(start + i + all.Count) % all.Count];
                if (matches(element))
                {
                    this.selectedElement = element;
                    List<GraphicalElement> found = foundElements();
                    this.lblStatus.Text = string.Format(FoundOf, found.IndexOf(element) + 1, found.Count);
                    if (ShowElement != null)
                    {
                        ShowElement(this, EventArgs.Empty);
                    }
                    return;
                }
            }
            this.selectedElement = null;
            this.lblStatus.Text = string.Format(NotFound, TextOld);
        }

        /// <summary>
        /// Replaces the text in the shown element when it still matches, then shows the next one.
        /// </summary>
        private void replace()
        {
            if (this.selectedElement != null && matches(this.selectedElement))
            {
                raiseReplaceText(new List<GraphicalElement> { this.selectedElement });
            }
            findNext();
        }

        /// <summary>
        /// Replaces the text in every found element at once.
        /// </summary>
        private void replaceAll()
        {
            List<GraphicalElement> found = foundElements();
            if (found.Count == 0)
            {
                this.lblStatus.Text = string.Format(NotFound, TextOld);
                return;
            }
            raiseReplaceText(found);
            this.lblStatus.Text = string.Format(Replaced, found.Count);
        }

        private void raiseReplaceText(List<GraphicalElement> elements)
        {
            this.elementsToReplace = elements;
            if (ReplaceText != null)
            {
                ReplaceText(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Hides the window instead of closing it when the user closes it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        private void applyMode()
        {
            this.lblReplace.Visible = !this.isFind;
            this.txtReplace.Visible = !this.isFind;
            this.btnReplace.Visible = !this.isFind;
            this.btnReplaceAll.Visible = !this.isFind;
            this.btnClose.Top = this.isFind ? 40 : 100;
            this.lblStatus.Top = this.isFind ? 45 : 100;
            updateButtons();
        }

        private void updateButtons()
        {
            bool hasText = this.txtFind.Text.Length > 0;
            this.btnFindNext.Enabled = hasText;
            this.btnReplace.Enabled = hasText;
            this.btnReplaceAll.Enabled = hasText;
        }

        private Label newLabel(string name, string text, int x, int y)
        {
            Label label = new Label();
            label.Name = name;
            label.Text = text;
            label.AutoSize = true;
            label.Location = new Point(x, y);
            return label;
        }

        private TextBox newTextBox(string name, int y)
        {
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.Location = new Point(100, y);
            textBox.Size = new Size(180, 20);
            return textBox;
        }

        private Button newButton(string name, string text, int y)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Location = new Point(295, y);
            button.Size = new Size(85, 25);
            return button;
        }

        #endregion
    }
}
