/*
 * Main modeler window. It turns the ribbon, menu and dialog commands inherited from FrmModelerBase
 * into project operations, and keeps one DiagramFlowChart per open diagram or embedded subprocess,
 * each in a document tab whose Name is that diagram's or subprocess's id. Edits from the charts
 * and from this form's events go through DiagramEventController into ElementManager, which owns
 * the current Project and the undo list; ViewManager feeds the resulting changes back into the
 * IProjectEvents members at the end, which rename or close tabs. Loading and saving go through
 * PersistenceManager, while exports, documentation, printing and e-mail render charts to images
 * with a temporary fresh Render. At start-up the constructor wires the managers, OnLoad captures
 * the window title, and OnShown runs the version and registration checks before opening the
 * command-line project or creating a new one; many handlers do nothing while
 * ElementManager.Project is null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;

using Crainiate.ERM4;

using DevComponents.DotNetBar;

using Infragistics.Win.UltraWinToolbars;

using PrireNor.PM.UI.Logic;

using PrireNor.PM.BusinessLogic;
using PrireNor.PM.BusinessLogic.Command;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;

using PrireNor.PM.BPMN;
using PrireNor.PM.CustomProperties;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.UI.Controls.Editing;
using PrireNor.PM.UI.Controls.Property;
using PrireNor.PM.UI.Controls.Property.Controls;
using PrireNor.PM.UI.Controls.Property.Wizards;
using PrireNor.PM.UI.Controls.Property.Wizards.Html;
using PrireNor.PM.UI.Controls.Property.Wizards.SharePoint;
using PrireNor.PM.UI.Controls.Property.Wizards.Wiki;
using PrireNor.PM.UI.Controls.Printing;
using PrireNor.PM.UI.Controls.Registration;
using PrireNor.PM.UI.Controls.Validation;
using PrireNor.PM.UI.Controller;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.UI.Controls.VisioStenciManager;

using PrireNor.PM.Util;
using PrireNor.PM.BusinessEntities.Exceptions;

using PrireNor.PM.Interop;
using PrireNor.PM.Persistence;
using PrireNor.PM.Util.Compression;
using PrireNor.PM.Documentation.Generation;

using PrireNor.PM.Visio;
using DDay.Update;

using Message = PrireNor.PM.UI.Controls.Validation.Message;
using Object = PrireNor.PM.BPMN.Object;
using Element = Crainiate.ERM4.Element;
using Image = System.Drawing.Image;

namespace PrireNor.PM.UI
{
    public partial class FrmModeler : FrmModelerBase, IProjectEvents, IDiagramView, IProjectManager
    {
        #region Events

        /// <summary>
        /// Occurs when the diagram is adding
        /// </summary>
        public event EventHandler<DiagramEventArgs> AddingDiagram;

        /// <summary>
        /// Occurs when the diagram is adding from Processes
        /// </summary>
        public event EventHandler<DiagramListEventArgs> AddingDiagramFromProcesses;

        /// <summary>
        /// Occurs when the process is adding
        /// </summary>
        public event EventHandler<DiagramEventArgs> AddingProcess;

        /// <summary>
        /// Occurs when the project is creating
        /// </summary>
        public event EventHandler<ProjectEventArgs> CreatingProject;

        /// <summary>
        /// Occurs when the diagram is removing
        /// </summary>
        public event EventHandler<DiagramEventArgs> RemovingDiagram;

        /// <summary>
        /// Occurs when find doing Replace Text
        /// </summary>
        public event EventHandler<GraphicalElementEventArgs> ReplacingText;

        #endregion

        #region Fields

        /// <summary>
        /// Every chart created through addFlowChart stays in this list until closeDocument, clear
        /// or GetProcessImage takes it out. The getFlowChart overloads search only this list, so a
        /// chart missing from it is created again rather than reused. It also holds charts that
        /// were created only to render an image and never got a tab.
        /// </summary>
        private List<DiagramFlowChart> flowCharts;

        /// <summary>
        /// Owns the current Project and the undo list. Setting HaveChanged to true here is what
        /// makes the save prompts in OnCreateProject, OnOpenProject, OnOpenExample,
        /// OnOpenRecentProject and OnClosing appear later.
        /// </summary>
        private ElementManager elementManager;

        /// <summary>
        /// Given elementManager in the constructor, then registered with this form and with each
        /// chart added in addFlowChart, so diagram and element events from all of them reach the
        /// same controller.
        /// </summary>
        private DiagramEventController diagramEventController;
        /// <summary>
        /// Holds this form and every chart registered in addFlowChart as views, with elementManager
        /// as its event source; the project notifications handled by the IProjectEvents members
        /// below arrive through this link.
        /// </summary>
        private ViewManager viewManager;

        /// <summary>
        /// Reads project files in openProject and writes them in saveProject and fastSave; no other
        /// member touches the files directly.
        /// </summary>
        private PersistenceManager persistenceManager;

        /// <summary>
        /// Window caption captured in OnLoad before any project name is prefixed. It serves as the
        /// suffix in the "{name} - {title}" caption and as the title of error boxes, and it stays
        /// empty if used before OnLoad runs.
        /// </summary>
        private string m_sTitle = string.Empty;

        /// <summary>
        /// Built on the first call to getPrintDocument and reused by every later print, with only
        /// its Diagram, sort order and DocumentName refreshed for the chart being printed.
        /// </summary>
        private PrintDocument printDocument;
        /// <summary>
        /// Context menu for document tabs; created with a null argument and given the menu handlers
        /// in the constructor, then shown from onDocumentTabMouseUp.
        /// </summary>
        private DiagramMenuManager contextMenuManager;
        /// <summary>
        /// Shared FindReplaceForm.Instance. Its Project must be reassigned whenever the project
        /// changes while it is visible, which OnCreateProject, openProject and OnFind do.
        /// </summary>
        private FindReplaceForm findReplace;

        /// <summary>
        /// Gets its colour, culture, mode, style and working-mode fields from FormPreferences in
        /// the constructor; used below to record exceptions before they are shown to the user.
        /// </summary>
        private LogManager logManager = new LogManager();

        // Controls the remains mode
        private Modes mode;
        /// <summary>
        /// Last chart that received focus. onDiagramGotFocus compares against it so OnDiagramShown,
        /// and the history reset it can trigger, runs only when focus moves to a different chart,
        /// not on every GotFocus.
        /// </summary>
        private DiagramFlowChart lastFocusedFlowchart;

        // Flag for controlling navigation of diagram by a history
        private bool isNavigating = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Wiring order matters: the undo-list hook comes first so CanUndo/CanRedo follow every
        /// change; viewManager gets elementManager as its event source before this form is added as
        /// a view; and the controller gets elementManager before it registers this form.
        /// </summary>
        public FrmModeler()
        {
            flowCharts = new List<DiagramFlowChart>();
            this.elementManager = new ElementManager();
            // Every change to the undo list calls onUndoListListModified, which copies CanUndo and
            // CanRedo onto the form so the undo and redo commands enable and disable themselves.
            this.elementManager.UndoList.ListModified += new EventHandler(onUndoListListModified);

            this.viewManager = new ViewManager();
            this.viewManager.ManagerEvents = elementManager;
            // Adding this form as a view is what lets it receive the IProjectEvents calls at the
            // end of the class, such as OnDiagramAdded and OnDiagramRemoved.
            this.viewManager.AddView(this);

            this.diagramEventController = new DiagramEventController();
            this.diagramEventController.ElementManager = this.elementManager;
            // Registers this form as an event source with the controller, which was given
            // elementManager on the line before.
            this.diagramEventController.RegisterForEvents(this);

            this.persistenceManager = new PersistenceManager();

            this.contextMenuManager = new DiagramMenuManager(null);
            // Tool clicks from the tab context menu are handled in onContextMenuManagerToolClick;
            // the go-to-parent entry uses a separate handler that reuses OnGoToProcess.
            this.contextMenuManager.ToolClick += new ToolClickEventHandler(onContextMenuManagerToolClick);
            this.contextMenuManager.GoToParentToolClick += onGoToParentToolClick;

            this.findReplace = FindReplaceForm.Instance;
            // Places the form near the bottom-right corner of this window; for example, a 1024x768
            // window and a 300x200 find form give (700, 496). The size here is the size at
            // construction time, so OnFind recomputes the location each time the form is opened.
            this.findReplace.Location = new Point(this.Width - findReplace.Width - 24, this.Height - findReplace.Height - 72);
            this.findReplace.TitleText = PrireNor.PM.Resources.UI.Controls.CaptionStrings.FindAndReplace_Title;
            this.findReplace.FormBorderStyle = FormBorderStyle.FixedDialog;
            // ShowElement opens the diagram or subprocess holding the selected match, and
            // ReplaceText raises ReplacingText with the old and new text.
            this.findReplace.ShowElement += new EventHandler(onFindReplaceShowElement);
            this.findReplace.ReplaceText += new EventHandler(onFindReplaceReplaceText);
            // Stays hidden until OnFind shows it; the Visible checks in OnCreateProject and
            // openProject depend on this starting as false.
            this.findReplace.Visible = false;

            // Create the temp dir
            if (!Directory.Exists(Project.TEMP_PATH))
            {
                // TEMP_PATH is the working folder for fastSave, the print-preview header and
                // footer images, and the e-mail attachments, so it is created before any of those
                // can run.
                Directory.CreateDirectory(Project.TEMP_PATH);
            }

            // The preference values are stored as strings, so later log entries carry the UI
            // colour, culture, mode, style and automatic-mode flag that were active at start-up.
            logManager.Color = FormPreferences.Color.ToString();
            logManager.Culture = FormPreferences.Culture.ToString();
            logManager.Mode = FormPreferences.Mode.ToString();
            logManager.Style = FormPreferences.Style.ToString();
            logManager.WorkingMode = FormPreferences.ShowModeAuto.ToString();
        }

        #endregion

        /// <summary>
        /// Rebuilds Project.Diagrams from the tab strip so the project's diagram order follows the
        /// tabs after a move. For example, tabs [B, A, subprocess of A, new-document] produce the
        /// collection [B, A].
        /// </summary>
        protected override void OnDiagramMoved()
        {

        BusinessProcessDiagramCollection diagrams = new BusinessProcessDiagramCollection(); 
            foreach (TabItem tab in TabControlDocuments.TabStrip.Tabs)
            {
                // TabItemNewDocument is the trailing tab used to add documents; it carries no
                // chart and is skipped.
                if (tab != TabItemNewDocument)
                {
                    DiagramFlowChart flowChart = tab.AttachedControl as DiagramFlowChart;
                    if (flowChart != null)
                    {
                        // Subprocess tabs have EditedSubProcess set; only charts of top-level
                        // diagrams contribute to the collection.
                        if (flowChart.EditedSubProcess == null)
                        {
                            diagrams.Add(flowChart.EditedDiagram);
                        }
                    }
                }
            }
            // Replaces the whole collection rather than reordering the existing one.
            this.elementManager.Project.Diagrams = diagrams; 
        }

        #region Events management

        #region Docking Events

        /// <summary>
        /// Handle event the buttonAddDiagram_Click
        /// </summary>
        protected override void OnAddDiagram()
        {
            // Without a project nothing happens. When the project already has process diagrams,
            // the user picks some of them in a check list and, on OK only,
            // AddingDiagramFromProcesses is raised with the checked items; cancelling does
            // nothing. With no process diagrams, AddingDiagram is raised at once with empty
            // arguments.
            if (this.elementManager.Project != null)
            {

                List<BusinessProcessDiagram> processes = this.elementManager.Project.ProcessDiagrams;
                if (processes.Count > 0)
                {
                    // Both the check list and the dialog are disposed by their using blocks once
                    // the choice has been read.
                    using (SelectionCheckList<BusinessProcessDiagram> selectionCheckList = new SelectionCheckList<BusinessProcessDiagram>())
                    {
                        selectionCheckList.Message = PrireNor.PM.Resources.UI.Messages.SelectProcessesToNewDiagram;
                        // "Name" makes the list show each diagram's Name property as the item
                        // text.
                        selectionCheckList.TextMember = "Name";
                        selectionCheckList.Items = processes;
                        selectionCheckList.Size = new Size(350, 220);

                        using (ControlDialog dialog = new ControlDialog())
                        {
                            dialog.Text = PrireNor.PM.Resources.UI.Messages.NewDiagramCaption;
                            dialog.Control = selectionCheckList;
                            dialog.MaximizeBox = false;
                            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                DiagramListEventArgs args = new DiagramListEventArgs();
                                // CheckedItems is passed as it is; if the user confirms with
                                // nothing checked, subscribers receive an empty list.
                                args.DiagramList = selectionCheckList.CheckedItems;
                                OnAddingDiagramFromProcesses(args);
                            }
                        }
                    }
                }
                else
                {
                    OnAddingDiagram(new DiagramEventArgs());
                }
            }
        }

        /// <summary>
        /// Handle event the buttonAddProcess_Click
        /// </summary>
        protected override void OnAddProcess()
        {
            if (this.elementManager.Project != null)
            {
                // The event carries empty arguments; the subscriber to AddingProcess creates the
                // process and its diagram.
                OnAddingProcess(new DiagramEventArgs());
            }
        }

        protected override void OnAlignShapes(EAlignType alignType)
        {
            // Acts only on the active chart; without one the command is ignored.
            DiagramFlowChart diagram = ActiveDiagram;
            if (diagram != null)
            {
                diagram.AlignSelectedShapes(alignType);
            }
        }

        /// <summary>
        /// The preference is saved before the loop so charts created later in addFlowChart start
        /// with the same setting; the loop then applies it to every chart already open.
        /// </summary>
        protected override void OnAlignToGridChange(bool alignToGrid)
        {
            //Save preferences
            ApplicationInfo.PreferencesData.AlignGrid = alignToGrid;


            if (this.flowCharts != null)
            {
                foreach (DiagramFlowChart diagram in this.flowCharts)
                {
                    if (diagram != null)
                    {
                        diagram.AlignGrid = alignToGrid;
                    }
                }
            }
        }

        /// <summary>
        /// Palette drags start only in design mode. Connecting objects are created from their
        /// connecting-object description and dragged with every effect allowed; other shapes are
        /// dragged as copies.
        /// </summary>
        protected override void OnBeginElementDrag(GraphicalElementDescriptor elementType)
        {
            if (this.mode == Modes.DesignMode)
            {
                if (elementType.Type == GraphicalElementType.ConnectingObjects)
                {
                    ConnectingShape connectingShape = ShapeFactory.Default.Create(elementType.ConnectingObjectDescription);
                    if (connectingShape != null)
                    {
                        connectingShape.Start.Location = new System.Drawing.PointF(0, 0);
                        // Gives the dragged connector a default extent from (0,0) to (50,35), so
                        // it has a visible length and slope when dropped.
                        connectingShape.End.Location = new System.Drawing.PointF(50, 35);

                        DoDragDrop(connectingShape, DragDropEffects.All);
                    }
                }
                else
                {
                    BaseShape shape = ShapeFactory.Default.Create(elementType);
                    if (shape != null)
                    {
                        // Clears the static DraggingFromAura flag before a palette drag starts, so
                        // the drop is not handled as a drag from the aura of an existing shape.
                        DiagramFlowChart.DraggingFromAura = false;
                        DoDragDrop(shape, DragDropEffects.Copy);
                    }
                }
            }
        }

        protected override void OnPrireNorSuite()
        {
            PrireNor.PM.Util.OS.OpenUrl(PrireNor.PM.Resources.UI.Links.PrireNorSuiteUrl);
        }

        protected override void OnChangeFont(Formatting format, FormattingAttribute attribute)
        {
            if ((format != null) && (ActiveDiagram != null))
            {
                // Passes false as the last argument; OnClearFormatting passes true when it resets
                // every attribute.
                ActiveDiagram.ChangeFont(format, attribute, false);
            }
        }

        protected override void OnChangeColor(Color color)
        {
            DiagramFlowChart diagram = ActiveDiagram;
            if (diagram != null)
            {
                diagram.ChangeColor(color);
            }
        }

        protected override void OnChangeMode(Modes mode, ViewMode view)
        {
            // The mode is stored in the field after the base call. showDiagram for subprocesses,
            // OnBeginElementDrag, onDocumentTabMouseUp and onDiagramSubProcessEdit read it later;
            // only the active chart is switched here.
            base.OnChangeMode(mode, view);
            this.mode = mode;
            DiagramFlowChart diagram = ActiveDiagram;
            if (diagram != null)
            {
                diagram.ChangeMode(mode, view);
            }
        }

        protected override void OnChangeModeAllDiagrams(Modes mode, ViewMode view)
        {
            // Same as OnChangeMode but applied to every open chart; it calls base.OnChangeMode,
            // not a base all-diagrams variant.
            base.OnChangeMode(mode, view);
            this.mode = mode;
            foreach (DiagramFlowChart flowChart in this.flowCharts)
            {
                flowChart.ChangeMode(mode, view);
            }
        }

        protected override void OnChangeColorBlackWhite(bool active)
        {
            //Save preferences
            ApplicationInfo.PreferencesData.BlackAndWhite = active;

            // Iterates a copy of flowCharts, so the loop does not run over the live list while
            // each chart's IsBlackAndWhite changes.
            List<DiagramFlowChart> diagrams = new List<DiagramFlowChart>();
            foreach (DiagramFlowChart flowChart in this.flowCharts)
            {
                diagrams.Add(flowChart);
            }
            foreach (DiagramFlowChart flowChart in diagrams)
            {
                flowChart.IsBlackAndWhite = active;
            }

        }

        protected override void OnClearFormatting()
        {
            if (ActiveDiagram != null)
            {
                // A new Formatting applied with FormattingAttribute.All and true resets every text
                // attribute of the selection; a second new instance then resets the ribbon's
                // formatting display to match.
                Formatting format = new Formatting();
                ActiveDiagram.ChangeFont(format, FormattingAttribute.All, true);

                SetFormattingInfo(new Formatting());
            }
        }

        protected override void OnCreateProject()
        {

            // Show warning when user don't save the project before createing a new one
            if ((this.elementManager.Project != null)
                && (this.elementManager.HaveChanged))
            {
                // Yes saves first, No discards the changes, Cancel keeps the current project; this
                // prompt is repeated in the open, example, recent-project and closing handlers.
                DialogResult result = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
                            this,
							string.Format(PrireNor.PM.Resources.UI.Messages.SaveProjectConfirm, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
							string.Format(PrireNor.PM.Resources.UI.Messages.NewProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // The user asked to save the current project
                    DialogResult resultDialStud = this.saveProject();
                    // saveProject returns Cancel when the user dismisses the file dialog or
                    // declines to save with errors, and No when writing failed; in both cases the
                    // current project is kept and nothing new is created.
                    if (resultDialStud == DialogResult.Cancel || resultDialStud == DialogResult.No)
                    {
                        return;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            // clear sets Project to null and closes every tab before CreatingProject is raised, so
            // the subscriber that builds the new project starts from an empty window.
            clear();
            OnCreatingProject(new ProjectEventArgs());

            // If find and replace form is visible, you have to reset the project
            // in the find and replace form
            if ((this.findReplace != null) && (this.findReplace.Visible))
            {
                this.findReplace.Project = this.elementManager.Project;
            }

        }

        /// <summary>
        /// The history is cleared on ordinary diagram switches; callers that navigate, such as
        /// OnGoToProcess and onDiagramSubProcessEdit, set isNavigating around showDiagram so the
        /// history survives their switch.
        /// </summary>
        protected override void OnDiagramShown(DiagramFlowChart diagram)
        {
            base.OnDiagramShown(diagram);

            // Clear the history when the user changed the diagram, but is not for navigation by historyManager
            if (!isNavigating)
                this.HistoryManager.Clear();
        }

        protected override void OnDoCommand(string command)
        {
            // While a tab's text is being edited the command goes to the label editor, so a
            // clipboard-style command during a rename acts on the tab text, not on the diagram.
            EditableTabItem tab = this.TabControlDocuments.SelectedTab as EditableTabItem;
            if ((tab != null) && (tab.EditingLabel != null))
            {
                tab.EditingLabel.DoCommand(command);
            }
            else
            {
                //Do command for the flowchart
                DiagramFlowChart flowChart = this.ActiveDiagram;
                if (flowChart != null)
                {
                    flowChart.DoCommand(command);
                }
            }
        }

        protected override void OnDocumentTabDoubleClicked(TabItem documentTab)
        {
            EditableTabItem tabItem = documentTab as EditableTabItem;
            if (tabItem != null)
            {
                // Starts inline renaming of the tab; the new text is checked and applied in
                // onDocumentTabTextChanging.
                tabItem.StartEdit();
            }
        }

        /// <summary>
        /// Handles the edit participants button
        /// </summary>
        protected override void OnEditParticipants()
        {
            // Participants are edited in a copy held by the control; only OK writes them back to
            // the project and marks it changed, so Cancel leaves the project untouched.
            if (this.elementManager.Project != null)
            {
                ParticipantsList participantsControl = new ParticipantsList();
                participantsControl.Value = elementManager.Project.Participants;

                ControlDialog dialog = new ControlDialog();
                dialog.Text = PrireNor.PM.Resources.UI.Messages.ParticipantsCaption;
                dialog.Control = participantsControl;
                dialog.MaximizeBox = false;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    elementManager.Project.Participants = participantsControl.Value;
                    elementManager.HaveChanged = true;
                }
            }
        }

        protected override void OnExecuteProcess()
        {

            // Asks OS.IsPrireNorXpressInstalled for the program file, its installation folder and
            // path; when it reports success, the project is saved if changed and the program is
            // started with an import argument. Any exception is swallowed. If the check itself
            // throws, the flag stays false and the download link opens; an exception after a
            // successful check opens nothing.
            if (this.elementManager.Project != null)
            {
                bool isPrireNorXpressInstalled = false;
                try
                {
                    string programInstalled = null;
                    string instalationPath = null;
                    string programPath = null;

                    // Serives connector
                    isPrireNorXpressInstalled = PrireNor.PM.Util.OS.IsPrireNorXpressInstalled(this.elementManager.Project.Path, out programInstalled, out instalationPath, out programPath);

                    if (isPrireNorXpressInstalled)
                    {
                        // Save the modeler path before save
                        string modelerTempPath = this.elementManager.Project.Path;

                        // Save project
                        if (this.elementManager.HaveChanged)
                        {
                            // After fastSave, Project.Path is never empty, so the import argument
                            // built below always names an existing file.
                            this.fastSave();
                        }

                        // Call PrireNor Xpress
                        System.Diagnostics.Process newProcess = new System.Diagnostics.Process();
                        newProcess.StartInfo.FileName = programInstalled;
                        // Produces /import "<project path>"; the quotes keep paths with spaces
                        // together as one argument. The argument is built before the path is
                        // restored, so the program receives the temporary path when fastSave
                        // assigned one.
                        newProcess.StartInfo.Arguments = string.Format("/import \"{0}\"", this.elementManager.Project.Path);
                        // The working folder is the Studio subfolder of the installation path
                        // returned by the check.
                        newProcess.StartInfo.WorkingDirectory = Path.Combine(instalationPath, "Studio");

                        // Restore the modeler path
                        this.elementManager.Project.Path = modelerTempPath;

                        newProcess.Start();
                    }
                }
                catch
                {
                }

                // Go to download url
                if (!isPrireNorXpressInstalled)
                {
                    PrireNor.PM.Util.OS.OpenUrl(PrireNor.PM.Resources.UI.Links.DownloadPrireNorXpress);
                }
            }
        }

        protected override void OnExportCustomProperties()
        {

            if (this.elementManager.Project != null)
            {
                // Both the element definitions and the per-element values are copied into a fresh
                // manager, which writes them to the chosen XML file; failures are logged and shown
                // with the export-template caption.
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = PrireNor.PM.Resources.UI.Messages.ExportPropertiesCaption;
                dialog.Filter = PrireNor.PM.Resources.UI.Messages.XmlFileDialogFilter;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        PrireNor.PM.CustomProperties.CustomPropertyManager customPropertyManager =
                            new PrireNor.PM.CustomProperties.CustomPropertyManager();
                        customPropertyManager.Elements =
                            elementManager.Project.CustomProperties.Elements;
                        customPropertyManager.ElementCustomProperties =
                            elementManager.Project.CustomProperties.ElementCustomProperties;

                        customPropertyManager.export(dialog.FileName);
                    }
                    catch (Exception e)
                    {
                        this.logManager.LogException(e);
                        MessageBoxPrireNor.Show(this, e.Message, PrireNor.PM.Resources.UI.Messages.ExportTemplateCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
            }
        }

        /// <summary>
        /// The HTML, SharePoint and Wiki exports share one sequence: reset
        /// ChangeDocumentationSettings before the wizard, so after OK it tells whether the wizard
        /// changed anything; merge and test the wizard's settings; mark the project changed when
        /// needed; store the selection; then generate with a progress window.
        /// </summary>
        protected override void OnExportToHtml()
        {

            try
            {
                FrmHtmlWizard frmHtml = new FrmHtmlWizard();
                frmHtml.Project = elementManager.Project;
                frmHtml.DiagramCollection = elementManager.Project.Diagrams;
                frmHtml.SelectedDiagrams = elementManager.Project.SelectedDiagramsInDocumentation;
                // Reset here so any change the wizard makes to the documentation settings can be
                // detected after the dialog closes.
                elementManager.Project.ChangeDocumentationSettings = false;

                // Get a default name
                string defaultName = "";

                // Validate for the Project Path
                if (string.IsNullOrEmpty(elementManager.Project.Path))
                {
                    defaultName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    defaultName = Path.GetDirectoryName(elementManager.Project.Path);
                }
                // Default export path is the project's folder, or the Personal folder for an
                // unsaved project, plus the project name; for example, a project saved in C:\Work
                // and named Sales gives C:\Work\Sales.
                defaultName += Path.DirectorySeparatorChar + elementManager.Project.Name;

                // A stored HtmlPath wins over the default, so the wizard reopens with the last
                // folder used for this project.
                if (string.IsNullOrEmpty(elementManager.Project.ProjectPreferences.HtmlPath))
                {
                    frmHtml.ExportPath = defaultName;
                }
                else
                {
                    frmHtml.ExportPath = elementManager.Project.ProjectPreferences.HtmlPath;
                }


                if (frmHtml.ShowDialog() == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;

                    //Save html path last data in graphicalSpecification
                    if (elementManager.Project.ProjectPreferences.HtmlPath != frmHtml.ExportPath)
                    {
                        // The chosen path is stored in the project preferences and marks the
                        // project changed only when it differs from the stored one.
                        elementManager.Project.ProjectPreferences.HtmlPath = frmHtml.ExportPath;
                        this.elementManager.HaveChanged = true;
                    }

                    Dictionary<string, DocumentationSettings> documentationSettings = frmHtml.DocumentationSettings;

                    // mustGenerateDocumentation also merges the wizard's settings into the
                    // project, so it has to run before the change check below reads
                    // ChangeDocumentationSettings.
                    bool shouldGenerate = mustGenerateDocumentation(documentationSettings);

                    // A different number of selected diagrams marks the project changed; a
                    // selection of the same size but different diagrams is caught only through
                    // ChangeDocumentationSettings.
                    if (elementManager.Project.ChangeDocumentationSettings || elementManager.Project.SelectedDiagramsInDocumentation.Count != frmHtml.SelectedDiagrams.Count)
                    {
                        this.elementManager.HaveChanged = true;
                    }

                    elementManager.Project.SelectedDiagramsInDocumentation = frmHtml.SelectedDiagrams;

                    // Generation runs only when at least one diagram's settings select one or more
                    // elements; otherwise only the settings are kept.
                    if (shouldGenerate)
                    {
                        DocumentationGeneratorFactory factory = new DocumentationGeneratorFactory();
                        DocumentationGenerator generator = factory.createDocumentationGenerator(DocumentationGenerationType.Html, this);
                        generator.ExportPath = elementManager.Project.ProjectPreferences.HtmlPath;
                        generateDocumentation(generator, documentationSettings);
                    }
                }
            }
            catch (Exception e)
            {
                this.logManager.LogException(e);
                MessageBoxPrireNor.Show(this, e.Message, this.m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after the early return paths and after exceptions too, so the wait cursor
                // never outlives the export.
                Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Export draw to image
        /// </summary>
        protected override void OnExportToImage()
        {
            // Without a project or an active chart nothing happens. The chart is deselected, the
            // logo switched on and a fresh Render used while saving, so the image shows the
            // diagram without selection marks; the old render is put back on both the success and
            // the error path.
            if (this.elementManager.Project != null)
            {

                DiagramFlowChart flowChart = this.ActiveDiagram;
                if (flowChart == null)
                {
                    return;
                }

                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = PrireNor.PM.Resources.UI.Messages.SaveDiagramImageCaption;
                dialog.FileName = this.elementManager.Project.Name;
                // The three filter resources are joined with "|", so the dialog offers them in
                // PNG, JPEG, BMP order.
                dialog.Filter = string.Format("{0}|{1}|{2}", PrireNor.PM.Resources.UI.Messages.SavePngDialogFilter, PrireNor.PM.Resources.UI.Messages.SaveJpegDialogFilter, PrireNor.PM.Resources.UI.Messages.SaveBmpDialogFilter);
                if (dialog.ShowDialog() == DialogResult.OK)
                {

                    //Backup current diagram
                    Crainiate.ERM4.IRender oldRender = flowChart.Render;
                    try
                    {
                        // Deselect
                        flowChart.SelectElements(false);

                        // Add the project logo
                        flowChart.UsePrireNorLogo = true;

                        flowChart.SetRender(new Crainiate.ERM4.Render());

                        Crainiate.ERM4.SaveFormat format;
                        // The extension test is lower-cased: "Map.PNG" gives Png, "Map.jpg" gives
                        // Jpg, and every other name, including "Map.jpeg", gives Bmp.
                        if (dialog.FileName.ToLower().EndsWith(".png"))
                        {
                            format = SaveFormat.Png;
                        }
                        else if (dialog.FileName.ToLower().EndsWith(".jpg"))
                        {
                            format = SaveFormat.Jpg;
                        }
                        else
                        {
                            format = SaveFormat.Bmp;
                        }

                        flowChart.Save(dialog.FileName, format);

                        flowChart.SetRender(oldRender);

                        // Opens the saved image with the program the shell associates with its
                        // extension (xdg-open under Mono on Unix, where Process.Start of a
                        // document fails).
                        PrireNor.PM.Util.OS.OpenUrl(dialog.FileName);
                    }
                    catch (Exception e)
                    {
                        this.logManager.LogException(e);
                        flowChart.SetRender(oldRender);
                        MessageBoxPrireNor.Show(this, e.Message, PrireNor.PM.Resources.UI.Messages.SaveDiagramImageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Same sequence as OnExportToHtml. Server, user and document library come from the
        /// application preferences and are written back there on OK; the password comes only from
        /// the wizard and is passed to the generator without being stored.
        /// </summary>
        protected override void OnExportToSharepoint()
        {

            try
            {
                FrmSharePointWizard frmWe = new FrmSharePointWizard();
                frmWe.Project = elementManager.Project;
                frmWe.DiagramCollection = elementManager.Project.Diagrams;
                frmWe.SelectedDiagrams = elementManager.Project.SelectedDiagramsInDocumentation;
                frmWe.Server = ApplicationInfo.PreferencesData.SharePointServer;
                frmWe.User = ApplicationInfo.PreferencesData.SharePointUser;
                frmWe.DocumentLibrary = ApplicationInfo.PreferencesData.SharePointDocLibrary;
                elementManager.Project.ChangeDocumentationSettings = false;

                if (frmWe.ShowDialog() == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;

                    //Save Server, User and Doc library
                    ApplicationInfo.PreferencesData.SharePointServer = frmWe.Server;
                    ApplicationInfo.PreferencesData.SharePointUser = frmWe.User;
                    ApplicationInfo.PreferencesData.SharePointDocLibrary = frmWe.DocumentLibrary;

                    Dictionary<string, DocumentationSettings> documentationSettings = frmWe.DocumentationSettings;

                    bool shouldGenerate = mustGenerateDocumentation(documentationSettings);

                    if (elementManager.Project.ChangeDocumentationSettings || elementManager.Project.SelectedDiagramsInDocumentation.Count != frmWe.SelectedDiagrams.Count)
                    {
                        this.elementManager.HaveChanged = true;
                    }

                    elementManager.Project.SelectedDiagramsInDocumentation = frmWe.SelectedDiagrams;

                    if (shouldGenerate)
                    {
                        DocumentationGeneratorFactory factory = new DocumentationGeneratorFactory();
                        DocumentationGenerator generator = factory.createDocumentationGenerator(DocumentationGenerationType.SharePoint, this);
                        // Reads back the preference values written a few lines above, so the
                        // generator uses what the user just confirmed.
                        generator.Server = ApplicationInfo.PreferencesData.SharePointServer;
                        generator.User = ApplicationInfo.PreferencesData.SharePointUser;
                        generator.Password = frmWe.Password;
                        generator.DocLibrary = frmWe.DocumentLibrary;
                        generateDocumentation(generator, documentationSettings);
                    }
                }
            }
            catch (Exception e)
            {
                this.logManager.LogException(e);
                MessageBoxPrireNor.Show(this, e.Message, this.m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same sequence as OnExportToSharepoint without a document library; server and user are
        /// kept in the application preferences, the password only for this run.
        /// </summary>
        protected override void OnExportToWiki()
        {
            try
            {
                FrmWikiWizard frmWe = new FrmWikiWizard();
                frmWe.Project = elementManager.Project;
                frmWe.DiagramCollection = elementManager.Project.Diagrams;
                frmWe.SelectedDiagrams = elementManager.Project.SelectedDiagramsInDocumentation;
                frmWe.Server = ApplicationInfo.PreferencesData.WikiServer;
                frmWe.User = ApplicationInfo.PreferencesData.WikiUser;
                elementManager.Project.ChangeDocumentationSettings = false;
                if (frmWe.ShowDialog() == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;

                    //Save Wiki Server and User
                    ApplicationInfo.PreferencesData.WikiServer = frmWe.Server;
                    ApplicationInfo.PreferencesData.WikiUser = frmWe.User;

                    Dictionary<string, DocumentationSettings> documentationSettings = frmWe.DocumentationSettings;

                    bool shouldGenerate = mustGenerateDocumentation(documentationSettings);

                    if (elementManager.Project.ChangeDocumentationSettings || elementManager.Project.SelectedDiagramsInDocumentation.Count != frmWe.SelectedDiagrams.Count)
                    {
                        this.elementManager.HaveChanged = true;
                    }

                    elementManager.Project.SelectedDiagramsInDocumentation = frmWe.SelectedDiagrams;

                    if (shouldGenerate)
                    {
                        DocumentationGeneratorFactory factory = new DocumentationGeneratorFactory();
                        DocumentationGenerator generator = factory.createDocumentationGenerator(DocumentationGenerationType.Wiki, this);
                        generator.Server = ApplicationInfo.PreferencesData.WikiServer;
                        generator.User = ApplicationInfo.PreferencesData.WikiUser;
                        generator.Password = frmWe.Password;
                        generateDocumentation(generator, documentationSettings);
                    }
                }
            }
            catch (Exception e)
            {
                this.logManager.LogException(e);
                MessageBoxPrireNor.Show(this, e.Message, this.m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handle event the buttonExportXPDL_Click
        /// </summary>
        protected override void OnExportToXpdl()
        {

            // The export needs a saved file. The prompt appears when there are unsaved changes or
            // the project has never been saved. Afterwards the export continues only if the
            // project has a path, so answering No for a never-saved project ends here without a
            // message.
            if (this.elementManager.Project != null)
            {

                if (this.elementManager.HaveChanged || string.IsNullOrEmpty(this.elementManager.Project.Path))
                {


                    DialogResult result = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
                        this,
                        string.Format(PrireNor.PM.Resources.UI.Messages.SaveProjectConfirm, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
						string.Format(PrireNor.PM.Resources.UI.Messages.OpenProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        DialogResult resultDialStud = this.saveProject();
                        // Cancel from the save dialog or No from a failed save stops the export,
                        // leaving the project as it was.
                        if (resultDialStud == DialogResult.Cancel || resultDialStud == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                }


                if (!string.IsNullOrEmpty(this.elementManager.Project.Path))
                {


                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                    dialog.Description = string.Format(PrireNor.PM.Resources.UI.Messages.ExportProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project);
                    dialog.ShowNewFolderButton = true;
                    // The folder dialog starts in the folder holding the project file.
                    dialog.SelectedPath = Path.GetDirectoryName(this.elementManager.Project.Path);

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            InteropManager manager = new InteropManager(InteropMode.Xpdl);
                            // The XPDL interop manager writes the export into the chosen folder.
                            manager.export(this.elementManager.Project, dialog.SelectedPath);

							// The array fills {0} of the message with the project label and {1}
							// with the chosen folder.
							object[] msgArg = new object[] { PrireNor.PM.Resources.UI.Messages.PrireNor_Project, 
										                     dialog.SelectedPath };
							MessageBoxPrireNor.Show(this,
								string.Format(PrireNor.PM.Resources.UI.Messages.ExportProjectToXpdlOk, msgArg),
								string.Format(PrireNor.PM.Resources.UI.Messages.ExportProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
								MessageBoxButtons.OK,
								MessageBoxIcon.Information);
                        }
                        catch (Exception ex)
                        {
                            this.logManager.LogException(ex);
                            PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
                                this,
                                ex.Message,
								string.Format(PrireNor.PM.Resources.UI.Messages.ExportProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        protected override void OnFind(bool find)
        {
            if (this.elementManager.Project != null)
            {
                // The project is reassigned on every call so the form searches the current project
                // even if it was replaced while the form was hidden.
                this.findReplace.Project = this.elementManager.Project;
                this.findReplace.IsFind = find;
                // Recomputed from the current window size, because the constructor used the size
                // at creation time.
                this.findReplace.Location = new Point(this.Width - findReplace.Width - 24, this.Height - findReplace.Height - 72);
                if (!this.findReplace.Visible)
                {
                    // Shown with this form as owner; when already visible it is only updated, not
                    // shown again.
                    this.findReplace.Show(this);
                }
            }
        }

        /// <summary>
        /// Generates the documentation of the whole project to a Word or PDF file
        /// </summary>
        protected override void OnGenerateAllDocumentation(DocumentationGenerationType format)
        {
            try
            {
                // The wait cursor is set first; the finally block restores it after the early
                // return below as well.
                Cursor = Cursors.WaitCursor;

                // PDF generation is not supported on 64 bits systems
                if (format == DocumentationGenerationType.Pdf && PrireNor.PM.Util.OS.IsVistaOrGreaterX64())
                {
                    // Pdf on a 64-bit system reported by OS.IsVistaOrGreaterX64 shows a notice and
                    // stops before any dialog opens.
                    MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.FeatureNotSupportedIn64B, this.m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                SaveFileDialog dialog = new SaveFileDialog();
                if (format == DocumentationGenerationType.Pdf)
                {
                    // A stored PdfPath is split into folder and file name for the dialog;
                    // otherwise the project's folder and name are used, or the Personal folder and
                    // name plus ".pdf" for an unsaved project.
                    string pdfPath = elementManager.Project.ProjectPreferences.PdfPath;
                    if (string.IsNullOrEmpty(pdfPath))
                    {
                        if (string.IsNullOrEmpty(elementManager.Project.Path))
                        {
                            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            dialog.FileName = string.Format("{0}.pdf", elementManager.Project.Name);
                        }
                        else
                        {
                            dialog.InitialDirectory = Path.GetDirectoryName(elementManager.Project.Path);
                            dialog.FileName = elementManager.Project.Name;
                        }
                    }
                    else
                    {
                        dialog.InitialDirectory = Path.GetDirectoryName(pdfPath);
                        dialog.FileName = Path.GetFileName(pdfPath);
                    }
                    dialog.Filter = PrireNor.PM.Resources.UI.Messages.PdfFileOnlyDialogFilter;
                }
                else if (format == DocumentationGenerationType.Word)
                {
                    // Same defaults for Word: stored WordPath first, then project folder and name,
                    // then the Personal folder and name plus ".doc".
                    string wordPath = elementManager.Project.ProjectPreferences.WordPath;
                    if (string.IsNullOrEmpty(wordPath))
                    {
                        if (string.IsNullOrEmpty(elementManager.Project.Path))
                        {
                            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            dialog.FileName = string.Format("{0}.doc", elementManager.Project.Name);
                        }
                        else
                        {
                            dialog.InitialDirectory = Path.GetDirectoryName(elementManager.Project.Path);
                            dialog.FileName = elementManager.Project.Name;
                        }
                    }
                    else
                    {
                        dialog.InitialDirectory = Path.GetDirectoryName(wordPath);
                        dialog.FileName = Path.GetFileName(wordPath);
                    }
                    dialog.Filter = PrireNor.PM.Resources.UI.Messages.WordFileOnlyDialogFilter;
                }

                // The dialog is shown with this form as its owner.
                if (dialog.ShowDialog(this) == DialogResult.OK && this.elementManager.Project != null)
                {
                    DocumentationGeneratorFactory factory = new DocumentationGeneratorFactory();
                    DocumentationGenerator generator = factory.createDocumentationGenerator(format, this);
                    generator.ExportPath = dialog.FileName;

                    Hashtable documentationImages = getDocumentationImages();
                    // The whole project is generated with null settings; the last argument is true
                    // here, while generateDocumentation passes false to skip automatic
                    // descriptions.
                    generator.generate(this.elementManager.Project, null, documentationImages, true);

                    // Remember the chosen path when it is not the default one
                    string personalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    if (format == DocumentationGenerationType.Pdf)
                    {
                        // The chosen path is remembered unless it equals the default in the
                        // Personal folder; for example, with Personal D:\Docs and project Sales,
                        // "D:\Docs\Sales.pdf" is not stored. The default is built with a literal
                        // backslash.
                        if (elementManager.Project.ProjectPreferences.PdfPath != generator.ExportPath
                            && string.Format("{0}\\{1}.pdf", personalPath, elementManager.Project.Name) != generator.ExportPath)
                        {
                            elementManager.Project.ProjectPreferences.PdfPath = generator.ExportPath;
                            this.elementManager.HaveChanged = true;
                        }
                    }
                    else if (format == DocumentationGenerationType.Word)
                    {
                        if (elementManager.Project.ProjectPreferences.WordPath != generator.ExportPath
                            && string.Format("{0}\\{1}.doc", personalPath, elementManager.Project.Name) != generator.ExportPath)
                        {
                            elementManager.Project.ProjectPreferences.WordPath = generator.ExportPath;
                            this.elementManager.HaveChanged = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.logManager.LogException(e);
                MessageBoxPrireNor.Show(this, e.Message, this.m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Generates the documentation to a Word or PDF file using the documentation wizard
        /// </summary>
        protected override void OnGenerateDocumentation(DocumentationGenerationType format)
        {
            // Opens the documentation wizard; Pdf on a 64-bit system reported by
            // OS.IsVistaOrGreaterX64 is refused first. The file name shown is the stored
            // preference path or the default name plus ".pdf" or ".doc". On OK the chosen name is
            // stored in the preferences, which are then used as the export path, and generation
            // runs directly without a progress window.
            try
            {
                // PDF generation is not supported on 64 bits systems
                if (format == DocumentationGenerationType.Pdf && PrireNor.PM.Util.OS.IsVistaOrGreaterX64())
                {
                    MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.FeatureNotSupportedIn64B, this.m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                FrmDocumentation frmDocumentation = new FrmDocumentation();
                frmDocumentation.MaximizeBox = false;
                frmDocumentation.FormBorderStyle = FormBorderStyle.FixedDialog;
                frmDocumentation.Project = elementManager.Project;
                frmDocumentation.DiagramCollection = elementManager.Project.Diagrams;
                frmDocumentation.SelectedDiagrams = elementManager.Project.SelectedDiagramsInDocumentation;
                // Reset so the check after the dialog shows whether the wizard changed any
                // documentation settings.
                elementManager.Project.ChangeDocumentationSettings = false;

                // Get a default name
                string defaultName = "";

                // Validate for the Project Path
                if (string.IsNullOrEmpty(elementManager.Project.Path))
                {
                    defaultName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    defaultName = Path.GetDirectoryName(elementManager.Project.Path);
                }
                // For example, a project saved in D:\Work and named Sales gives D:\Work\Sales, so
                // the default PDF becomes D:\Work\Sales.pdf.
                defaultName += Path.DirectorySeparatorChar + elementManager.Project.Name;

                if (format == DocumentationGenerationType.Pdf)
                {
                    frmDocumentation.Text = PrireNor.PM.Resources.UI.Controls.CaptionStrings.ExportToPdf;
                    frmDocumentation.FileExtension = PrireNor.PM.Resources.UI.Messages.PdfFileOnlyDialogFilter;

                    string pdfPath = elementManager.Project.ProjectPreferences.PdfPath;
                    if (string.IsNullOrEmpty(pdfPath))
                    {
                        pdfPath = defaultName + ".pdf";
                    }
                    frmDocumentation.FileName = pdfPath;
                }
                else if (format == DocumentationGenerationType.Word)
                {
                    frmDocumentation.Text = PrireNor.PM.Resources.UI.Controls.CaptionStrings.ExportToWord;
                    frmDocumentation.FileExtension = PrireNor.PM.Resources.UI.Messages.WordFileOnlyDialogFilter;

                    string wordPath = elementManager.Project.ProjectPreferences.WordPath;
                    if (string.IsNullOrEmpty(wordPath))
                    {
                        wordPath = defaultName + ".doc";
                    }
                    frmDocumentation.FileName = wordPath;
                }

                if (frmDocumentation.ShowDialog() == DialogResult.OK)
                {
                    // The wait cursor starts only after OK, so it is not shown while the wizard is
                    // open.
                    Cursor = Cursors.WaitCursor;

                    // Save the document path in the project preferences
                    if (format == DocumentationGenerationType.Word)
                    {
                        // The file name is stored, and the project marked changed, only when it
                        // differs from the stored preference path.
                        if (elementManager.Project.ProjectPreferences.WordPath != frmDocumentation.FileName)
                        {
                            elementManager.Project.ProjectPreferences.WordPath = frmDocumentation.FileName;
                            this.elementManager.HaveChanged = true;
                        }
                    }
                    else if (format == DocumentationGenerationType.Pdf)
                    {
                        if (elementManager.Project.ProjectPreferences.PdfPath != frmDocumentation.FileName)
                        {
                            elementManager.Project.ProjectPreferences.PdfPath = frmDocumentation.FileName;
                            this.elementManager.HaveChanged = true;
                        }
                    }

                    Dictionary<string, DocumentationSettings> documentationSettings = frmDocumentation.DocumentationSettings;

                    // Runs before the change check because it merges the wizard's settings into
                    // the project.
                    bool shouldGenerate = mustGenerateDocumentation(documentationSettings);

                    if (elementManager.Project.ChangeDocumentationSettings || elementManager.Project.SelectedDiagramsInDocumentation.Count != frmDocumentation.SelectedDiagrams.Count)
                    {
                        this.elementManager.HaveChanged = true;
                    }

                    elementManager.Project.SelectedDiagramsInDocumentation = frmDocumentation.SelectedDiagrams;

                    if (shouldGenerate)
                    {
                        DocumentationGeneratorFactory factory = new DocumentationGeneratorFactory();
                        DocumentationGenerator generator = factory.createDocumentationGenerator(format, this);
                        Hashtable documentationImages = getDocumentationImages();

                        if (format == DocumentationGenerationType.Word)
                        {
                            // The export path is read back from the preferences just updated,
                            // which equals the file name chosen in the wizard.
                            generator.ExportPath = elementManager.Project.ProjectPreferences.WordPath;
                        }
                        else if (format == DocumentationGenerationType.Pdf)
                        {
                            generator.ExportPath = elementManager.Project.ProjectPreferences.PdfPath;
                        }

                        // false leaves out the automatic description, matching the wizard-driven
                        // exports.
                        generator.generate(this.elementManager.Project, documentationSettings, documentationImages, false);
                    }
                }
            }
            catch (Exception e)
            {
                this.logManager.LogException(e);
                MessageBoxPrireNor.Show(this, e.Message, this.m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Generates the documentation with the last saved settings, or opens the wizard when there are none
        /// </summary>
        protected override void OnGenerateQuickDocumentation(DocumentationGenerationType format)
        {
            // Regenerates with the last saved selection and settings and opens the full wizard
            // when no selection was saved. Pdf on a 64-bit system reported by
            // OS.IsVistaOrGreaterX64 is refused first. When the saved settings exist but select no
            // elements, nothing is produced and no message appears.
            try
            {
                Cursor = Cursors.WaitCursor;

                // PDF generation is not supported on 64 bits systems
                if (format == DocumentationGenerationType.Pdf && PrireNor.PM.Util.OS.IsVistaOrGreaterX64())
                {
                    MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.FeatureNotSupportedIn64B, this.m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if ((this.elementManager.Project != null)
                    && (elementManager.Project.SelectedDiagramsInDocumentation != null)
                    && (elementManager.Project.SelectedDiagramsInDocumentation.Count != 0))
                {
                    // Diagrams selected in the last documentation
                    BusinessProcessDiagramCollection diagrams = new BusinessProcessDiagramCollection();
                    // Ids that no longer resolve to a diagram are skipped, so a deleted diagram
                    // drops out of the quick run.
                    foreach (string diagramId in elementManager.Project.SelectedDiagramsInDocumentation)
                    {
                        BusinessProcessDiagram selectedDiagram = elementManager.Project.getDiagram(diagramId);
                        if (selectedDiagram != null)
                        {
                            diagrams.Add(selectedDiagram);
                        }
                    }

                    Dictionary<string, DocumentationSettings> documentationSettings = new Dictionary<string, DocumentationSettings>();
                    foreach (BusinessProcessDiagram diagram in diagrams)
                    {
                        // Settings are keyed by the string of the diagram's inner Id; duplicate
                        // keys are added once.
                        string key = diagram.Id.Id.ToString();
                        DocumentationSettings settings = elementManager.Project.GetDocumentationSettings(key);
                        // Links each settings entry to its diagram before it is added to the
                        // dictionary used for generation.
                        settings.Element = diagram;
                        if (!documentationSettings.ContainsKey(key))
                        {
                            documentationSettings.Add(key, settings);
                        }
                    }

                    if ((elementManager.Project.DocumentationSettings != null)
                        && (elementManager.Project.DocumentationSettings.Count > 0))
                    {
                        // Set when any process setting of any selected diagram lists elements; the
                        // break leaves only the inner loop, but the flag stays true.
                        bool haveSelectedElements = false;
                        foreach (KeyValuePair<string, DocumentationSettings> docSettingsKV in documentationSettings)
                        {
                            DocumentationSettings docSettings = docSettingsKV.Value;
                            if (docSettings.Settings.Count > 0)
                            {
                                foreach (ProcessDocSettings pdSettings in docSettings.Settings)
                                {
                                    if (pdSettings.Elements.Count > 0)
                                    {
                                        haveSelectedElements = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (haveSelectedElements)
                        {
                            SaveFileDialog dialog = new SaveFileDialog();
                            // The file dialog defaults follow the same rules as in
                            // OnGenerateAllDocumentation: stored path, else project folder and
                            // name, else the Personal folder.
                            if (format == DocumentationGenerationType.Pdf)
                            {
                                string pdfPath = elementManager.Project.ProjectPreferences.PdfPath;
                                if (string.IsNullOrEmpty(pdfPath))
                                {
                                    if (string.IsNullOrEmpty(elementManager.Project.Path))
                                    {
                                        dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                                        dialog.FileName = string.Format("{0}.pdf", elementManager.Project.Name);
                                    }
                                    else
                                    {
                                        dialog.InitialDirectory = Path.GetDirectoryName(elementManager.Project.Path);
                                        dialog.FileName = elementManager.Project.Name;
                                    }
                                }
                                else
                                {
                                    dialog.InitialDirectory = Path.GetDirectoryName(pdfPath);
                                    dialog.FileName = Path.GetFileName(pdfPath);
                                }
                                dialog.Filter = PrireNor.PM.Resources.UI.Messages.PdfFileOnlyDialogFilter;
                            }
                            else if (format == DocumentationGenerationType.Word)
                            {
                                string wordPath = elementManager.Project.ProjectPreferences.WordPath;
                                if (string.IsNullOrEmpty(wordPath))
                                {
                                    if (string.IsNullOrEmpty(elementManager.Project.Path))
                                    {
                                        dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                                        dialog.FileName = string.Format("{0}.doc", elementManager.Project.Name);
                                    }
                                    else
                                    {
                                        dialog.InitialDirectory = Path.GetDirectoryName(elementManager.Project.Path);
                                        dialog.FileName = elementManager.Project.Name;
                                    }
                                }
                                else
                                {
                                    dialog.InitialDirectory = Path.GetDirectoryName(wordPath);
                                    dialog.FileName = Path.GetFileName(wordPath);
                                }
                                dialog.Filter = PrireNor.PM.Resources.UI.Messages.WordFileOnlyDialogFilter;
                            }

                            // Unlike the other documentation commands, the chosen file is not
                            // stored back into the project preferences here.
                            if (dialog.ShowDialog(this) == DialogResult.OK)
                            {
                                DocumentationGeneratorFactory factory = new DocumentationGeneratorFactory();
                                DocumentationGenerator generator = factory.createDocumentationGenerator(format, this);
                                Hashtable documentationImages = getDocumentationImages();

                                // The output is written to the file chosen in the dialog.
                                if (format == DocumentationGenerationType.Word)
                                {
                                    if (string.IsNullOrEmpty(elementManager.Project.ProjectPreferences.WordPath))
                                    {
                                        generator.ExportPath = dialog.FileName;
                                    }
                                    else
                                    {
                                        generator.ExportPath = dialog.FileName;
                                    }
                                }
                                else if (format == DocumentationGenerationType.Pdf)
                                {
                                    if (string.IsNullOrEmpty(elementManager.Project.ProjectPreferences.PdfPath))
                                    {
                                        generator.ExportPath = dialog.FileName;
                                    }
                                    else
                                    {
                                        generator.ExportPath = dialog.FileName;
                                    }
                                }

                                // false leaves out the automatic descriptions, as in the wizard
                                // path.
                                generator.generate(this.elementManager.Project, documentationSettings, documentationImages, false);
                            }
                        }
                    }
                }
                else
                {
                    // With no saved selection, the full wizard gathers one; it also saves the new
                    // selection for the next quick run.
                    OnGenerateDocumentation(format);
                }
            }
            catch (Exception e)
            {
                this.logManager.LogException(e);
                MessageBoxPrireNor.Show(this, e.Message, this.m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the diagram or subprocess referenced by the event
        /// </summary>
        protected override void OnGoToProcess(BaseElementEventArgs e)
        {
            // The base handler runs first. Ids that do not resolve to a diagram or an embedded
            // subprocess are ignored; isNavigating is set around showDiagram so OnDiagramShown
            // keeps the navigation history.
            base.OnGoToProcess(e);

            if (e.DiagramId != null)
            {
                BusinessProcessDiagram diagram = elementManager.Project.Diagrams[e.DiagramId];
                if (diagram != null)
                {
                    if (e.SubProcessId != null)
                    {
                        EmbeddedSubProcess subProcess = diagram.GetEmbeddedSubProcess(e.SubProcessId);
                        if (subProcess != null)
                        {
                            this.isNavigating = true;
                            showDiagram(diagram, subProcess);
                            this.isNavigating = false;
                        }
                    }
                    else
                    {
                        this.isNavigating = true;
                        showDiagram(diagram);
                        this.isNavigating = false;
                    }
                }
            }
        }

        protected override void OnImportCustomProperties()
        {
            if (this.elementManager.Project != null)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Title = PrireNor.PM.Resources.UI.Messages.ImportPropertiesCaption;
                dialog.Filter = PrireNor.PM.Resources.UI.Messages.XmlFileDialogFilter;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        PrireNor.PM.CustomProperties.CustomPropertyManager customPropertyManager =
                            new PrireNor.PM.CustomProperties.CustomPropertyManager();
                        // The file is read before anything is assigned, so a failing import leaves
                        // the project's definitions as they were.
                        customPropertyManager.import(dialog.FileName);

                        // Only the element definitions are replaced. Per-element values are left
                        // as they were, and the project is marked changed.
                        elementManager.Project.CustomProperties.Elements = customPropertyManager.Elements;
                        elementManager.HaveChanged = true;
                    }
                    catch (Exception e)
                    {
                        this.logManager.LogException(e);
                        MessageBoxPrireNor.Show(this, e.Message, PrireNor.PM.Resources.UI.Messages.ImportTemplateCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        protected override void OnImportFromXpdl()
        {
            if (this.elementManager.Project != null)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Title = PrireNor.PM.Resources.UI.Messages.ImportDiagramCaption;
                dialog.Filter = PrireNor.PM.Resources.UI.Messages.XpdlFileDialogFilter;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        InteropManager manager = new InteropManager(InteropMode.Xpdl);
                        // The import builds a diagram against the current project; raising
                        // AddingDiagram with it lets the subscriber add it, and the tab then opens
                        // through OnDiagramAdded. A null result adds nothing.
                        BusinessProcessDiagram diagram = manager.import(dialog.FileName, this.elementManager.Project);
                        if (diagram != null)
                        {
                            OnAddingDiagram(new DiagramEventArgs(diagram));
                        }
                    }
                    catch (Exception e)
                    {
                        this.logManager.LogException(e);
                        MessageBoxPrireNor.Show(this, e.Message, PrireNor.PM.Resources.UI.Messages.ImportDiagramCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        protected override void OnOpenExample(string file)
        {
            // Show warning when user don't save the project before open an example
            if ((this.elementManager.Project != null)
                && (this.elementManager.HaveChanged))
            {
                // The save prompt comes before the same-file check below, unlike
                // OnOpenRecentProject, which checks first.
                DialogResult result = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
                    this,
                    string.Format(PrireNor.PM.Resources.UI.Messages.SaveProjectConfirm, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                    string.Format(PrireNor.PM.Resources.UI.Messages.OpenProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    DialogResult resultDialStud = this.saveProject();
                    if (resultDialStud == DialogResult.Cancel || resultDialStud == DialogResult.No)
                    {
                        return;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The string comparison is case-sensitive, so the same file written with different
            // letter case is opened again instead of being skipped.
            if ((this.elementManager.Project != null) && (file.CompareTo(this.elementManager.Project.Path) == 0))
            {
                return;
            }

            clear();
            openProject(file);
        }

        protected override void OnPrint()
        {
            // Without an active chart there is nothing to print.
            DiagramFlowChart diagram = this.ActiveDiagram;
            if (diagram == null)
            {
                return;
            }

            try
            {
                PrintDialog printDialog = new PrintDialog();
                // getPrintDocument deselects the chart and hides its aura before attaching it, so
                // neither selection marks nor the aura are printed.
                printDialog.Document = this.getPrintDocument(diagram);
                DialogResult result = printDialog.ShowDialog();

				// The dialog's document is the shared printDocument field, so printing it uses the
				// printer chosen in the dialog.
				if (result == DialogResult.OK)
					printDocument.Print();

            }
            catch (System.Drawing.Printing.InvalidPrinterException exc)
            {
                // Raised when no usable printer is installed; it and other failures are shown with
                // the print caption.
                MessageBoxPrireNor.Show(this, exc.Message, PrireNor.PM.Resources.UI.Messages.PrintCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                MessageBoxPrireNor.Show(this, e.Message, PrireNor.PM.Resources.UI.Messages.PrintCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnPrintPreview()
        {
            DiagramFlowChart diagram = this.ActiveDiagram;
            if (diagram == null)
            {
                return;
            }

            //Set no Prirenor Logo
            diagram.UsePrireNorLogo = false;
            try
            {

                #region Preview

                Image img;
                // A subprocess tab previews its subprocess; a diagram tab previews the whole
                // diagram.
                if (diagram.EditedSubProcess == null)
                {
                    img = GetProcessImage(diagram.EditedDiagram.Id);
                }
                else
                {
                    img = GetProcessImage(diagram.EditedDiagram.Id, diagram.EditedSubProcess);
                }

                PrintingForm printingForm = new PrintingForm(img, diagram.EditedDiagram.Name, elementManager.Project);
                // The preview form is modal; the page settings below are read from it after the
                // user closes it and are stored in the project preferences so later previews reuse
                // them. None of these writes sets HaveChanged.
                printingForm.ShowDialog();

                Margins scopeMargins = new Margins();
                // Margins are copied one by one into a Margins object owned by the preferences.
                scopeMargins.Bottom = printingForm.PrintingSystem.PageSettings.Margins.Bottom;
                scopeMargins.Left = printingForm.PrintingSystem.PageSettings.Margins.Left;
                scopeMargins.Right = printingForm.PrintingSystem.PageSettings.Margins.Right;
                scopeMargins.Top = printingForm.PrintingSystem.PageSettings.Margins.Top;
                elementManager.Project.ProjectPreferences.Margins = scopeMargins;

                // The paper kind is kept as its enum name and the page colour as its ARGB value in
                // text; for example, white is stored as "-1".
                elementManager.Project.ProjectPreferences.Size = printingForm.PrintingSystem.PageSettings.PaperKind.ToString();
                elementManager.Project.ProjectPreferences.PageColor = printingForm.PrintingSystem.Graph.PageBackColor.ToArgb().ToString();

                // Orientation is stored as the literal text "Landscape" or "Portrait".
                if (printingForm.PrintingSystem.PageSettings.Landscape)
                    elementManager.Project.ProjectPreferences.Orientation = "Landscape";
                else
                    elementManager.Project.ProjectPreferences.Orientation = "Portrait";


                //Headers and Footers
                if (printingForm.PrintingSystem.Links != null && printingForm.PrintingSystem.Links.Count > 0)
                {
                    try
                    {
                        foreach (DevExpress.XtraPrinting.Link link in printingForm.PrintingSystem.Links)
                        {
                            DevExpress.XtraPrinting.PageHeaderFooter headerFooter = link.PageHeaderFooter as DevExpress.XtraPrinting.PageHeaderFooter;

                            // The header is stored as each cell followed by "|": cells
                            // ["A","B","C"] give "A|B|C|". A single cell gets one more separator,
                            // so ["A"] gives "A||".
                            StringCollection contentdDeveloper = headerFooter.Header.Content;
                            string sHeader = string.Empty;
                            for (int i = 0; i < contentdDeveloper.Count; i++)
                            {
                                sHeader = sHeader + contentdDeveloper[i] + "|";
                            }
                            if (contentdDeveloper.Count == 1)
                            {
                                sHeader = sHeader + "|";
                            }
                            if (contentdDeveloper.Count == 1)
                            {
                                sHeader = sHeader + "";
                            }


                            contentdDeveloper = headerFooter.Footer.Content;
                            string sFooter = string.Empty;
                            // The footer uses the same cell-plus-"|" form without the single-cell
                            // extra.
                            foreach (string cell in contentdDeveloper)
                            {
                                sFooter = sFooter + cell + "|";
                            }
                            // The values are overwritten per link, so with several links the last
                            // link's header, footer and fonts are kept.
                            elementManager.Project.ProjectPreferences.Header = sHeader;
                            elementManager.Project.ProjectPreferences.Footer = sFooter;


                            // A new Font copies the name, the size as a float and the style from
                            // the preview's footer font; the header font is copied the same way.
                            Font fontFooter = new Font(headerFooter.Footer.Font.Name, Convert.ToSingle(headerFooter.Footer.Font.Size), headerFooter.Footer.Font.Style);
                            elementManager.Project.ProjectPreferences.FontFooter = fontFooter;

                            Font fontHeader = new Font(headerFooter.Header.Font.Name, Convert.ToSingle(headerFooter.Header.Font.Size), headerFooter.Header.Font.Style);
                            elementManager.Project.ProjectPreferences.FontHeader = fontHeader;

                        }

                    }
                    catch (Exception)
                    {
                    }
                }

                // Fit-to-width and scale are stored so the next preview opens at the same zoom.
                elementManager.Project.ProjectPreferences.AutoFitToPagesWidth = printingForm.PrintingSystem.Document.AutoFitToPagesWidth;
                elementManager.Project.ProjectPreferences.ScaleFactor = printingForm.PrintingSystem.Document.ScaleFactor;



                #region Water Mark
                // Every watermark setting is copied; colours and enum values are stored as text in
                // the same way as the page colour and orientation above.
                Watermark watermarkPreferences = new Watermark();
                watermarkPreferences.Font = printingForm.PrintingSystem.Watermark.Font;
                watermarkPreferences.ForeColor = printingForm.PrintingSystem.Watermark.ForeColor.ToArgb().ToString();
                watermarkPreferences.Image = printingForm.PrintingSystem.Watermark.Image;
                watermarkPreferences.ImageAlign = printingForm.PrintingSystem.Watermark.ImageAlign.ToString();
                watermarkPreferences.ImageTiling = printingForm.PrintingSystem.Watermark.ImageTiling;
                watermarkPreferences.ImageTransparency = printingForm.PrintingSystem.Watermark.ImageTransparency;
                watermarkPreferences.ImageViewMode = printingForm.PrintingSystem.Watermark.ImageViewMode.ToString();
                watermarkPreferences.PageRange = printingForm.PrintingSystem.Watermark.PageRange;
                watermarkPreferences.Text = printingForm.PrintingSystem.Watermark.Text;
                watermarkPreferences.ShowBehind = printingForm.PrintingSystem.Watermark.ShowBehind;
                watermarkPreferences.TextDirection = printingForm.PrintingSystem.Watermark.TextDirection.ToString();
                watermarkPreferences.TextTransparency = printingForm.PrintingSystem.Watermark.TextTransparency;
                elementManager.Project.ProjectPreferences.Watermark = watermarkPreferences;
                #endregion

                // Header and footer images go under TEMP_PATH in a folder named after the
                // project's hash code, in an ImagesHeaderFooter subfolder created on demand.
                string pathTempDirectory = System.IO.Path.Combine(Project.TEMP_PATH, this.elementManager.Project.GetHashCode().ToString());
                string pathImages=System.IO.Path.Combine (pathTempDirectory,"ImagesHeaderFooter");
                if (!System.IO.Directory.Exists(pathImages))
                {
                    System.IO.Directory.CreateDirectory(pathImages);
                }

                DevExpress.XtraPrinting.Link printableComponentLink = printingForm.PrintingSystem.Links[0];
                printingForm.Dispose();

                // Images are numbered by their position among tagged images, and the tag holds the
                // extension: the second tagged image with Tag ".PNG" is saved as "1.png" in PNG
                // format. Untagged images are skipped without advancing the counter, and existing
                // files are not overwritten.
                int counterB=0;
                foreach (System.Drawing.Image imageB in printableComponentLink.Images)
                {
                    lock (this)
                    {
                        if (imageB.Tag != null)
                        {
                            string extension = imageB.Tag.ToString();
                            string pathImagesComplete=System.IO.Path.Combine(pathImages, counterB+extension.ToLower());
                            if (!System.IO.File.Exists(pathImagesComplete))
                            {
                                System.IO.FileStream stream = System.IO.File.Open(pathImagesComplete, System.IO.FileMode.OpenOrCreate);
                                Bitmap image = new Bitmap(imageB);
                                image.Save(stream, getFormat(extension));
                                stream.Close();
                            }
                            counterB++;
                        }
                    }
                }

                #endregion
            }
            catch (System.Drawing.Printing.InvalidPrinterException exc)
            {
                MessageBoxPrireNor.Show(this, exc.Message, PrireNor.PM.Resources.UI.Messages.PrintPreviewCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                MessageBoxPrireNor.Show(this, e.Message, PrireNor.PM.Resources.UI.Messages.PrintPreviewCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        protected override void OnQuickPrint()
        {
            // Without an active chart there is nothing to print.
            DiagramFlowChart diagram = this.ActiveDiagram;
            if (diagram == null)
            {
                return;
            }

            try
            {
                // Prints at once with the shared document's current settings, without a dialog.
                PrintDocument document = this.getPrintDocument(diagram);
                document.Print();
            }
            catch (System.Drawing.Printing.InvalidPrinterException exc)
            {
                MessageBoxPrireNor.Show(this, exc.Message, PrireNor.PM.Resources.UI.Messages.PageSetUpCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                MessageBoxPrireNor.Show(this, e.Message, PrireNor.PM.Resources.UI.Messages.PageSetUpCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnPageSetup()
        {
        }

        /// <summary>
        /// Handle event the buttonOpenProject_Click
        /// </summary>
        protected override void OnOpenProject()
        {
            // Show warning when user don't save the project before open a new one
            if ((this.elementManager.Project != null)
                && (this.elementManager.HaveChanged))
            {
                // The usual save prompt when the current project has unsaved changes; Cancel, or a
                // save that is cancelled or fails, keeps the current project open.
                DialogResult result = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
                    this,
                    string.Format(PrireNor.PM.Resources.UI.Messages.SaveProjectConfirm, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
					string.Format(PrireNor.PM.Resources.UI.Messages.OpenProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    DialogResult resultDialStud = this.saveProject();
                    if (resultDialStud == DialogResult.Cancel || resultDialStud == DialogResult.No)
                    {
                        return;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The title and filter are built from resources with the project label filled in.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = string.Format(PrireNor.PM.Resources.UI.Messages.OpenProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project);
            dialog.Filter = string.Format(PrireNor.PM.Resources.UI.Messages.PrireNorProjectFileDialogFilter, PrireNor.PM.Resources.UI.Messages.PrireNor_Project);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Choosing the file that is already open does nothing; the comparison is
                // case-sensitive.
                if ((this.elementManager.Project != null) && (dialog.FileName.CompareTo(this.elementManager.Project.Path) == 0))
                {
                    return;
                }

                // clear empties the window before openProject loads the new file; on a load
                // failure openProject decides whether a new empty project is created.
                clear();
                openProject(dialog.FileName);
            }
        }

        protected override void OnOpenRecentProject(string recentProject)
        {

            // The same-file check runs before the save prompt, so picking the project already open
            // shows nothing.
            if ((this.elementManager.Project != null) &&
                (recentProject.CompareTo(elementManager.Project.Path) == 0))
            {
                return;
            }

            // Show warning when user don't save the project before open a new one
            if ((this.elementManager.Project != null)
                && (this.elementManager.HaveChanged))
            {
                DialogResult result = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
                    this,
					string.Format(PrireNor.PM.Resources.UI.Messages.SaveProjectConfirm, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
					string.Format(PrireNor.PM.Resources.UI.Messages.OpenProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    DialogResult resultDialStud = this.saveProject();
                    if (resultDialStud == DialogResult.Cancel || resultDialStud == DialogResult.No)
                    {
                        return;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            // clear empties the window before openProject loads the chosen file.
            clear();
            openProject(recentProject);
        }


        protected override void OnRedo()
        {

            // Ignored while a tab or shape label is being edited.
            if ((ActiveDiagram != null) && ActiveDiagram.IsLabelEditing)
            {
                return;
            }

            if (this.elementManager.UndoList.RedoCommand != null)
            {
                // The chart is found by the command's DiagramId among top-level charts only; for a
                // subprocess or a closed diagram it is null and the redo runs without suspending
                // or refreshing a chart.
                ICommand cmd = this.elementManager.UndoList.RedoCommand;
                DiagramFlowChart flowChart = getFlowChart(cmd.DiagramId);
                try
                {
                    if (flowChart != null)
                    {
                        // Suspended with a wait cursor while the redo applies; the finally block
                        // restores the cursor, resumes the chart and refreshes it even when the
                        // redo throws.
                        flowChart.Suspend();
                        flowChart.Cursor = Cursors.WaitCursor;
                    }
                    this.elementManager.UndoList.DoRedo();
                }
                catch
                {
                }
                finally
                {
                    if (flowChart != null)
                    {
                        flowChart.Cursor = Cursors.Default;
                        flowChart.Resume();
                        flowChart.Refresh();
                    }
                }
            }
        }

        protected override void OnRestoreColor()
        {
            // Restores the default colours on the active chart only.
            if (ActiveDiagram != null)
            {
                ActiveDiagram.RestoreDefaultColors();
            }
        }

        /// <summary>
        /// Handle event the buttonSave_Click
        /// </summary>
        protected override void OnSaveProject()
        {
            if (this.elementManager.Project != null)
            {
                // Return value is not used here; saveProject shows its own messages.
                this.saveProject();
            }
        }

        /// <summary>
        /// Handle event the buttonSaveAs_Click
        /// </summary>
        protected override void OnSaveProjectAs()
        {
            if (this.elementManager.Project != null)
            {
                // Clearing Path forces saveProject to show the file dialog; if the save is not OK,
                // the old path is put back, while a successful save keeps the new one.
                string projectPath = elementManager.Project.Path;
                elementManager.Project.Path = null;
                if (this.saveProject() != DialogResult.OK)
                {
                    elementManager.Project.Path = projectPath;
                }
            }
        }


        protected override void OnSendByMail(SendOptions sendOptions)
        {

            if (this.elementManager.Project != null)
            {
                // Requires a project; the attachment choice is passed unchanged to sendByEmail.
                this.sendByEmail(sendOptions);
            }
        }

        protected override void OnShowCountingElementsReport()
        {
            // One-button modal dialog with the element counts of the current project; disposed
            // when it closes.
            using (ControlDialog dialog = new ControlDialog())
            {
                CountingElementsControl control = new CountingElementsControl();
                control.Project = elementManager.Project;

                dialog.Control = control;
                dialog.Text = PrireNor.PM.Resources.UI.Messages.CountingElementsCaption;
                dialog.MaximizeBox = false;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.ShowInTaskbar = false;
                dialog.OneButton();
                dialog.ShowDialog();
            }
        }
        protected override void OnShowAttachmentsReport()
        {
            // After OK with a selected attachment, the element is located among the open charts
            // and shown through OnShowValidationMessage, which opens its tab and selects it.
            using (ControlDialog dialog = new ControlDialog())
            {
                AttachmentsList control = new AttachmentsList();
                control.Project = elementManager.Project;
                dialog.Text = PrireNor.PM.Resources.UI.Messages.AttachmentsList;
                dialog.MaximizeBox = false;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.ShowInTaskbar = false;
                dialog.OneButton();

                dialog.Control = control;
                DialogResult result = dialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    GraphicalElement element = control.SelectedElement;

                    if (element != null)
                    {

                        Message msg = new Message();
                        msg.Elements = new List<GraphicalElement>();
                        msg.Elements.Add(element);

                        BusinessProcessDiagram diagram = null;
                        GraphicalElement tempElement;
                        // First searches the top-level diagrams of the open charts, then their
                        // embedded subprocesses. If the element is in no open chart, diagram stays
                        // null and OnShowValidationMessage does nothing.
                        foreach (DiagramFlowChart flowChart in this.flowCharts)
                        {
                            tempElement = flowChart.EditedDiagram.GetElement(element.Id);
                            if (tempElement != null)
                            {
                                diagram = flowChart.EditedDiagram;
                                break;
                            }
                        }
                        EmbeddedSubProcess subProcess = null;
                        if (diagram == null)
                        {
                            foreach (DiagramFlowChart flowChart in this.flowCharts)
                            {
                                foreach (EmbeddedSubProcess sub in flowChart.EditedDiagram.GetEmbeddedSubProcesses(true))
                                {
                                    tempElement = sub.GetGraphicalElement(element.Id);
                                    if (tempElement != null)
                                    {
                                        subProcess = sub;
                                        diagram = flowChart.EditedDiagram;
                                        break;
                                    }
                                }
                            }
                        }

                        msg.Diagram = diagram;
                        msg.SubProcess = subProcess;
                        OnShowValidationMessage(msg);

                    }

                }
            }

        }

        /// <summary>
        /// Opens, or selects, the tab for the diagram.
        /// </summary>
        protected override void OnShowDiagram(BusinessProcessDiagram diagram)
        {
            showDiagram(diagram);
        }

        /// <summary>
        /// Saved first so charts created later in addFlowChart pick up the setting, then applied to
        /// the open charts.
        /// </summary>
        protected override void OnShowGridChange(bool showGrid)
        {

            //Save preferences
            ApplicationInfo.PreferencesData.ShowGrid = showGrid;

            if (this.flowCharts != null)
            {
                foreach (DiagramFlowChart diagram in this.flowCharts)
                {
                    if (diagram != null)
                    {
                        diagram.DrawGrid = showGrid;
                    }
                }
            }
        }

        protected override void OnShowValidationMessage(Message message)
        {
            // A message without a diagram is ignored. getFlowChart returns, or creates, the chart;
            // showDiagram puts it in a tab and selects it; only then are the message's elements
            // selected.
            if (message.Diagram != null)
            {
                if (message.SubProcess == null)
                {
                    DiagramFlowChart flowChart = getFlowChart(message.Diagram);
                    showDiagram(message.Diagram);
                    flowChart.SelectElements(message.Elements);
                }
                else
                {
                    DiagramFlowChart flowChart = getFlowChart(message.Diagram, message.SubProcess);
                    showDiagram(message.Diagram, message.SubProcess);
                    flowChart.SelectElements(message.Elements);
                }
            }
        }

        protected override void OnShowWelcomeScreen()
        {
            // The preference is set to true before the screen opens; the screen's ShowAgain choice
            // overwrites it when the user leaves.
            ApplicationInfo.PreferencesData.ShowWelcomeScreen = true;
            showWelcomeScreen();
        }

        protected override void OnSmartAlignChange(bool smartAlign)
        {

            // Saved first so charts created later in addFlowChart pick up the setting, then
            // applied to the open charts.
            ApplicationInfo.PreferencesData.SmartAlign = smartAlign;

            if (this.flowCharts != null)
            {
                foreach (DiagramFlowChart diagram in this.flowCharts)
                {
                    if (diagram != null)
                    {
                        diagram.UseSmartAlign = smartAlign;
                    }
                }
            }
        }

        protected override void OnUndo()
        {

            // Ignored while a label is being edited.
            if ((ActiveDiagram != null) && ActiveDiagram.IsLabelEditing)
            {
                return;
            }

            if (this.elementManager.UndoList.UndoCommand != null)
            {
                // Same pattern as OnRedo: the command's top-level chart, if open, is suspended
                // with a wait cursor and restored, resumed and refreshed in the finally block.
                ICommand cmd = this.elementManager.UndoList.UndoCommand;
                DiagramFlowChart flowChart = getFlowChart(cmd.DiagramId);
                try
                {
                    if (flowChart != null)
                    {
                        flowChart.Suspend();
                        flowChart.Cursor = Cursors.WaitCursor;
                    }
                    this.elementManager.UndoList.DoUndo();
                }
                catch
                {
                }
                finally
                {
                    if (flowChart != null)
                    {
                        flowChart.Cursor = Cursors.Default;
                        flowChart.Resume();
                        flowChart.Refresh();
                    }
                }
            }
        }

        protected override void OnValidateDiagram()
        {

            // Validates only the active chart's diagram. With messages, the validator panel opens
            // and one box reports the worst severity in the order errors, warnings, infos; with
            // none, a success box appears.
            DiagramFlowChart flowChart = this.ActiveDiagram;
            if (flowChart != null)
            {
                DiagramValidator.Validate(flowChart.EditedDiagram);

                if (DiagramValidator.TotalMessages > 0)
                {
                    ShowDiagramValidatorControl();

                    if (DiagramValidator.ErrorsCount > 0)
                    {
                        MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.DiagramValidationErrors, PrireNor.PM.Resources.UI.Messages.DiagramValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (DiagramValidator.WarningsCount > 0)
                    {
                        MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.DiagramValidationWarnings, PrireNor.PM.Resources.UI.Messages.DiagramValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.DiagramValidationInfos, PrireNor.PM.Resources.UI.Messages.DiagramValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.DiagramValidationOk, PrireNor.PM.Resources.UI.Messages.DiagramValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        protected override void OnValidateAll()
        {
            // Validates the whole project with the same severity order as OnValidateDiagram, using
            // the model-level messages.
            DiagramValidator.Validate(elementManager.Project);

            if (DiagramValidator.TotalMessages > 0)
            {
                ShowDiagramValidatorControl();

                if (DiagramValidator.ErrorsCount > 0)
                {
                    MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.ModelValidationErrors, PrireNor.PM.Resources.UI.Messages.ModelValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (DiagramValidator.WarningsCount > 0)
                {
                    MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.ModelValidationWarnings, PrireNor.PM.Resources.UI.Messages.ModelValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.ModelValidationInfos, PrireNor.PM.Resources.UI.Messages.ModelValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.ModelValidationOk, PrireNor.PM.Resources.UI.Messages.ModelValidationCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Performs the Zoom action to the selected diagram
        /// </summary>
        /// <param name="zoomIn">True if wants to make zoom in, false if wants to zoom out</param>
        protected override void OnZoom(bool zoomIn)
        {

            DiagramFlowChart diagram = this.ActiveDiagram;
            if (diagram != null)
            {
                // true zooms in, false zooms out.
                diagram.DoZoom(zoomIn);
            }
        }

        /// <summary>
        /// Performs the Zoom action to the selected diagram
        /// </summary>
        /// <param name="sZoom">New zoom value</param>
        protected override void OnZoom(string sZoom)
        {
            DiagramFlowChart diagram = this.ActiveDiagram;
            if (diagram != null)
            {
                // The value is passed as text; onDiagramSubProcessEdit passes "Fit" through this
                // same DoZoom overload.
                diagram.DoZoom(sZoom);
            }
        }

        /// <summary>
        /// Performs the Zoom action to all diagram flowcharts
        /// In order to improve the zoom all performance, 
        /// the diagram is suspended till all charts are performed
        /// </summary>
        /// <param name="sZoom">New zoom value</param>
        protected override void OnZoomAllCharts(string sZoom)
        {
            // Each chart first takes the active chart's size, so its page size is correct before
            // the zoom is applied.
            this.SuspendLayout();
            foreach (DiagramFlowChart diagram in this.flowCharts)
            {
                // To ensure the diagram pagesize has the right values, before change the zoom
                diagram.Size = ActiveDiagram.Size;
                diagram.DoZoom(sZoom);
            }
            this.ResumeLayout();
        }


        protected override void OnSupport()
        {
            // Support needs registration. An unregistered user is asked first; OK stores today's
            // date as the reminder, runs registration, and reads IsRegistered again. The support
            // link opens only when registered, with the stored e-mail as the username parameter.
            bool isRegistered = ApplicationInfo.PreferencesData.IsRegistered;
            if (!isRegistered)
            {
                DialogResult resultRegistrationMessage = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
                    this,
                    PrireNor.PM.Resources.UI.Messages.Support_RegistrationMessage,
                    PrireNor.PM.Resources.UI.Messages.ApplicationTitle,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Information);

                if (resultRegistrationMessage == DialogResult.OK)
                {
                    // Stored in the invariant culture, which is the culture registration() parses
                    // it back with.
                    ApplicationInfo.PreferencesData.RegisterReminderDate = DateTime.Now.Date.ToString(CultureInfo.InvariantCulture);
                    // With showCancelButton true the outer test in registration passes, and since
                    // the reminder is today's date, registerDate <= today holds, so the
                    // registration dialog is shown.
                    this.registration(false, true);
                    isRegistered = ApplicationInfo.PreferencesData.IsRegistered;
                }

            }

            if (isRegistered)
            {
                PrireNor.PM.Util.OS.OpenUrl(string.Format("{0}?username={1}",
                                                    PrireNor.PM.Resources.UI.Links.SupportUrl,
                                                    ApplicationInfo.PreferencesData.UserEmail));
            }
        }

        protected override void OnEasyBPMN()
        {
            // Appends a fixed token to the documentation link; OnSeeADemo and OnReleaseNotes
            // append theirs with "&" instead of "?".
            PrireNor.PM.Util.OS.OpenUrl(string.Format("{0}?token={1}",
                                                PrireNor.PM.Resources.UI.Links.BPMNDocumentationUrl,
                                                "1.5.0.1"));
        }

        protected override void OnSeeADemo()
        {
            PrireNor.PM.Util.OS.OpenUrl(string.Format("{0}&token={1}",
                                                PrireNor.PM.Resources.UI.Links.DemoUrl,
                                                "1.5.0.1"));
        }

        protected override void OnOnlineLearning()
        {
            PrireNor.PM.Util.OS.OpenUrl(PrireNor.PM.Resources.UI.Links.ELearning);
        }

        protected override void OnTellAFriend()
        {
            PrireNor.PM.Util.OS.OpenUrl(PrireNor.PM.Resources.UI.Links.TellFriendUrl);
        }

        protected override void OnTemplates()
        {

            // Same registration gate as OnSupport, leading to the templates link with the stored
            // e-mail as username.
            bool isRegistered = ApplicationInfo.PreferencesData.IsRegistered;
            if (!isRegistered)
            {
                DialogResult resultRegistrationMessage = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
                    this,
                    PrireNor.PM.Resources.UI.Messages.Support_RegistrationMessage,
                    PrireNor.PM.Resources.UI.Messages.ApplicationTitle,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Information);

                if (resultRegistrationMessage == DialogResult.OK)
                {
                    ApplicationInfo.PreferencesData.RegisterReminderDate = DateTime.Now.Date.ToString(CultureInfo.InvariantCulture);

                    this.registration(false, true);
                    isRegistered = ApplicationInfo.PreferencesData.IsRegistered;
                }

            }

            if (isRegistered)
            {
                PrireNor.PM.Util.OS.OpenUrl(string.Format("{0}?username={1}",
                                                    PrireNor.PM.Resources.UI.Links.TemplatesUrl,
                                                    ApplicationInfo.PreferencesData.UserEmail));
            }

        }

        protected override void OnReleaseNotes()
        {
            PrireNor.PM.Util.OS.OpenUrl(string.Format("{0}&token={1}",
                                                PrireNor.PM.Resources.UI.Links.ReleaseNotesUrl,
                                                "1.5.0.1"));
        }

        protected override void OnFeedback()
        {
            PrireNor.PM.Util.OS.OpenUrl(PrireNor.PM.Resources.UI.Links.FeedbackUrl);

        }


        protected override void OnImportFromVisio()
        {

            // VisioApplication is started before the stencil dialog, so its stencil lists can fill
            // the control. OK stores the chosen default stencil and saves the stencils only if the
            // user changed them, then asks for the file. Each imported diagram is raised through
            // AddingDiagram. Cancelling either dialog shuts the application down.
            if (this.elementManager.Project != null)
            {
                
                try
                {
                    Cursor = Cursors.WaitCursor;

                    VisioApplication app = new VisioApplication();
                    app.Start(this);

                    using (ControlDialog dialog = new ControlDialog())
                    {
                        dialog.Text = PrireNor.PM.Resources.UI.Messages.ImportVisioFileCaption;
                        dialog.MaximizeBox = false;
                        dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                        dialog.ShowInTaskbar = true;

                        ChooseStencil control = new ChooseStencil();
                        control.DefaultVisioStencil = app.StencilManager.DefaultVisioStencil;
                        control.VisioStencils = app.StencilManager.VisioStencils;
                        control.Dock = DockStyle.Fill;
                        control.IsImport = true;

                        dialog.Control = control;

                        // The wait cursor is dropped before the modal dialog and set again only
                        // while the file is imported; the finally block resets it in every case.
                        Cursor = Cursors.Default;
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            if (control.DefaultVisioStencil != null)
                            {
                                app.StencilManager.DefaultVisioStencilName = control.DefaultVisioStencil.Name;
                            }

                            if (control.HaveChange)
                            {
                                app.StencilManager.SaveStencils();
                            }

                            OpenFileDialog open = new OpenFileDialog();
                            open.Title = PrireNor.PM.Resources.UI.Messages.ImportVisioFileCaption;
                            open.Filter = PrireNor.PM.Resources.UI.Messages.VisioFileDialogFilter;

                            if (open.ShowDialog() == DialogResult.OK)
                            {
                                Cursor = Cursors.WaitCursor;
                                List<BusinessProcessDiagram> diagrams = app.ImportVisioFile(open.FileName);

                                foreach (BusinessProcessDiagram diagram in diagrams)
                                {
                                    // Each diagram goes through AddingDiagram, so its tab opens
                                    // through OnDiagramAdded like any other added diagram.
                                    OnAddingDiagram(new DiagramEventArgs(diagram));
                                }
                                MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.VisioImportSuccess, 
													PrireNor.PM.Resources.UI.Messages.ImportVisioFileCaption, 
													MessageBoxButtons.OK, 
													MessageBoxIcon.Information);
                            }
                            else
                            {
                                app.ShutDown(true);
                            }
                        }
                        else
                        {
                            app.ShutDown(true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.logManager.LogException(ex);
                    MessageBoxPrireNor.Show(this,String.Format(PrireNor.PM.Resources.UI.Messages.VisioImportError, ex.Message), 
											PrireNor.PM.Resources.UI.Messages.ImportVisioFileCaption,
											MessageBoxButtons.OK, 
											MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        protected override void OnExportToVisio()
        {

            // The target file is chosen before VisioApplication starts, so cancelling the dialog
            // starts nothing. The default stencil is set to a fixed name before the export.
            if (this.elementManager.Project != null)
            {

                try
                {                    
                    SaveFileDialog save = new SaveFileDialog();
                    save.Title = PrireNor.PM.Resources.UI.Messages.ExportVisioFileCaption;
                    save.Filter = PrireNor.PM.Resources.UI.Messages.VisioFileDialogFilter;
                    save.FileName = string.Format("{0}.vsd", this.elementManager.Project.Name);

                    if (save.ShowDialog() == DialogResult.OK)
                    {
                        Cursor = Cursors.WaitCursor;

                        VisioApplication app = new VisioApplication();

                        app.Start(this);

                        app.StencilManager.DefaultVisioStencilName = "Visio Basic Flowchart";

                        app.ExportVisioFile(this.elementManager.Project, save.FileName);
                        MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.VisioExportSuccess, 
												PrireNor.PM.Resources.UI.Messages.ExportVisioFileCaption, 
												MessageBoxButtons.OK, MessageBoxIcon.Information);                        

                    }
                }
                catch (Exception ex)
                {
                    this.logManager.LogException(ex);
                    MessageBoxPrireNor.Show(this, String.Format(PrireNor.PM.Resources.UI.Messages.VisioExportError, ex.Message), 
											PrireNor.PM.Resources.UI.Messages.ExportVisioFileCaption, 
											MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }
        #region Help Events

        protected override void OnRegister()
        {
            // Forced registration with a cancel button: the dialog appears even when a reminder
            // date lies in the future.
            this.registration(true, true);
        }

        protected override void OnCheckForUpdates()
        {
            // The prompt appears only when an update is available and PreferencesData.Update is
            // false; OK saves the current project if there is one. Every other case, including an
            // available update with Update set to true, shows the no-updates message.
            if (UpdateManager.IsUpdateAvailable() && !ApplicationInfo.PreferencesData.Update)
            {
                DialogResult result = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.NewUpdateFoundMessage, 
                                                                        PrireNor.PM.Resources.UI.Messages.ApplicationTitle, 
                                                                        MessageBoxButtons.OKCancel, 
                                                                        MessageBoxIcon.Information);
                if (result == DialogResult.OK)
                {
                    if (this.elementManager.Project != null)
                    {
                        this.saveProject();
                    }
                }
            }
            else
            {
                PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.NoUpdatesAvailable, 
                                                                        PrireNor.PM.Resources.UI.Messages.ApplicationTitle, 
                                                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #endregion

        #endregion

        #region Form event handling

        protected override void OnShown(EventArgs e)
        {

            //Create Format classes
            SetFormattingInfo(new Formatting());

            base.OnShown(e);

            Version currentVersion = new Version("1.5.0.1");
            Version oldVersion = new Version(String.IsNullOrEmpty(ApplicationInfo.PreferencesData.CurrentVersion) ? "0.0.0.0" : ApplicationInfo.PreferencesData.CurrentVersion);

            // Only an older stored version triggers the upgrade steps; an equal or newer one skips
            // them.
            if (oldVersion < currentVersion)
            {
                //So, it's an old version that was reinstalled or updated
                ApplicationInfo.PreferencesData.CurrentVersion = "1.5.0.1";

                //try to clean temp folder;
                try
                {
                    //clean the temp folder
                    System.IO.Directory.Delete(PrireNor.PM.BusinessEntities.Project.TEMP_PATH, true);
                }
                catch
                {
                }

                try
                {
                    // The stencil mapping file is removed only when upgrading from a version below
                    // the threshold written here.
                    if (oldVersion < new Version("0.6.6.1"))
                    {
                        string fileToDelete = Path.Combine(ApplicationInfo.UserSettingsProvider.LocalSettingsPath, "visio_stencil_mapping.xml");
                        if (File.Exists(fileToDelete))
                        {
                            File.Delete(fileToDelete);
                        }
                    }
                }
                catch
                {
                    //Nothing to do
                }

                // After an upgrade, registration is forced: an unregistered user sees the dialog
                // regardless of the reminder date.
                registration(true, false);
            }
            else
            {
                // With both arguments false the outer test in registration is false, so a normal
                // start shows no registration dialog.
                registration(false, false);
            }

            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program itself, so a second argument is treated as a project file to
            // open; further arguments are ignored. Without one, a new project is created.
            if (args.Length > 1)
            {
                openProject(args[1]);
            }
            else
            {
                this.OnCreateProject();
            }  
        }

        protected override void OnLoad(EventArgs e)
        {
            // Captured before anything prefixes a project name, so later captions can be rebuilt
            // as "{name} - {title}".
            m_sTitle = this.Text;

            base.OnLoad(e);

            // The quick-access toolbar layout is restored only when one was saved in OnClosing.
            if (!String.IsNullOrEmpty(PrireNor.PM.ApplicationInfo.PreferencesData.QATLayout))
                mainRibbon.QatLayout = PrireNor.PM.ApplicationInfo.PreferencesData.QATLayout;

            SetRecentProjects(PrireNor.PM.ApplicationInfo.PreferencesData.RecentProjects);
            base.LoadPreferences();

            //Animation to attract atention
            startButton.Pulse(5);    
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Reset first so the form closes unless the save prompt below decides otherwise.
            e.Cancel = false;

            if ((this.elementManager.Project != null)
                && (this.elementManager.HaveChanged))
            {
                DialogResult result = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
                    this,
					string.Format(PrireNor.PM.Resources.UI.Messages.SaveBeforeCloseConfirm, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
					string.Format(PrireNor.PM.Resources.UI.Messages.SaveProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    DialogResult resultSave = this.saveProject();
                    // A save that is cancelled or fails keeps the window open, so the changes are
                    // not lost.
                    if (resultSave == DialogResult.Cancel || resultSave == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }

            // The toolbar layout is saved even when closing was cancelled, which is harmless since
            // the form stays open.
            ApplicationInfo.PreferencesData.QATLayout = mainRibbon.QatLayout;

            base.OnClosing(e);
        }

        #endregion

        #region Private Methods

		/// <summary>
		/// Prepares a new chart: attaches the project and this form as its project manager, copies
		/// the four display preferences, adds it to flowCharts, registers it with the controller
		/// and the view manager, and hooks its events. It does not create a tab; getDiagramTab does
		/// that.
		/// </summary>
		private void addFlowChart(DiagramFlowChart flowChart)
		{
			flowChart.Project = elementManager.Project;
			flowChart.ProjectManager = this;
			flowChart.Dock = DockStyle.Fill;
			flowChart.AllowDrop = true;
			flowChart.AutoScroll = true;
			flowChart.IsBlackAndWhite = ApplicationInfo.PreferencesData.BlackAndWhite;
			flowChart.DrawGrid = ApplicationInfo.PreferencesData.ShowGrid;
			flowChart.UseSmartAlign = ApplicationInfo.PreferencesData.SmartAlign;
			flowChart.AlignGrid = ApplicationInfo.PreferencesData.AlignGrid;

			flowCharts.Add(flowChart);
			// The casts pick the interface overloads, so the chart is registered once as a
			// diagram-event source and once as an element-event source.
			diagramEventController.RegisterForEvents((IDiagramEvents)flowChart);
			diagramEventController.RegisterForEvents((IElementEvents)flowChart);
			viewManager.AddView(flowChart);

			// Register for events

			flowChart.GotFocus +=
				new EventHandler(onDiagramGotFocus);
			flowChart.SubProcessEdit +=
				new ElementEventHandler(onDiagramSubProcessEdit);
			flowChart.ZoomChanged +=
				new EventHandler(onDiagramZoomChanged);
			flowChart.DiagramClick +=
				new EventHandler(onDiagramClicked);
			// Becoming visible reuses the click handler, which resets the ribbon formatting to the
			// chart's default font.
			flowChart.VisibleChanged +=
				new EventHandler(onDiagramClicked);
			flowChart.MouseUp +=
				new MouseEventHandler(onMouseUp);
		}

        /// <summary>
        /// Insert a process in the history
        /// </summary>
        /// <param name="flowChart">Container of the subprocess</param>
        private void addToHistory(DiagramFlowChart flowChart)
        {
            // Records the chart being left, as its diagram id plus any subprocess id, in
            // HistoryManager, but only in full-screen mode.
            if (FullScreenMode == true)
                if (flowChart.EditedDiagram != null)
                {
                    GraphicalElementEventArgs args = new GraphicalElementEventArgs(flowChart.EditedDiagram.Id);

                    if (flowChart.EditedSubProcess != null)
                        args.SubProcessId = flowChart.EditedSubProcess.Id;

                    HistoryManager.Add(args);
                }
        }

        private void clear()
        {
            // Project is cleared first, before the tabs and charts go.
            this.elementManager.Project = null;

            // Removes the second-to-last tab until one remains, so the trailing new-document tab
            // stays: [A, B, sub, +] loses index 2, then 1, then 0, leaving [+].
            while (this.TabControlDocuments.Tabs.Count > 1)
            {
                this.TabControlDocuments.Tabs.RemoveAt(this.TabControlDocuments.Tabs.Count - 2);
            }


            // Charts are disposed and unregistered before the list is emptied; the validator's
            // messages are cleared because they refer to the old project.
            foreach (DiagramFlowChart flowChart in this.flowCharts)
            {
                disposeFlowChart(flowChart);
            }
            this.flowCharts.Clear();

            DiagramValidator.Clear();
        }

        /// <summary>
        /// Closes the tab of a document
        /// </summary>
        /// <param name="documentId"> ID of the documento to be closed</param>
        private void closeDocument(string documentId)
        {
            // The id is a diagram or subprocess id string, the Name given in getDiagramTab; an
            // unknown id does nothing. The tab and its chart control are removed, then the chart
            // leaves flowCharts and is disposed.
            TabItem tabItem = this.GetDocumentTabItem(documentId);
            if (tabItem != null)
            {
                DiagramFlowChart flowChart = tabItem.AttachedControl as DiagramFlowChart;

                this.TabControlDocuments.Tabs.Remove(tabItem);
                this.TabControlDocuments.Controls.Remove(flowChart);
                this.TabControlDocuments.Refresh();

                flowCharts.Remove(flowChart);
                disposeFlowChart(flowChart);
            }
        }

        /// <summary>
        /// Undoes the registrations made in addFlowChart before disposing the chart; callers remove
        /// it from flowCharts themselves.
        /// </summary>
        private void disposeFlowChart(DiagramFlowChart flowChart)
        {
            diagramEventController.UnRegisterForEvents((IDiagramEvents)flowChart);
            diagramEventController.UnRegisterForEvents((IElementEvents)flowChart);
            viewManager.RemoveView(flowChart);

            flowChart.GotFocus -=
                new EventHandler(onDiagramGotFocus);
            flowChart.SubProcessEdit -=
                new ElementEventHandler(onDiagramSubProcessEdit);
            flowChart.ZoomChanged -=
                new EventHandler(onDiagramZoomChanged);
            flowChart.Dispose();
        }

        private void fastSave()
        {
            // An unsaved project gets a path made by concatenating TEMP_PATH, the project name and
            // the project extension; callers that must keep the project looking unsaved restore
            // the old path afterwards.
            if (this.elementManager.Project.Path == null || this.elementManager.Project.Path == String.Empty)
            {
                string filePath = Project.TEMP_PATH + this.elementManager.Project.Name + Resources.UI.Messages.PrireNorExtension;
                this.elementManager.Project.Path = filePath;
            }

            // Writes without validation and without resetting HaveChanged, unlike saveProject.
            this.persistenceManager.persist(this.elementManager.Project);
        }

        private void generateDocumentation(DocumentationGenerator generator, Dictionary<string, DocumentationSettings> documentationSettings)
        {
            // The progress range is the total from getDocumentationProgressCount, which counts the
            // images produced here plus the entries the generator reports through the tracker.
            ProgressForm progressForm = new ProgressForm();
            progressForm.Minimun = 0;
            progressForm.Maximun = getDocumentationProgressCount(documentationSettings);
            progressForm.ProgressText = PrireNor.PM.Resources.Documentation.Generation.Messages.CreatingFiles;
            // The delegate runs inside the progress form. If any diagram image fails,
            // getDocumentationImages returns null and nothing is generated.
            progressForm.ProcessMethod = delegate(IProgressTracker progressTracker)
            {
                Hashtable documentationImages = getDocumentationImages(progressTracker);
                if (documentationImages != null)
                {
                    generator.ProgressTracker = progressTracker;

                    //Don't generate automatic description for doc generation
                    generator.generate(this.elementManager.Project, documentationSettings, documentationImages, false);
                }
            };

            progressForm.ShowDialog();
            // Failures inside the delegate surface through the form's Failed and Exception after
            // the dialog closes; they are logged and shown here.
            if (progressForm.Failed && progressForm.Exception != null)
            {
                logManager.LogException(progressForm.Exception);
                MessageBoxPrireNor.Show(this, progressForm.Exception.Message, m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates a tab for a chart. Name is the diagram or subprocess id, which
        /// GetDocumentTabItem and closeDocument look up.
        /// </summary>
        private EditableTabItem getDiagramTab(DiagramFlowChart flowChart, string name, string text)
        {
            EditableTabItem result = new EditableTabItem();
            result.AttachedControl = flowChart;
            result.Name = name;
            result.Text = text;
            result.MouseUp += new MouseEventHandler(onDocumentTabMouseUp);
            result.TextChanging += new EventHandler<TextChangingEventArgs>(onDocumentTabTextChanging);

            this.TabControlDocuments.Controls.Add(flowChart);
            // Inserted before the last tab so the new-document tab stays at the end: [A, +]
            // becomes [A, new, +].
            this.TabControlDocuments.Tabs.Insert(this.TabControlDocuments.Tabs.Count - 1, result);

            return result;
        }

        private Hashtable getDocumentationImages()
        {
            return getDocumentationImages(null);
        }

        /// <summary>
        /// Builds a table of PNG images keyed by diagram id and subprocess id strings, using the
        /// logo. A failed diagram image returns null for the whole table; a failed subprocess image
        /// is stored as null. The tracker advances once per diagram and once per subprocess,
        /// matching the first two terms of getDocumentationProgressCount.
        /// </summary>
        private Hashtable getDocumentationImages(IProgressTracker progressTracker)
        {
            Hashtable documentationImages = new Hashtable();

            Image diagramImage = null;
            List<SubProcess> subProcesses = null;
            Image subProcessImage = null;

            foreach (BusinessProcessDiagram diagram in this.elementManager.Project.Diagrams)
            {
                diagramImage = GetProcessImage(diagram.Id, true);
                if (diagramImage == null)
                {
                    return null;
                }
                if (!documentationImages.ContainsKey(diagram.Id.ToString()))
                {
                    documentationImages.Add(diagram.Id.ToString(), diagramImage);
                }

                if (progressTracker != null)
                {
                    progressTracker.Value += 1;
                }

                // Same call and argument as in getDocumentationProgressCount, so the image count
                // and the progress total agree.
                subProcesses = diagram.GetSubProcesses(true);
                foreach (SubProcess subProcess in subProcesses)
                {
                    subProcessImage = GetProcessImage(diagram.Id, subProcess, true);
                    if (!documentationImages.ContainsKey(subProcess.Id.ToString()))
                    {
                        documentationImages.Add(subProcess.Id.ToString(), subProcessImage);
                    }

                    if (progressTracker != null)
                    {
                        progressTracker.Value += 1;
                    }
                }
            }

            return documentationImages;
        }

        /// <summary>
        /// Counts the diagrams, their subprocesses, the process settings and their selected
        /// elements. For example, two diagrams with 3 and 0 subprocesses, plus one diagram's
        /// settings holding two process settings with 4 and 1 elements, give 2 + 3 + 2 + 5 = 12.
        /// </summary>
        private int getDocumentationProgressCount(Dictionary<string, DocumentationSettings> documentationSettings)
        {
            int progressCount = 0;

            //count diagrams and sub processes
            progressCount += this.elementManager.Project.Diagrams.Count;

            List<SubProcess> subProcesses;
            foreach (BusinessProcessDiagram diagram in this.elementManager.Project.Diagrams)
            {
                subProcesses = diagram.GetSubProcesses(true);

                progressCount += subProcesses.Count;
            }

            foreach (DocumentationSettings docSettings in documentationSettings.Values)
            {
                progressCount += docSettings.Settings.Count;
                foreach (ProcessDocSettings pdSettings in docSettings.Settings)
                {
                    progressCount += pdSettings.Elements.Count;
                }
            }

            return progressCount;
        }

        /// <summary>
        /// A name with "&amp;" has it doubled so the tab shows a literal ampersand, e.g. "R&amp;D"
        /// becomes "R&amp;&amp;D". A null or empty name becomes the default text in angle brackets.
        /// </summary>
        private string getDocumentTabText(string name, string defaultText)
        {
            string result = string.Empty;

            if (name != null && name.Length > 0)
            {
                result = name.Replace("&", "&&");
            }
            else
            {
                result = string.Format("<{0}>", defaultText);
            }

            return result;
        }

        /// <summary>
        /// Returns the top-level chart for the diagram, matched by Id among charts without a
        /// subprocess. If none is open, a new chart is created and registered, but no tab is made.
        /// The black-and-white preference is reapplied in either case.
        /// </summary>
        private DiagramFlowChart getFlowChart(BusinessProcessDiagram diagram)
        {
            // Find for an existing flowchart
            DiagramFlowChart result = null;
            foreach (DiagramFlowChart flowChart in this.flowCharts)
            {
                if ((flowChart.EditedSubProcess == null)
                    && (flowChart.EditedDiagram != null)
                    && (flowChart.EditedDiagram.Id.CompareTo(diagram.Id) == 0))
                {
                    result = flowChart;
                    break;
                }
            }

            // If there isn't an existing flowchart, create the new one
            if (result == null)
            {
                result = new DiagramFlowChart(diagram);
                addFlowChart(result);
            }

            result.IsBlackAndWhite = ApplicationInfo.PreferencesData.BlackAndWhite;

            return result;
        }

        /// <summary>
        /// Find an open flowchart
        /// </summary>
        private DiagramFlowChart getFlowChart(Object diagramId)
        {
            // Find for an existing flowchart
            DiagramFlowChart result = null;
            // Lookup only: returns null when no top-level chart for the id is open, and creates
            // nothing; the undo and redo handlers use it.
            foreach (DiagramFlowChart flowChart in this.flowCharts)
            {
                if ((flowChart.EditedSubProcess == null)
                    && (flowChart.EditedDiagram != null)
                    && (flowChart.EditedDiagram.Id.CompareTo(diagramId) == 0))
                {
                    result = flowChart;
                    break;
                }
            }

            return result;
        }

        private DiagramFlowChart getFlowChart(BusinessProcessDiagram diagram, EmbeddedSubProcess subProcess)
        {
            // Callers that do not need to know whether the chart was newly created use this form.
            bool alreadyExists = false;
            return getFlowChart(diagram, subProcess, out alreadyExists);
        }

        private DiagramFlowChart getFlowChart(BusinessProcessDiagram diagram, EmbeddedSubProcess subProcess, out bool alreadyExists)
        {
            // Find for an existing flowchart
            DiagramFlowChart result = null;
            // Matches by subprocess Id only, without comparing the diagram. alreadyExists is true
            // only for a chart found in flowCharts; GetProcessImage uses it to dispose charts
            // created only for an image. A null subProcess always leads to a new chart.
            alreadyExists = false;
            foreach (DiagramFlowChart flowChart in this.flowCharts)
            {
                if ((flowChart.EditedSubProcess != null)
                    && (subProcess != null)
                    && (flowChart.EditedSubProcess.Id.CompareTo(subProcess.Id) == 0))
                {
                    result = flowChart;
                    alreadyExists = true;
                    break;
                }
            }

            // If there isn't an existing flowchart, create the new one
            if (result == null)
            {
                result = new DiagramFlowChart(diagram, subProcess);
                addFlowChart(result);
            }

            result.IsBlackAndWhite = ApplicationInfo.PreferencesData.BlackAndWhite;

            return result;
        }

        private Image getFlowChartImage(DiagramFlowChart flowChart, bool usePrireNorLogo)
        {

            // Renders the chart to a PNG bitmap with selection cleared, the logo flag applied and
            // a fresh Render. The finally block restores the render, resumes the chart and
            // refreshes it after the return value is built. On failure the error is logged and
            // shown and null is returned, as it is for a null chart.
            if (flowChart != null)
            {
                //Backup render of the current diagram
                Crainiate.ERM4.IRender oldRender = flowChart.Render;
                try
                {
                    MemoryStream memoryStream = new MemoryStream();

                    // Suspend events
                    flowChart.Suspend();

                    // Deselect
                    flowChart.SelectElements(false);

                    // Add the project logo
                    flowChart.UsePrireNorLogo = usePrireNorLogo;

                    flowChart.SetRender(new Crainiate.ERM4.Render());

                    flowChart.Save(memoryStream, SaveFormat.Png);

                    // A Bitmap built from a stream needs that stream to stay open for the bitmap's
                    // lifetime, which is why the MemoryStream is not disposed here.
                    return new Bitmap(memoryStream);
                }
                catch (OutOfMemoryException ex)
                {
                    logManager.LogException(ex);
                    MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.OutOfMemoryExceptionMessage, m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception e)
                {
                    logManager.LogException(e);
                    MessageBoxPrireNor.Show(this, e.Message, m_sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    flowChart.SetRender(oldRender);
                    // Resume events
                    flowChart.Resume();
                    flowChart.Refresh();
                }
            }

            return null;
        }

        /// <summary>
        /// Maps a lower-cased extension to an image format: ".PNG" gives Png, while an unknown
        /// extension such as ".tif" falls back to Jpeg.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat getFormat(string ext)
        {
            ext = ext.ToLower();

            switch (ext)
            {
                case ".bmp":
                    return System.Drawing.Imaging.ImageFormat.Bmp;
                case ".jpg":
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ".gif":
                    return System.Drawing.Imaging.ImageFormat.Gif;
                case ".png":
                    return System.Drawing.Imaging.ImageFormat.Png;
                default:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
            }
        }

        private PrintDocument getPrintDocument(DiagramFlowChart diagram)
        {
            // Deselect
            diagram.SelectElements(false);

            // Hide active element (aura)
            diagram.Aura.Shape = null;

            // The document is built once with 50-unit margins (PageSettings margins are in
            // hundredths of an inch), landscape orientation and clipping; BeginPrint is hooked
            // only at this first creation.
            if (printDocument == null)
            {
                printDocument = new PrintDocument(diagram);
                printDocument.DrawBackground = true;
                printDocument.DrawShadows = true;
                printDocument.DefaultPageSettings = new System.Drawing.Printing.PageSettings();
                printDocument.DefaultPageSettings.Margins.Top = 50;
                printDocument.DefaultPageSettings.Margins.Left = 50;
                printDocument.DefaultPageSettings.Margins.Right = 50;
                printDocument.DefaultPageSettings.Margins.Bottom = 50;
                printDocument.DefaultPageSettings.Landscape = true;
                printDocument.Clip = true;
                printDocument.BeginPrint += onPrintDocumentBeginPrint;
            }

            // On every call the document is pointed at the current chart, its render list is
            // re-sorted with RenderListComparer, and it takes the diagram's name.
            printDocument.Diagram = diagram;
            printDocument.Render.Elements.Sort(new RenderListComparer());
            printDocument.DocumentName = diagram.EditedDiagram.Name;

            return printDocument;
        }


        /// <summary>
        /// Check if a group of graphical elements have same format
        /// </summary>
        private bool isEqualFormattingInfo(Elements elements)
        {
            // Takes the first shape, connector or swimlane as the baseline and compares eight text
            // attributes of every later one, returning false at the first difference. Other
            // element kinds are skipped without becoming the baseline, so an empty selection or
            // one with a single match returns true.
            Formatting tempFormatting = new Formatting();
            //Undefined values
            System.Drawing.StringAlignment alignment = tempFormatting.Alignment;
            string fontName = tempFormatting.FontName;
            float sizeFont = tempFormatting.SizeFont;
            bool bold = tempFormatting.Bold;
            bool italic = tempFormatting.Italic;
            bool strikeout = tempFormatting.Strikeout;
            bool underline = tempFormatting.Underline;
            System.Drawing.Color colorFont = tempFormatting.ColorFont;
            int i = 0;

            foreach (Element element in elements.Values)
            {
                GraphicalElement graphicalElement = null;
                if (element is BaseShape) graphicalElement = (element as BaseShape).BpmnElement;
                else if (element is ConnectingShape) graphicalElement = (element as ConnectingShape).BpmnConnectingObject;
                else if (element is SwimlaneShape) graphicalElement = (element as SwimlaneShape).BpmnElement;
                if (graphicalElement != null)
                {
                    if (i == 0)
                    {
                        alignment = graphicalElement.GraphicalProperties.Formatting.Alignment;
                        fontName = graphicalElement.GraphicalProperties.Formatting.FontName;
                        sizeFont = graphicalElement.GraphicalProperties.Formatting.SizeFont;
                        bold = graphicalElement.GraphicalProperties.Formatting.Bold;
                        italic = graphicalElement.GraphicalProperties.Formatting.Italic;
                        strikeout = graphicalElement.GraphicalProperties.Formatting.Strikeout;
                        underline = graphicalElement.GraphicalProperties.Formatting.Underline;
                        colorFont = graphicalElement.GraphicalProperties.Formatting.ColorFont;
                    }
                    else
                    {
                        if (alignment != graphicalElement.GraphicalProperties.Formatting.Alignment)
                            return false;
                        if (fontName != graphicalElement.GraphicalProperties.Formatting.FontName)
                            return false;
                        if (sizeFont != graphicalElement.GraphicalProperties.Formatting.SizeFont)
                            return false;
                        if (bold != graphicalElement.GraphicalProperties.Formatting.Bold)
                            return false;
                        if (italic != graphicalElement.GraphicalProperties.Formatting.Italic)
                            return false;
                        if (strikeout != graphicalElement.GraphicalProperties.Formatting.Strikeout)
                            return false;
                        if (underline != graphicalElement.GraphicalProperties.Formatting.Underline)
                            return false;
                        if (colorFont != graphicalElement.GraphicalProperties.Formatting.ColorFont)
                            return false;
                    }
                    i++;
                }
            }
            return true;
        }

		/// <summary>
		/// Null settings return false. Otherwise every entry is first merged into the project with
		/// AddOrReplaceDocumentationSettings, even when nothing will be generated; callers rely on
		/// that merge. The result is true only if the project then holds settings and some process
		/// setting lists at least one element.
		/// </summary>
		private bool mustGenerateDocumentation(
			Dictionary<string, DocumentationSettings> documentationSettings) 
		{
            if (documentationSettings != null) {

                foreach(KeyValuePair<string, DocumentationSettings> docSetKV in documentationSettings){
                    elementManager.Project.AddOrReplaceDocumentationSettings (docSetKV.Value);
                }

                if (elementManager.Project.DocumentationSettings.Count > 0
                    && elementManager.Project != null
                    && documentationSettings != null)
                {
                    bool haveSelectedElements = false;
					foreach (KeyValuePair<string, DocumentationSettings> docSettingsKV in documentationSettings)
					{
						DocumentationSettings docSettings = docSettingsKV.Value;
						if (docSettings.Settings.Count > 0)
						{
							foreach (ProcessDocSettings pdSettings in docSettings.Settings) 
							{
								if (pdSettings.Elements.Count > 0) {
									haveSelectedElements = true;
									break;
								}
							}
						}
					}
					return haveSelectedElements;
				}
			}
			return false;
		}

		#endregion

        #region Event handling

        private void onGoToParentToolClick(object sender, GraphicalElementEventArgs e)
        {
            // Reuses the process-navigation handler, so the parent opens with the history kept.
            OnGoToProcess(e);
        }

        private void onContextMenuManagerToolClick(object sender, ToolClickEventArgs e)
        {
            // Acts on the selected tab's chart. "EditText" starts renaming. "Remove" asks for
            // confirmation, with a different message when the diagram has OnlyOneProcess, then
            // raises RemovingDiagram; the tab itself closes later in OnDiagramRemoved. "Close"
            // closes subprocess tabs only.
            EditableTabItem tab = this.TabControlDocuments.SelectedTab as EditableTabItem;
            if (tab != null)
            {
                DiagramFlowChart flowChart = tab.AttachedControl as DiagramFlowChart;
                if (flowChart != null)
                {
                    switch (e.Tool.Key)
                    {
                        case "EditText":

                            tab.StartEdit();
                            break;

                        case "Remove":
                        case "Close":

                            if (e.Tool.Key == "Remove")
                            {
                                if (flowChart.EditedDiagram.OnlyOneProcess == true)
                                {
                                    if (PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(this,
                                        PrireNor.PM.Resources.UI.Messages.DeleteProcessConfirm,
                                        PrireNor.PM.Resources.UI.Messages.ApplicationTitle, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        //Do delete diagram
                                        OnRemovingDiagram(new DiagramEventArgs(flowChart.EditedDiagram));
                                    }
                                }
                                else
                                {
                                    if (PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(this,
                                        PrireNor.PM.Resources.UI.Messages.DeleteDiagramConfirm,
                                        PrireNor.PM.Resources.UI.Messages.ApplicationTitle, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        //Do delete diagram
                                        OnRemovingDiagram(new DiagramEventArgs(flowChart.EditedDiagram));
                                    }
                                }

                            }
                            else//CLose document
                            {
                                if (flowChart.EditedSubProcess != null)
                                {
                                    // A top-level diagram tab is not closed by "Close"; only a
                                    // subprocess tab, found by its id, is.
                                    this.closeDocument(flowChart.EditedSubProcess.Id.ToString());
                                }
                            }

                            break;
                    }
                }
            }
        }

        private void onDiagramGotFocus(object sender, EventArgs e)
        {
            // Only a change to a different chart counts, so repeated focus on the same chart
            // neither repeats OnDiagramShown nor clears the history.
            DiagramFlowChart diagram = sender as DiagramFlowChart;
            if ((diagram != null) && (diagram != this.lastFocusedFlowchart))
            {
                this.lastFocusedFlowchart = diagram;
                this.OnDiagramShown(diagram);
            }
        }

        private void onDiagramSubProcessEdit(object sender, ElementEventArgs e)
        {
            // Opens what a subprocess shape points to. An embedded subprocess opens in its own tab
            // of the same diagram. A reusable one opens its referenced diagram and selects the
            // pool whose ProcessRef matches. The chart being left is added to the history first,
            // and isNavigating protects that history during the switch.
            DiagramFlowChart flowChart = sender as DiagramFlowChart;
            if (flowChart != null)
            {
                SubProcessShape subProcessShape = e.Value as SubProcessShape;
                if (subProcessShape != null)
                {
                    if (subProcessShape.BpmnElement is EmbeddedSubProcess)
                    {
                        //Add to history list pressing the subprocess
                        addToHistory(flowChart);

                        //Open the subprocess diagram
                        this.isNavigating = true; //Set the flag of navigation
                        showDiagram(flowChart.EditedDiagram, subProcessShape.BpmnElement as EmbeddedSubProcess);
                        this.isNavigating = false;//Reset the flag of navigation
                    }
                    else if (subProcessShape.BpmnElement is ReusableSubProcess)
                    {
                        ReusableSubProcess subProcess = (ReusableSubProcess)subProcessShape.BpmnElement;
                        if (subProcess.DiagramRef != null)
                        {
                            // A reference to a diagram that no longer exists is ignored.
                            BusinessProcessDiagram diagram = elementManager.Project.Diagrams[subProcess.DiagramRef.Id];
                            if (diagram != null)
                            {
                                //Add to history list pressing the subprocess
                                addToHistory(flowChart);

                                //Open the subprocess diagram
                                this.isNavigating = true; //Set the flag of navigation
                                showDiagram(diagram);
                                this.isNavigating = false;//Reset the flag of navigation

                                if (subProcess.ProcessRef != null)
                                {
                                    // Selects the pool of the referenced process so the user lands
                                    // on the right participant in a diagram with several pools.
                                    foreach (Pool pool in diagram.Pools)
                                    {
                                        if (pool.ProcessRef == subProcess.ProcessRef)
                                        {
                                            DiagramFlowChart diagramFlowChart = getFlowChart(diagram);
                                            if (diagramFlowChart == null)
                                            {
                                                break;
                                            }
                                            diagramFlowChart.SelectElement(pool);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                /* Executes a zoom fit because of an improvement suggestion of the customer 
                 * that wants the process fit the screen. When the platform mode of the 
                 * platform is simulation mode and the user click an element, if the element is a 
                 * subprocess the new view is showed to user with a fix on screen.
                 * */
                if (this.mode == Modes.Simulation)
                {
                    // Acts on the chart that is active after the switch above, which is the newly
                    // shown one.
                    this.ActiveDiagram.DoZoom("Fit");
                }
            }
        }

        private void onDiagramZoomChanged(object sender, EventArgs e)
        {
            DiagramFlowChart diagram = sender as DiagramFlowChart;
            if (diagram != null)
            {
                // Keeps the ribbon's zoom text and zoom bar in step with the chart that changed.
                SetZoomText(diagram.Zoom);
                SetZoomBar(diagram.Zoom);
            }
        }

        private void onDiagramClicked(object sender, EventArgs e)
        {
            if (this.ActiveDiagram != null)
            {
                //Set font name only because other characteristics are undefined at all elements
                Formatting f = new Formatting();
                // A fresh Formatting with only the chart's default font name shows no other
                // attributes as set.
                f.FontName = this.ActiveDiagram.DefaultNameFont;

                SetFormattingInfo(f);
            }
        }

        private void onDocumentTabMouseUp(object sender, MouseEventArgs e)
        {
            TabItem tab = sender as TabItem;
            // Only a right click on a document tab, not on the new-document tab, selects it and
            // opens the context menu; in design mode the project is passed to the menu as well.
            if ((tab != null) && (tab != this.TabItemNewDocument) && (e.Button == MouseButtons.Right))
            {

                this.TabControlDocuments.SelectedTab = tab;

                if(mode == Modes.DesignMode)
                    this.contextMenuManager.ShowContextMenu(this.TabControlDocuments, tab,elementManager.Project);
                else
                    this.contextMenuManager.ShowContextMenu(this.TabControlDocuments, tab);
            }
        }

        private void onDocumentTabTextChanging(object sender, TextChangingEventArgs e)
        {
            EditableTabItem tab = sender as EditableTabItem;
            if (tab != null)
            {
                // An empty or null new name is refused.
                if ((e.NewText == null) || (e.NewText.CompareTo(string.Empty) == 0))
                {
                    e.Cancel = true;
                    return;
                }

                DiagramFlowChart flowChart = tab.AttachedControl as DiagramFlowChart;
                if (flowChart != null)
                {

                    if (flowChart.EditedSubProcess == null)//Perform changes for Diagram editing
                    {
                        //Changes diagram name
                        if ((e.NewText.ToLower().Contains("Default diagram".ToLower())) || (e.NewText.ToLower().Contains("Diagrama por defecto".ToLower())))
                        {
                            e.Cancel = true;
                            return;
                        }
                        // A name equal to another diagram's name is refused; the comparison is
                        // case-sensitive, so "Sales" and "sales" can coexist.
                        foreach (BusinessProcessDiagram diagram in this.elementManager.Project.Diagrams)
                        {
                            if (
                                (diagram.Id.CompareTo(flowChart.EditedDiagram.Id) != 0)
                                && (e.NewText.CompareTo(diagram.Name) == 0)
                                )
                            {
                                e.Cancel = true;
                                return;
                            }
                        }

                        // The change goes to elementManager as a renamed clone instead of renaming
                        // the open diagram directly; e.Cancel stays false, so the tab keeps the
                        // new text.
                        BusinessProcessDiagram newDiagram = (BusinessProcessDiagram)flowChart.EditedDiagram.Clone();
                        newDiagram.Name = e.NewText;
                        elementManager.ChangeDiagramProperties(new DiagramEventArgs(newDiagram));
                    }
                    else //Perform changes for subprocess editing
                    {

                        //Changes diagram name
                        EmbeddedSubProcess parentSubProcess = flowChart.EditedDiagram.GetParentSubProcess(flowChart.EditedSubProcess);
                        // A subprocess is renamed the same way, through a clone sent to
                        // ChangeElementProperties.
                        EmbeddedSubProcess newElement = (EmbeddedSubProcess)flowChart.EditedSubProcess.Clone();
                        newElement.Name = e.NewText;

                        // A subprocess nested in another embedded subprocess passes its parent's
                        // id; a subprocess directly in the diagram passes null.
                        GraphicalElementEventArgs args = new GraphicalElementEventArgs(flowChart.EditedDiagram.Id, parentSubProcess != null ? parentSubProcess.Id : null);
                        args.GraphicalElement = newElement;

                        elementManager.ChangeElementProperties(args);
                        // The edit is cancelled so the tab keeps its old text until
                        // OnElementPropertiesChanged renames it from the updated element.
                        e.Cancel = true;
                    }
                }
            }
        }

        private void onFindReplaceReplaceText(object sender, EventArgs args)
        {

            if (sender is FindReplaceForm)
            {
                // The find form's old text, new text and elements to replace are copied into the
                // event arguments, and the subscriber to ReplacingText performs the replacement.
                string oldText = ((FindReplaceForm)sender).TextOld;
                string newText = ((FindReplaceForm)sender).TextNew;

                GraphicalElementEventArgs e = new GraphicalElementEventArgs();
                e.OldText = oldText;
                e.NewText = newText;

                e.ElementsToReplace = ((FindReplaceForm)sender).ElementsToReplace;

                OnReplacingText(e);
            }

        }

        private void onFindReplaceShowElement(object sender, EventArgs args)
        {

            if (sender is FindReplaceForm)
            {
                // Same search as OnShowAttachmentsReport: open charts' diagrams first, then their
                // embedded subprocesses, stopping both loops at the first match; an element in no
                // open chart leaves diagram null and nothing is shown.
                GraphicalElement element = ((FindReplaceForm)sender).SelectedElement;

                if (element != null)
                {

                    Message msg = new Message();
                    msg.Elements = new List<GraphicalElement>();
                    msg.Elements.Add(element);

                    BusinessProcessDiagram diagram = null;
                    GraphicalElement tempElement;

                    foreach (DiagramFlowChart flowChart in this.flowCharts)
                    {
                        tempElement = flowChart.EditedDiagram.GetElement(element.Id);
                        if (tempElement != null)
                        {
                            diagram = flowChart.EditedDiagram;
                            break;
                        }
                    }
                    EmbeddedSubProcess subProcess = null;
                    if (diagram == null)
                    {
                        foreach (DiagramFlowChart flowChart in this.flowCharts)
                        {
                            foreach (EmbeddedSubProcess sub in flowChart.EditedDiagram.GetEmbeddedSubProcesses(true))
                            {
                                tempElement = sub.GetGraphicalElement(element.Id);
                                if (tempElement != null)
                                {
                                    subProcess = sub;
                                    diagram = flowChart.EditedDiagram;
                                    break;
                                }
                            }
                            if ((subProcess != null) && (diagram != null))
                            {
                                break;
                            }
                        }
                    }

                    msg.Diagram = diagram;
                    msg.SubProcess = subProcess;
                    OnShowValidationMessage(msg);
                }

            }

        }

        private void onMouseUp(object sender, MouseEventArgs e)
        {
            // Refreshes the ribbon formatting after a mouse-up. One selected element shows its own
            // formatting; several show it only when isEqualFormattingInfo finds them alike,
            // otherwise defaults with the chart's font. With nothing selected, an active lane or
            // milestone shows its formatting.
            if (this.ActiveDiagram != null)
            {
                Formatting format = new Formatting();
                Elements selectedElements = ActiveDiagram.SelectedElements();

                if (selectedElements.Count > 0)
                {
                    // The first shape, connector or swimlane supplies the format; if none of the
                    // selected elements is of these kinds, the default Formatting from above is
                    // kept.
                    foreach (Element element in selectedElements.Values)
                    {
                        if (element is BaseShape)
                        {
                            format = (element as BaseShape).BpmnElement.GraphicalProperties.Formatting;
                            break;
                        }
                        else if (element is ConnectingShape)
                        {
                            format = (element as ConnectingShape).BpmnConnectingObject.GraphicalProperties.Formatting;
                            break;
                        }
                        else if (element is SwimlaneShape)
                        {
                            format = (element as SwimlaneShape).BpmnElement.GraphicalProperties.Formatting;
                            break;
                        }
                    }

                    //Update formatting on special element was selected
                    if (selectedElements.Count == 1)
                    {
                        SetFormattingInfo(format);
                        return;
                    }

                    //Selected Mass shapes   
                    //Act in shapes of same format
                    if (selectedElements.Count > 1)
                    {
                        if (this.isEqualFormattingInfo(selectedElements))
                        {
                            SetFormattingInfo(format);
                            return;
                        }
                        else // Restore Format
                        {
                            Formatting restoreFormat = new Formatting();
                            restoreFormat.FontName = this.ActiveDiagram.DefaultNameFont;
                            SetFormattingInfo(restoreFormat);
                        }
                    }
                }
                else
                {
                    //Updates the information of the test label and the color checkers
                    if (this.ActiveDiagram.ActiveElement is LaneShape)
                    {
                        format = (this.ActiveDiagram.ActiveElement as LaneShape).BpmnElement.GraphicalProperties.Formatting;
                        SetFormattingInfo(format);
                    }
                    else if (this.ActiveDiagram.ActiveElement is MilestoneShape)
                    {
                        format = (this.ActiveDiagram.ActiveElement as MilestoneShape).BpmnElement.GraphicalProperties.Formatting;
                        SetFormattingInfo(format);
                    }
                }
            }
        }

        private void onPrintDocumentBeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            PrintDocument printDocument = sender as PrintDocument;
            // Only a preview of a chart with no shapes and no lines is cancelled; real printing is
            // not.
            if ((printDocument.PrintController.IsPreview)
                && (printDocument.Diagram.Shapes.Count == 0) && (printDocument.Diagram.Lines.Count == 0))
            {
                e.Cancel = true;
            }
        }

        private void onUndoListListModified(object sender, EventArgs e)
        {
            // Mirrors the undo list's state onto the form after every change to it.
            this.CanUndo = this.elementManager.UndoList.CanUndo;
            this.CanRedo = this.elementManager.UndoList.CanRedo;
        }

        private void openProject(string fileFullPath)
        {
            try
            {
                // The path and a name taken from the file name, e.g. a path ending in "Orders"
                // plus the extension gives "Orders", are set before loading; the caption changes
                // before the load can fail.
                Project project = new Project();
                project.Path = fileFullPath;
                project.Name = Path.GetFileNameWithoutExtension(fileFullPath);

                this.Text = string.Format("{0} - {1}", project.Name, m_sTitle);

                // load returns the project to use; a null result leaves the window empty with the
                // caption already changed.
                project = this.persistenceManager.load(project);
                if (project != null)
                {
                    this.elementManager.Project = project;
                    foreach (BusinessProcessDiagram diagram in project.Diagrams)
                    {
                        // Opens a tab for every diagram, then selects the first tab.
                        showDiagram(diagram);
                    }
                    this.TabControlDocuments.SelectedTabIndex = 0;

                    // Add the opened project to the preferences recent projects list
                    ApplicationInfo.PreferencesData.AddRecentProject(fileFullPath);
                    SetRecentProjects(ApplicationInfo.PreferencesData.RecentProjects);

                    // If find and replace form is visible, you have to change the project
                    // in the find and replace form
                    if ((this.findReplace != null) && (this.findReplace.Visible))
                    {
                        this.findReplace.Project = this.elementManager.Project;
                    }
                }
            }
            catch (OldVersionFileException)
            {
                DialogResult result = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.OldVersionFile,
                                                                        PrireNor.PM.Resources.UI.Messages.ApplicationTitle,
                                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                if (result == DialogResult.Yes)
                {
                    PrireNor.PM.Util.OS.OpenUrl(PrireNor.PM.Resources.UI.Links.UpdateRalviLix);
                }

                this.clear();
                this.OnCreateProject();
            }
            catch (FileNotFoundException)
            {
                PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.FileNotFound,
                                                                        PrireNor.PM.Resources.UI.Messages.ApplicationTitle,
                                                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.clear();
            }
            catch (IOException ex)
            {
                this.logManager.LogException(ex);
                PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(this, string.Format(PrireNor.PM.Resources.UI.Messages.ErrorOpenProject, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                                                                        PrireNor.PM.Resources.UI.Messages.ApplicationTitle,
                                                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.clear();
            }
            catch (Exception e)
            {
                this.logManager.LogException(e);
                PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(this, string.Format(PrireNor.PM.Resources.UI.Messages.ErrorLoadingProject,
							PrireNor.PM.Resources.UI.Messages.PrireNor_Project, e.Message),
							PrireNor.PM.Resources.UI.Messages.ApplicationTitle,
                                                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.clear();
                this.OnCreateProject();
            }
        }

        private DialogResult saveProject()
        {

            // An unsaved project first gets a file from the Save dialog; Cancel there returns
            // Cancel with nothing changed.
            if ((this.elementManager.Project.Path == null) || (this.elementManager.Project.Path == string.Empty))
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = string.Format(PrireNor.PM.Resources.UI.Messages.SaveProjectAsCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project);
                saveFileDialog.Filter = string.Format(PrireNor.PM.Resources.UI.Messages.PrireNorProjectFileDialogFilter, PrireNor.PM.Resources.UI.Messages.PrireNor_Project);
                saveFileDialog.FileName = this.elementManager.Project.Name;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filePath = saveFileDialog.FileName;

                    // The project extension is appended when missing, so "D:\Orders" becomes
                    // "D:\Orders" plus the extension; the name and caption then follow the file.
                    if (!filePath.EndsWith(PrireNor.PM.Resources.UI.Messages.PrireNorExtension))
                    {
                        filePath += PrireNor.PM.Resources.UI.Messages.PrireNorExtension;
                    }

                    this.elementManager.Project.Name = Path.GetFileNameWithoutExtension(filePath);
                    this.elementManager.Project.Path = filePath;
                    this.Text = string.Format("{0} - {1}", this.elementManager.Project.Name, m_sTitle);
                }
                else
                {
                    return DialogResult.Cancel;
                }
            }

            try
            {
                // Validate project and show messages
                DiagramValidator.Validate(this.elementManager.Project);

                if (DiagramValidator.TotalMessages > 0)
                {
                    ShowDiagramValidatorControl();

                    if (DiagramValidator.ErrorsCount > 0)
                    {
                        DialogResult result = PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(this,
							string.Format(PrireNor.PM.Resources.UI.Messages.SaveProjectWithErrors, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
							string.Format(PrireNor.PM.Resources.UI.Messages.SaveProjectCaption, PrireNor.PM.Resources.UI.Messages.PrireNor_Project),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (result == DialogResult.No)
                        {
                            return DialogResult.Cancel;
                        }
                    }
                }

                // Success writes the file, clears HaveChanged, updates the recent list and returns
                // OK; callers treat any other result as "do not continue".
                this.persistenceManager.persist(this.elementManager.Project);
                this.elementManager.HaveChanged = false;

                ApplicationInfo.PreferencesData.AddRecentProject(this.elementManager.Project.Path);
                SetRecentProjects(ApplicationInfo.PreferencesData.RecentProjects);
                return DialogResult.OK;
            }
            catch (OpenedAttachFileException)
            {
                MessageBoxPrireNor.Show(this, string.Format(PrireNor.PM.Resources.UI.Messages.ErrorSavingProject, 
										PrireNor.PM.Resources.UI.Messages.PrireNor_Project, PrireNor.PM.Resources.UI.Messages.OpenedAttachment), 
										PrireNor.PM.Resources.UI.Messages.ApplicationTitle, MessageBoxButtons.OK, 
										MessageBoxIcon.Error);
                return DialogResult.No;
            }
            catch (Exception ex)
            {
                MessageBoxPrireNor.Show(this, string.Format(PrireNor.PM.Resources.UI.Messages.ErrorSavingProject, 
										PrireNor.PM.Resources.UI.Messages.PrireNor_Project, ex.Message), 
										PrireNor.PM.Resources.UI.Messages.ApplicationTitle, 
										MessageBoxButtons.OK, 
										MessageBoxIcon.Error);
                return DialogResult.No;
            }
        }

        private void sendByEmail(SendOptions sendOptions)
        {


            List<string> attachments = new List<string>();
            // A fresh attachments folder under TEMP_PATH is deleted and recreated on every send,
            // so files from an earlier send never go along.
            string tempDirectory = PrireNor.PM.BusinessEntities.Project.TEMP_PATH + "TempAttachPath";
            string savedProjectPath = elementManager.Project.Path;

            if (Directory.Exists(tempDirectory))
            {
                Directory.Delete(tempDirectory, true);
            }
            Directory.CreateDirectory(tempDirectory);

            switch (sendOptions)
            {
                // Attaches the project file after fastSave; the old path is restored, so an
                // unsaved project still looks unsaved while its temporary copy is attached.
                case SendOptions.SendProjectAttached:
                    //Go to save project
                    this.fastSave();
                    //Add to attachments
                    attachments.Add(elementManager.Project.Path);
                    //Return to old path    
                    elementManager.Project.Path = savedProjectPath;
                    break;
                // Saves, exports XPDL into the attachments folder and attaches every file found
                // there, including subfolders; the path is restored afterwards.
                case SendOptions.SendProjectCompressed:

                    //Go to save project
                    this.fastSave();
                    //Go to export diagrams and vars
                    InteropManager exporter = new InteropManager(InteropMode.Xpdl);
                    exporter.export(elementManager.Project, tempDirectory);//Export project
                    //Add to attachments
                    string[] tempFiles = Directory.GetFiles(tempDirectory, "*", SearchOption.AllDirectories);

                    for (int i = 0; i < tempFiles.Length; i++)
                    {
                        attachments.Add(tempFiles[i]);
                    }

                    //Return to old path    
                    elementManager.Project.Path = savedProjectPath;
                    break;
                // Renders each diagram to a JPEG in the attachments folder. A failure shows a
                // message and ends the send without opening a mail, and the finally block restores
                // the chart's render first.
                case SendOptions.SendDiagramsImages:
                    // Add the diagrams
                    foreach (BusinessProcessDiagram diagram in elementManager.Project.Diagrams)
                    {

                        DiagramFlowChart flowChart = getFlowChart(diagram);
                        flowChart.Suspend();

                        Crainiate.ERM4.IRender oldRender = flowChart.Render;
                        try
                        {
                            // The file is named after the diagram, e.g. a diagram "Orders" gives
                            // Orders.jpg in the attachments folder.
                            string diagramFile = tempDirectory + "\\" + diagram.Name + ".jpg";
                            flowChart.SetRender(new Crainiate.ERM4.Render());
                            flowChart.Save(diagramFile, SaveFormat.Jpg);
                            attachments.Add(diagramFile);
                        }
                        catch (Exception e)
                        {
                            MessageBoxPrireNor.Show(this, e.Message, PrireNor.PM.Resources.UI.Messages.SaveDiagramImageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        finally
                        {
                            flowChart.SetRender(oldRender);
                            flowChart.Resume();
                        }

                    }
                    break;
            }

            // Start Mail.

            try
            {
                MAPI mail = new MAPI();

                // More than 20 attachments are zipped from the attachments folder into one archive
                // named after the project under TEMP_PATH; 20 or fewer are attached one by one.
                if (attachments.Count > 20)
                {
                    string attach = string.Format("{0}{1}.zip", PrireNor.PM.BusinessEntities.Project.TEMP_PATH, elementManager.Project.Name);

                    Zip zip = new Zip();
                    zip.CreateZip(tempDirectory, attach);

                    mail.AddAttachment(attach);
                }
                else
                {
                    foreach (string attachment in attachments)
                    {
                        mail.AddAttachment(attachment);
                    }
                }

                // Opens the mail client's compose window with the project name as subject and the
                // resource text as body.
                mail.SendMailPopup(elementManager.Project.Name, PrireNor.PM.Resources.UI.Messages.SendProjectBody);
            }
            catch (Exception ex)
            {
                MessageBoxPrireNor.Show(this, PrireNor.PM.Resources.UI.Messages.SendByEmailError + ": " + ex.Message,
                    PrireNor.PM.Resources.UI.Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void showDiagram(BusinessProcessDiagram diagram)
        {
            // Finds or creates the chart, finds or creates its tab by diagram id, selects it and
            // focuses the chart; the focus reaches onDiagramGotFocus and so OnDiagramShown.
            DiagramFlowChart flowChart = getFlowChart(diagram);

            EditableTabItem tabItem =
                GetDocumentTabItem(diagram.Id.ToString()) as EditableTabItem;
            if (tabItem == null)
            {
                tabItem = getDiagramTab(flowChart, diagram.Id.ToString(),
					getDocumentTabText(diagram.Name, PrireNor.PM.Resources.UI.Messages.Diagram));
            }

            this.TabControlDocuments.SelectedTab = tabItem;
            flowChart.Focus();
        }

        private void showDiagram(BusinessProcessDiagram diagram, EmbeddedSubProcess subProcess)
        {
            DiagramFlowChart flowChart = getFlowChart(diagram, subProcess);

	            // A subprocess chart always receives the current mode and the automatic-mode
	            // preference, even when it already existed.
	            flowChart.ChangeMode(this.mode, FormPreferences.ShowModeAuto);

            EditableTabItem tabItem =
                GetDocumentTabItem(subProcess.Id.ToString()) as EditableTabItem;
            if (tabItem == null)
            {
                tabItem = getDiagramTab(flowChart, subProcess.Id.ToString(), 
					getDocumentTabText(subProcess.Name, PrireNor.PM.Resources.UI.Messages.SubProcess));
            }

            this.TabControlDocuments.SelectedTab = tabItem;
            flowChart.Focus();
        }

        /// <summary>
        /// Each action closes the dialog, clears the cancel flag and then runs; support, demo and
        /// learning links keep the screen open. Leaving without OK and without an action creates a
        /// new project, so closing the screen still leaves a project to work on.
        /// </summary>
        private void showWelcomeScreen()
        {
            BasicForm dialog = new BasicForm();
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MaximizeBox = false;

            WelcomeScreen screen = new WelcomeScreen();
            bool cancel = true;
            screen.CreateProject += delegate(object o, EventArgs e)
            {
                ApplicationInfo.PreferencesData.ShowWelcomeScreen = screen.ShowAgain;
                dialog.Close();
                cancel = false;
                this.OnCreateProject();
            };
            screen.OpenProject += delegate(object o, EventArgs e)
            {
                ApplicationInfo.PreferencesData.ShowWelcomeScreen = screen.ShowAgain;
                dialog.Close();
                cancel = false;
                this.OnOpenProject();
            };
            screen.OpenRecentProject += delegate(object o, EventArgs e)
            {
                ApplicationInfo.PreferencesData.ShowWelcomeScreen = screen.ShowAgain;
                dialog.Close();
                cancel = false;

                // For the recent-project action the sender carries the path string.
                string recentProject = (string)o;
                this.OnOpenRecentProject(recentProject);
            };
            screen.Support += delegate(object o, EventArgs e)
            {
                this.OnSupport();
            };
            screen.SeeDemo += delegate(object o, EventArgs e)
            {
                this.OnSeeADemo();
            };
            screen.LearnBpmn += delegate(object o, EventArgs e)
            {
                this.OnEasyBPMN();
            };

            screen.CreateRecentProjects(ApplicationInfo.PreferencesData.RecentProjects);
            screen.CreateExamples(PrireNor.PM.Resources.UI.Messages.PrireNorPath_Examples, PrireNor.PM.Resources.UI.Messages.PrireNorExtension);
            screen.EnabledLinks();

            dialog.HideButtons();
            dialog.Control = screen;
            DialogResult result = dialog.ShowDialog(this);
            // Written again after the dialog for the case where it was closed without choosing an
            // action.
            ApplicationInfo.PreferencesData.ShowWelcomeScreen = screen.ShowAgain;
            if (result != DialogResult.OK)
            {
                if (cancel)
                {
                    OnCreateProject();
                }
            }
        }


        #region Registration

        private DateTime getDateReminder(int days)
        {
            // Adds the days to the current time; callers keep only the date part, e.g. 7 days
            // gives next week's date at midnight.
            return DateTime.Now.AddDays(days);
        }




        #region Web Regitration

        private void registration2(bool forceRegistration, bool showCancelButton)
        {
            if (showCancelButton || (!ApplicationInfo.PreferencesData.IsRegistered && forceRegistration != false))
            {
                string getRegisterReminderDate = ApplicationInfo.PreferencesData.RegisterReminderDate;
                CultureInfo invariantCulture = CultureInfo.InvariantCulture;
                DateTime registerDate = DateTime.MinValue;

                try
                {
                    registerDate = DateTime.Parse(getRegisterReminderDate, invariantCulture);
                }
                catch { }

                if (getRegisterReminderDate == null || getRegisterReminderDate == "" || registerDate <= DateTime.Now.Date || forceRegistration)
                {
                    BasicForm dialog = new BasicForm();
                    dialog.ShowCancelButton = showCancelButton;
                    dialog.ShowInTaskbar = false;
                    dialog.StartPosition = FormStartPosition.CenterScreen;

                    AskRegistration questionRegistration = new AskRegistration();
                    dialog.Control = questionRegistration;
                    DialogResult result = dialog.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        string registrationType = questionRegistration.RegisterType.ToString();
                        if (registrationType == RegistrationType.Later.ToString())
                        {
                            string newRemiderDate = "";
                            if (questionRegistration.RegisterReminderDate == RegisterRemiderDate.Tomorrow)
                            {
                                newRemiderDate = getDateReminder(1).Date.ToString(invariantCulture);
                            }
                            else if (RegisterRemiderDate.FortNight == questionRegistration.RegisterReminderDate)
                            {
                                newRemiderDate = getDateReminder(15).Date.ToString(invariantCulture);
                            }
                            else if (RegisterRemiderDate.NextWeek == questionRegistration.RegisterReminderDate)
                            {
                                newRemiderDate = getDateReminder(7).Date.ToString(invariantCulture);
                            }

                            ApplicationInfo.PreferencesData.RegisterReminderDate = newRemiderDate;
                        }
                        else
                        {
                            bool successWebRegistration = false;
                            User user = new User();

                            if (registrationType == RegistrationType.RegisterUser.ToString())
                            {
                                successWebRegistration = webRegistration(user, "http://www.registration-portal.example/modeler/registration/register2.aspx?", true, false, forceRegistration, showCancelButton);
                            }
                            else if (registrationType == RegistrationType.ValidateUser.ToString())
                            {
                                successWebRegistration = webRegistration(user, "http://www.registration-portal.example/modeler/registration/validateuser2.aspx?", false, true, forceRegistration, showCancelButton);
                            }

                            ApplicationInfo.PreferencesData.IsRegistered = successWebRegistration;

                            if (!successWebRegistration)
                            {
                                registration(forceRegistration, showCancelButton);
                            }
                        }
                    }
                    else
                    {
                        // If user cancel the registration, set the tomorrow date as reminder
                        ApplicationInfo.PreferencesData.RegisterReminderDate = getDateReminder(1).Date.ToString(invariantCulture);
                    }
                }
            }
        }

        private bool webRegistration(User user, string url, bool registerForm, bool isValidating, bool forceRegistration, bool showCancelButton)
        {
            try
            {
                // Open the web page
                try
                {
                    if (!isValidating)
                    {
                        string culture = FormPreferences.Culture;
                        // Only the exact culture "es" maps to "es-CO"; every other value,
                        // including "es-ES", gives "en-US". The url passed in ends with "?", so
                        // "lang=..." becomes its first parameter.
                        if (culture.CompareTo("es") == 0)
                        {
                            culture = "es-CO";
                        }
                        else
                        {
                            culture = "en-US";
                        }
                        PrireNor.PM.Util.OS.OpenUrl(url + "lang=" + culture);
                    }
                }
                catch { }

                // Show the activation code dialog
                using (BasicForm dialog = new BasicForm())
                {

                    // Add the activation code control
                    CodeRegister control = new CodeRegister();
                    control.Culture = FormPreferences.Culture;
                    // The control starts with the e-mail of the User passed in, and the e-mail
                    // entered there is stored on success.
                    control.Mail = user.Mail;


                    if (isValidating)
                    {
                        control.linkGetActivationCode.Visible = false;
                    }
                    else
                    {
                        control.linkGetActivationCode.Visible = false;
                    }

                    // Show the dialog
                    dialog.Owner = (Form)this;
                    dialog.ShowCancelButton = true;
                    dialog.ShowInTaskbar = false;
                    dialog.StartPosition = FormStartPosition.CenterScreen;
                    dialog.Control = control;

                    // Check dialog result
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {

                        // On OK a confirmation specific to registering or validating appears,
                        // IsRegistered becomes true and the e-mail is saved; any other result
                        // returns false.
                        if (registerForm)
                        {
                            PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
											this,
											PrireNor.PM.Resources.UI.MessageErrorRegistration.UserRegister,
											PrireNor.PM.Resources.UI.Messages.ApplicationTitle,
											MessageBoxButtons.OK,
											MessageBoxIcon.Information);
                        }
                        else
                        {
                            PrireNor.PM.UI.Controls.Common.MessageBoxPrireNor.Show(
										this,
										PrireNor.PM.Resources.UI.MessageErrorRegistration.UserValidation,
										PrireNor.PM.Resources.UI.Messages.ApplicationTitle,
										MessageBoxButtons.OK,
										MessageBoxIcon.Information);
                        }

                        ApplicationInfo.PreferencesData.IsRegistered = true;
                        ApplicationInfo.PreferencesData.UserEmail = control.Mail;
                        return true;
                    }
							return false;
                }
            }
            catch
            {
                return false;
            }
        }


        private void registration(bool forceRegistration, bool showCancelButton)
        {
            // Continues only when a cancel button is wanted, or when the user is unregistered and
            // registration is forced; (false, false) therefore does nothing, and (true, false)
            // does nothing for a registered user.
            if (showCancelButton || (!ApplicationInfo.PreferencesData.IsRegistered && forceRegistration != false))
            {
                string getRegisterReminderDate = ApplicationInfo.PreferencesData.RegisterReminderDate;
                CultureInfo invariantCulture = CultureInfo.InvariantCulture;
                DateTime registerDate = DateTime.MinValue;

                try
                {
                    // An unreadable reminder date leaves MinValue, which is not after today, so
                    // the dialog is shown, as it is for a null or empty reminder or a forced call.
                    registerDate = DateTime.Parse(getRegisterReminderDate, invariantCulture);
                }
                catch { }

                if (getRegisterReminderDate == null || getRegisterReminderDate == "" || registerDate <= DateTime.Now.Date || forceRegistration)
                {
                    bool successWebRegistration = false;

                    // Loops until a web registration succeeds; choosing Later or cancelling the
                    // dialog ends the loop with a reminder date stored.
                    do
                    {
                        BasicForm dialog = new BasicForm();
                        dialog.ShowCancelButton = showCancelButton;
                        dialog.ShowInTaskbar = false;
                        dialog.StartPosition = FormStartPosition.CenterScreen;

                        AskRegistration questionRegistration = new AskRegistration();
                        dialog.Control = questionRegistration;
                        DialogResult result = dialog.ShowDialog();

                        if (result == DialogResult.OK)
                        {
                            string registrationType = questionRegistration.RegisterType.ToString();
                            if (registrationType == RegistrationType.Later.ToString())
                            {
                                // Tomorrow, fortnight and next week map to 1, 15 and 7 days; any
                                // other choice stores an empty string, which shows the dialog
                                // again on the next check.
                                string newRemiderDate = "";
                                if (questionRegistration.RegisterReminderDate == RegisterRemiderDate.Tomorrow)
                                {
                                    newRemiderDate = getDateReminder(1).Date.ToString(invariantCulture);
                                }
                                else if (RegisterRemiderDate.FortNight == questionRegistration.RegisterReminderDate)
                                {
                                    newRemiderDate = getDateReminder(15).Date.ToString(invariantCulture);
                                }
                                else if (RegisterRemiderDate.NextWeek == questionRegistration.RegisterReminderDate)
                                {
                                    newRemiderDate = getDateReminder(7).Date.ToString(invariantCulture);
                                }

                                ApplicationInfo.PreferencesData.RegisterReminderDate = newRemiderDate;
                                return;
                            }
                            else
                            {
                                successWebRegistration = false;
                                User user = new User();

                                if (registrationType == RegistrationType.RegisterUser.ToString())
                                {
                                    successWebRegistration = webRegistration(user, "http://www.registration-portal.example/modeler/registration/register2.aspx?", true, false, forceRegistration, showCancelButton);
                                }
                                else if (registrationType == RegistrationType.ValidateUser.ToString())
                                {
                                    successWebRegistration = webRegistration(user, "http://www.registration-portal.example/modeler/registration/validateuser2.aspx?", false, true, forceRegistration, showCancelButton);
                                }

                                // A failed registration or validation leaves
                                // successWebRegistration false, so the loop shows the choice
                                // dialog again.
                                ApplicationInfo.PreferencesData.IsRegistered = successWebRegistration;
                            }
                        }
                        else
                        {
                            // If user cancel the registration, set the tomorrow date as reminder
                            ApplicationInfo.PreferencesData.RegisterReminderDate = getDateReminder(1).Date.ToString(invariantCulture);
                            return;
                        }
                    } while (!successWebRegistration);
                }
            }
        }

        private string getMessageError(int code)
        {
            switch (code)
            {
                case 1: return PrireNor.PM.Resources.UI.MessageErrorRegistration.DuplicateEmailAddress;
                case 2: return PrireNor.PM.Resources.UI.MessageErrorRegistration.DuplicateProviderUserKey;
                case 3: return PrireNor.PM.Resources.UI.MessageErrorRegistration.DuplicateUsername;
                case 4: return PrireNor.PM.Resources.UI.MessageErrorRegistration.InvalidAnswer;
                case 5: return PrireNor.PM.Resources.UI.MessageErrorRegistration.InvalidEmail;
                case 6: return PrireNor.PM.Resources.UI.MessageErrorRegistration.InvalidPassword;
                case 7: return PrireNor.PM.Resources.UI.MessageErrorRegistration.InvalidProviderUserKey;
                case 8: return PrireNor.PM.Resources.UI.MessageErrorRegistration.InvalidQuestion;
                case 9: return PrireNor.PM.Resources.UI.MessageErrorRegistration.InvalidUsername;
                case 10: return PrireNor.PM.Resources.UI.MessageErrorRegistration.ProviderError;
                case 11: return PrireNor.PM.Resources.UI.MessageErrorRegistration.UserRejected;
                case 12: return PrireNor.PM.Resources.UI.MessageErrorRegistration.DisallowedUsername;
                case 13: return PrireNor.PM.Resources.UI.MessageErrorRegistration.InvalidFirstCharacter;
                case 14: return PrireNor.PM.Resources.UI.MessageErrorRegistration.InvalidUsernameOrPassword;
                case 15: return PrireNor.PM.Resources.UI.MessageErrorRegistration.UnknownError;
                default: return "";
            }
        }

        #endregion

        #endregion

        #endregion

        #region Raise Event methods

        protected virtual void OnAddingDiagram(DiagramEventArgs args)
        {
            // Raises the event only when a handler is attached; with none, the request is dropped.
            // The other raisers below follow the same pattern.
            if (AddingDiagram != null)
            {
                AddingDiagram(this, args);
            }
        }

        protected virtual void OnAddingDiagramFromProcesses(DiagramListEventArgs args)
        {
            if (AddingDiagramFromProcesses != null)
            {
                AddingDiagramFromProcesses(this, args);
            }
        }

        protected virtual void OnAddingProcess(DiagramEventArgs args)
        {
            if (AddingProcess != null)
            {
                AddingProcess(this, args);
            }
        }

        protected virtual void OnCreatingProject(ProjectEventArgs args)
        {
            if (CreatingProject != null)
            {
                CreatingProject(this, args);
            }
        }

        protected virtual void OnRemovingDiagram(DiagramEventArgs args)
        {
            if (RemovingDiagram != null)
            {
                RemovingDiagram(this, args);
            }
        }

        protected virtual void OnReplacingText(GraphicalElementEventArgs args)
        {
            if (ReplacingText != null)
            {
                ReplacingText(this, args);
            }
        }

        #endregion

        #region IProjectEvents Members

        public void OnConnectorChanged(ConnectingObjectEventArgs args)
        {
        }

        public void OnDiagramAdded(DiagramEventArgs args)
        {
            // Opens or selects a tab for the added diagram.
            this.showDiagram(args.Diagram);
        }

        public void OnDiagramPropertiesChanged(DiagramEventArgs args)
        {
            // Only the tab text follows a diagram rename; a diagram without an open tab is
            // ignored.
            if (this.elementManager.Project != null)
            {
                TabItem tabItem = GetDocumentTabItem(args.Diagram.Id.ToString());
                if (tabItem != null)
                {
                    tabItem.Text = getDocumentTabText(args.Diagram.Name, PrireNor.PM.Resources.UI.Messages.Diagram);
                }
            }
        }

        public void OnDiagramRemoved(DiagramEventArgs args)
        {
            // Closes the diagram's tab and the tabs of its embedded subprocesses; closeDocument
            // ignores ids that have no tab.
            this.closeDocument(args.Diagram.Id.ToString());

            List<EmbeddedSubProcess> subProcesses = args.Diagram.GetEmbeddedSubProcesses();
            foreach (EmbeddedSubProcess subProcess in subProcesses)
            {
                this.closeDocument(subProcess.Id.ToString());
            }
        }

        public void OnElementAdded(GraphicalElementEventArgs args)
        {
            //Set default element font

            if (ActiveDiagram != null)
            {
                // A new element takes the active chart's default font, and the ribbon shows the
                // new element's formatting.
                args.GraphicalElement.GraphicalProperties.Formatting.FontName = this.ActiveDiagram.DefaultNameFont;
                SetFormattingInfo(args.GraphicalElement.GraphicalProperties.Formatting);
            }
        }

        public void OnElementContainerChanged(GraphicalElementEventArgs args)
        {
        }

        public void OnElementFontChanged(GraphicalElementEventArgs args)
        {
        }

        public void OnElementLocationChanged(GraphicalElementEventArgs args)
        {
        }

        public void OnElementPropertiesChanged(GraphicalElementEventArgs args)
        {
            // Renaming an embedded subprocess renames its tab. For a pool, a tab is looked up by
            // the pool's id with the literal default "Process".
            if (args.GraphicalElement is EmbeddedSubProcess)
            {
                EmbeddedSubProcess subProcess = (EmbeddedSubProcess)args.GraphicalElement;
                TabItem tabItem = GetDocumentTabItem(subProcess.Id.ToString());
                if (tabItem != null)
                {
                    tabItem.Text = getDocumentTabText(subProcess.Name, PrireNor.PM.Resources.UI.Messages.SubProcess);
                }
            }
            else if (args.GraphicalElement is Pool)
            {
                Pool pool = (Pool)args.GraphicalElement;
                TabItem tabItem = GetDocumentTabItem(pool.Id.ToString());
                if (tabItem != null)
                {
                    tabItem.Text = getDocumentTabText(pool.Name, "Process");
                }
            }
        }

        public void OnElementRemoved(GraphicalElementEventArgs args)
        {
            // Removing an embedded subprocess closes its tab, if open.
            if (args.GraphicalElement is EmbeddedSubProcess)
            {
                EmbeddedSubProcess subProcess = (EmbeddedSubProcess)args.GraphicalElement;
                this.closeDocument(subProcess.Id.ToString());
            }
        }

        public void OnElementColorChanged(GraphicalElementEventArgs args)
        {
        }

        public void OnElementSizeChanged(GraphicalElementEventArgs args)
        {
        }

        public void OnElementsTranslated(TranslateElementsEventArgs args)
        {
        }

        /// <summary>
        /// Close the document when a subprocess is converted to a different type
        /// </summary>
        public void OnElementTypeChanged(GraphicalElementEventArgs args)
        {
            // When a subprocess changes to a type other than embedded, its tab is closed because
            // that chart only shows embedded content.
            if (args.GraphicalElement is SubProcess && !(args.GraphicalElement is EmbeddedSubProcess))
            {
                SubProcess subProcess = (SubProcess)args.GraphicalElement;
                this.closeDocument(subProcess.Id.ToString());
            }
        }

        public void OnEventAttached(AttachedEventEventArgs args)
        {
        }

        public void OnLaneAdded(GraphicalElementEventArgs args)
        {
        }

        public void OnPasteDone(ElementCollectionEventArgs args)
        {
        }

        public void OnPoolAdded(GraphicalElementEventArgs args)
        {
        }

        public void OnProjectCreated(ProjectEventArgs args)
        {
            // The caption becomes "{project name} - {window title}".
            this.Text = string.Format("{0} - {1}", args.Project.Name, m_sTitle);
        }



        #endregion

        #region IDiagramView Members

        /// <summary>
        /// Gets the diagram built from a subProcess
        /// </summary>
        public Image GetProcessImage(Object diagramId, SubProcess subProcess)
        {
            // Without the logo.
            return GetProcessImage(diagramId, subProcess, false);
        }

        /// <summary>
        /// Gets the diagram built from a subProcess with the options to add prirenor logo
        /// </summary>
        public Image GetProcessImage(Object diagramId, SubProcess subProcess, bool usePrireNorLogo)
        {

            // Picks the chart by subprocess type. Embedded uses that subprocess in the given
            // diagram. Reusable uses the diagram it references. Transactional follows its
            // reference to an embedded subprocess of the same diagram or to a reusable one and its
            // diagram. Charts created only for the image are removed and disposed again; an
            // unresolved reference gives no chart and a null image.
            if (elementManager.Project != null)
            {
                DiagramFlowChart flowChart = null;
                BusinessProcessDiagram diagram = null;
                // Starts as true so the reusable paths, which do not report creation, never
                // dispose the chart; only the embedded lookups set it.
                bool alreadyExists = true;

                switch (subProcess.SubProcessType)
                {
                    case SubProcessType.Embedded:
                        diagram = elementManager.Project.Diagrams[diagramId];
                        flowChart = getFlowChart(diagram, (EmbeddedSubProcess)subProcess, out alreadyExists);
                        break;
                    case SubProcessType.Reusable:
                        ReusableSubProcess bpmnElement = (ReusableSubProcess)subProcess;
                        if (bpmnElement.DiagramRef != null)
                        {
                            diagram = elementManager.Project.Diagrams[bpmnElement.DiagramRef.Id];
                            if (diagram != null)
                            {
                                flowChart = getFlowChart(diagram);
                            }
                        }
                        break;
                    case SubProcessType.Transactional:
                        ReferenceSubProcess transaction = (ReferenceSubProcess)subProcess;
                        if (transaction.SubProcessRef != null)
                        {
                            if (transaction.SubProcessRef is EmbeddedSubProcess)
                            {
                                diagram = elementManager.Project.Diagrams[diagramId];
                                EmbeddedSubProcess subfrompool = diagram.GetEmbeddedSubProcess(transaction.SubProcessRef.Id);
                                if (subfrompool != null)
                                {
                                    flowChart = getFlowChart(diagram, subfrompool, out alreadyExists);
                                }
                            }
                            else if (transaction.SubProcessRef is ReusableSubProcess)
                            {
                                diagram = elementManager.Project.Diagrams[diagramId];
                                ReusableSubProcess r = diagram.GetElement(transaction.SubProcessRef.Id) as ReusableSubProcess;
                                if (r != null && r.DiagramRef != null)
                                {
                                    diagram = elementManager.Project.Diagrams[r.DiagramRef.Id];
                                    if (diagram != null)
                                    {
                                        flowChart = getFlowChart(diagram);
                                    }
                                }
                            }
                        }
                        break;
                }

                Image img = getFlowChartImage(flowChart, usePrireNorLogo);
                // A chart created here just for the image is taken out of flowCharts and disposed,
                // so no hidden chart is left registered.
                if (!alreadyExists)
                {
                    flowCharts.Remove(flowChart);
                    disposeFlowChart(flowChart);
                }
                return img;
            }
            return null;
        }

        /// <summary>
        /// Gets the diagram built from a diagramId
        /// </summary>
        public Image GetProcessImage(Object diagramId)
        {
            // Without the logo.
            return GetProcessImage(diagramId, false);
        }

        /// <summary>
        /// Gets the diagram built from a diagramId with the opcion to add logo prirenor
        /// </summary>
        public Image GetProcessImage(Object diagramId, bool usePrireNorLogo)
        {

            // Uses getFlowChart, which creates and keeps a chart when the diagram has none open;
            // this overload does not dispose it afterwards.
            if (elementManager.Project != null)
            {
                BusinessProcessDiagram diagram;
                diagram = elementManager.Project.Diagrams[diagramId];
                DiagramFlowChart flowChart = getFlowChart(diagram);
                Image img = getFlowChartImage(flowChart, usePrireNorLogo);
                return img;
            }
            return null;
        }


        #endregion
    }
}
