    /*
     * Builds and shows right-click menus for a BPMN diagram editor and turns menu clicks into
     * typed events. Initialize registers every button, state button and submenu once with a single
     * UltraToolbarsManager. The ShowContextMenu overloads clear the shared root popup, add tool
     * instances by key for what was right-clicked (a shape, a connector, the diagram background, a
     * diagram tab or a multi-selection) and pop it up over the given control, while the private
     * showMenuItems helpers fill the submenus and set check marks from the BPMN element behind the
     * shape. contextMenuManager_ToolClick maps the clicked key to events such as TaskTypeToolClick
     * or LoopTypeToolClick and forwards any other key unchanged through ToolClick. State carried
     * from building to clicking lives in refShape, referenceElement and referenceDiagram, so a
     * click acts on whatever the most recent build stored.
     */
    #region using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.BPMN;
using PrireNor.PM.Resources.UI;
using PrireNor.PM.Resources;
using PrireNor.PM.Resources.General;
using Infragistics.Win.UltraWinToolbars;
using Crainiate.ERM4;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using System.Drawing;
using DevComponents.DotNetBar;

#endregion using directives

namespace PrireNor.PM.UI.Logic
{
    /// <summary>
    /// Owns one toolbar manager whose tools are created once and reused; menus differ only in which
    /// tool instances are added to the root popup and its submenus before each display. Callers
    /// subscribe to the public events and call a ShowContextMenu overload on right-click.
    /// </summary>
    public class DiagramMenuManager
    {
        #region Fields - Constants

        /// <summary>
        /// Public tool keys. Apart from GoToParentKey, which raises GoToParentToolClick, clicks on
        /// these keys reach the default branch of contextMenuManager_ToolClick and are forwarded
        /// through ToolClick, so subscribers compare args.Tool.Key with these constants to tell
        /// which command was chosen.
        /// </summary>
        public const string EditTextKey = "EditText";

        public const string MoveToDiagramKey = "MoveToDiagram";
        public const string EditSubProcessKey = "EditSubProcess";
        public const string ExpandCollapseKey = "ExpandCollapse";
        public const string IsATransactionKey = "IsATransaction";
        public const string IsAdHocKey = "IsAdHoc";

        public const string RemoveKey = "Remove";
        public const string ReverseConnectorKey = "ReverseConnector";
        public const string PoolDocumentationKey = "MainPoolDocumentation";
        public const string PoolPropertiesKey = "MainPoolProperties";
        public const string PropertiesKey = "ElementProperties";
        public const string CloseKey = "Close";
        public const string GoToParentKey = "GoToParent";
        public const string IsThrow = "IsThrow";
        public const string CutKey = "Cut";
        public const string CopyKey = "Copy";
        public const string PasteKey = "Paste";
        public const string AttachFileKey = "AttachFile";
        public const string ShowMarkerKey = "ShowMarker";


        /// <summary>
        /// The loop, task, sub-process, gateway, event-detail and attach-event item keys below each
        /// have a case in contextMenuManager_ToolClick that raises a typed event; the submenu keys
        /// such as this one have no case there.
        /// </summary>
        private const string LoopTypeSubMenuKey = "LoopType";
        private const string NoneLoopKey = "NoneLoop";
        private const string StandardLoopKey = "StandardLoop";
        private const string MultiInstanceLoopKey = "MultiInstance";

        private const string TaskTypeSubMenuKey = "TaskType";
        private const string TaskNoneKey = "TaskNone";
        private const string TaskServiceKey = "TaskService";
        private const string TaskReceiveKey = "TaskReceive";
        private const string TaskSendKey = "TaskSend";
        private const string TaskUserKey = "TaskUser";
        private const string TaskScriptKey = "TaskScript";
        private const string TaskManualKey = "TaskManual";
        private const string TaskReferenceKey = "TaskReference";

        private const string SubProcessTypeSubMenuKey = "SubProcessType";
        private const string SubProcessEmbeddedKey = "SubProcessEmbedded";
        private const string SubProcessReusableKey = "SubProcessReusable";
        private const string SubProcessReferenceKey = "SubProcessReference";

        private const string GatewayTypeSubMenuKey = "GatewayType";
        private const string GatewayDataBasedKey = "GatewayDataBased";
        private const string GatewayEventBasedKey = "GatewayEventBased";
        private const string GatewayInclusiveKey = "GatewayInclusive";
        private const string GatewayComplexKey = "GatewayComplex";
        private const string GatewayParallelKey = "GatewayParallel";

        /// <summary>
        /// Event-detail keys belong to state buttons shared by start, intermediate, end and
        /// connector-event menus; the builders reset their images for each kind of event, and
        /// setState resets their check and visibility.
        /// </summary>
        private const string EventDetailSubMenuKey = "EventDetail";
        private const string NoneEventDetailKey = "NoneEventDetail";

        private const string ErrorEventDetailKey = "ErrorEventDetail";
        private const string MessageEventDetailKey = "MessageEventDetail";
        private const string ConditionalEventDetailKey = "ConditionalEventDetail";
        private const string TimerEventDetailKey = "TimerEventDetail";
        private const string CancelEventDetailKey = "CancelEventDetail";
        private const string LinkEventDetailKey = "LinkEventDetail";
        private const string TerminateEventDetailKey = "TerminateEventDetail";
        private const string CompensateEventDetailKey = "CompensateEventDetail";
        private const string SignalEventDetailKey = "SignalEventDetail";
        private const string MultipleEventDetailKey = "MultipleEventDetail";
        /// <summary>
        /// One Go To tool serves reference tasks, reference sub-processes and link events; its
        /// caption is set to GoToTask, GoToSubProcess, GoToTarget or GoToSource each time it is
        /// added, and a click acts on refShape.
        /// </summary>
        private const string GoToRefenceKey = "GoToReference";

        /// <summary>
        /// Transform-to submenu; it is filled only for tasks and then holds the SubProcessEmbedded
        /// item, so a click on it raises SubProcessTypeToolClick with Embedded.
        /// </summary>
        private const string TrasformToMenuKey = "TransformTo";
        private const string AttachEventMenuKey = "AttachEvent";

        /// <summary>
        /// Attach-event items are plain buttons, unlike the event-detail state buttons, so their
        /// clicks raise AttachEventToolClick without any check-state test.
        /// </summary>
        private const string AttachMessageEventKey = "AttachMessageEvent";
        private const string AttachTimerEventKey = "AttachTimerEvent";
        private const string AttachErrorEventKey = "AttachErrorEvent";
        private const string AttachCancelEventKey = "AttachCancelEvent";
        private const string AttachCompensateEventKey = "AttachCompensateEvent";
        private const string AttachConditionalEventKey = "AttachConditionalEvent";
        private const string AttachSignalEventKey = "AttachSignalEvent";
        private const string AttachMultipleEventKey = "AttachMultipleEvent";
        /// <summary>
        /// Key of the root popup that the ShowContextMenu overloads fill and pass to ShowPopup.
        /// </summary>
        private const string ContextMenuKey = "ContextMenu";
        #endregion Fields - Constants

        #region Fields

        /// <summary>
        /// Diagram the toolbar manager is docked within; its Project, EditedDiagram,
        /// EditedSubProcess and its indexer by element id drive which items appear.
        /// </summary>
        private DiagramFlowChart diagram;

        /// <summary>
        /// Holds every tool exactly once by key; submenus and the root popup only add instances
        /// that point at these tools, so SharedProps changes such as captions, shortcuts, images
        /// and visibility show up wherever the tool appears.
        /// </summary>
        private UltraToolbarsManager contextMenuManager;

        /// <summary>
        /// Root popup, cleared and rebuilt before each display, so nothing added for one
        /// right-click survives into the next menu.
        /// </summary>
        private PopupMenuTool contextMenuTool;

        /// <summary>
        /// Submenu popups created once in Initialize; the builder helpers clear and refill their
        /// item lists before adding the submenu to the root popup.
        /// </summary>
        private PopupMenuTool loopTypeContextMenu;
        private PopupMenuTool taskTypeContextMenu;
        private PopupMenuTool subProcessContextMenu;
        private PopupMenuTool gatewayTypeContextMenu;
        private PopupMenuTool eventDetailMenu;
        private PopupMenuTool trasformToMenu;
        private PopupMenuTool attachEventMenu;

        /// <summary>
        /// Shape a GoToReference click navigates to; set while building task, reference sub-process
        /// and link-event menus and never cleared in this class, so it keeps the last value any
        /// build stored.
        /// </summary>
        private BaseShape refShape;
        /// <summary>
        /// Sent with a GoToParent click: the enclosing embedded sub-process id, or null when the
        /// parent of the edited sub-process is the diagram itself.
        /// </summary>
        private PrireNor.PM.BPMN.Object referenceElement;
        /// <summary>
        /// Id of the diagram that holds the edited sub-process; set together with referenceElement
        /// by the tab overload.
        /// </summary>
        private PrireNor.PM.BPMN.Object referenceDiagram;

        #endregion Fields

        #region Contructors

        public DiagramMenuManager(DiagramFlowChart diagram)
        {
            this.diagram = diagram;
            // Initialize is virtual and runs from the constructor, so an override executes before
            // a derived class's constructor body; the diagram field is already set by then, which
            // DockWithinContainer needs.
            this.Initialize();
        }

        #endregion Contructors

        #region Methods

        /// <summary>
        /// Shows the context menu.
        /// </summary>
        /// <param name="sourceControl">The source control.</param>
        /// <param name="shape">The shape.</param>
        public void ShowContextMenu(Control sourceControl, BaseShape shape)
        {
            //Disable events of the toolbars manager and contextmenumanager
            this.disableEvents();

            // Clear the menu items
            this.contextMenuTool.Tools.Clear();

            // Add the Edit text menu
            this.contextMenuTool.Tools.AddTool(EditTextKey);
            // Shortcut lives on SharedProps, so it is set back to F2 here; the tab overload sets
            // the same tool's shortcut to None.
            this.contextMenuTool.Tools[EditTextKey].SharedProps.Shortcut = Shortcut.F2;

            // Lanes and milestones get no Cut or Copy; they receive Remove further down instead.
            if ((!(shape is LaneShape)) && (!(shape is MilestoneShape)))
            {
                this.contextMenuTool.Tools.AddTool(CutKey);
                this.contextMenuTool.Tools.AddTool(CopyKey);
            }

            Project pp;
            // MoveToDiagram is offered for pools only, and only when the project holds diagrams
            // outside ProcessDiagrams. numOthers is Diagrams.Count minus ProcessDiagrams.Count:
            // with 5 diagrams and 3 process diagrams it is 2, enough in either branch.
            if (this.diagram != null && ((shape is PoolShape)))
            {
                pp = this.diagram.Project;
                int numSubProcess = pp.ProcessDiagrams.Count;
                int numOthers = pp.Diagrams.Count - numSubProcess;

                // With OnlyOneProcess set one other diagram suffices; otherwise at least two are
                // needed. Example: 4 diagrams and 3 process diagrams give numOthers 1, which shows
                // the item only when OnlyOneProcess is true.
                if (this.diagram.EditedDiagram.OnlyOneProcess)
                {
                    if (numOthers > 0)
                    {
                        this.contextMenuTool.Tools.AddTool(MoveToDiagramKey);
                    }
                }
                else
                {
                    if (numOthers > 1)
                        this.contextMenuTool.Tools.AddTool(MoveToDiagramKey);
                }
            }




            // Groups and annotations get no attachment item; every other shape can open
            // attachments with Ctrl+T.
            if ((!(shape is GroupShape)) && (!(shape is AnnotationShape)))
            {
                this.contextMenuTool.Tools.AddTool(AttachFileKey);
                this.contextMenuTool.Tools[AttachFileKey].SharedProps.Shortcut = Shortcut.CtrlT;
                // This caption replaces the Messages.AttachFile caption given in Initialize and,
                // being shared, stays on the tool for later menus.
                this.contextMenuTool.Tools[AttachFileKey].SharedProps.Caption = MenuStrings.Attachments;
            }

            // Type-specific items come after the common ones; only the first branch whose type
            // test matches runs, and a shape matching none of these tests gets no extra items
            // here.
            if (shape is TaskShape)
            {
                this.showMenuItems((TaskShape)shape);
            }
            else if (shape is SubProcessShape)
            {
                this.showMenuItems((SubProcessShape)shape);
            }
            else if (shape is GatewayShape)
            {
                this.showMenuItems((GatewayShape)shape);
            }
            else if (shape is EventShape)
            {
                this.showMenuItems((EventShape)shape);
            }
            else if ((shape is LaneShape) || (shape is MilestoneShape))
            {
                // Lanes and milestones get Remove, which reaches subscribers through ToolClick.
                this.contextMenuTool.Tools.AddTool(RemoveKey);
            }

            // Properties is skipped for artifacts except data objects. It is first in its group so
            // a separator precedes it, and its caption is reset because the diagram-background
            // overload may have set the shared caption to DiagramProperties.
            if (!(shape is ArtifactShape) || shape is DataObjectShape)
            {
                this.contextMenuTool.Tools.AddTool(PropertiesKey);
                this.contextMenuTool.Tools[PropertiesKey].InstanceProps.IsFirstInGroup = true;
                this.contextMenuTool.Tools[PropertiesKey].SharedProps.Caption = MenuStrings.ElementProperties;
            }

            // The handler is reattached before ShowPopup so clicks in the shown menu are
            // dispatched; the count test always passes here, since EditText is always added.
            this.enableEvents();
            // Show the contextmenu if there are options
            if (this.contextMenuTool.Tools.Count > 0)
            {
                this.contextMenuManager.ShowPopup(ContextMenuKey, sourceControl);
            }
        }

        /// <summary>
        /// Shows the context menu.
        /// </summary>
        /// <param name="sourceControl">The source control.</param>
        /// <param name="connectingShape">The connecting shape.</param>
        public void ShowContextMenu(Control sourceControl, ConnectingShape connectingShape)
        {
            //Disable events of the toolbars manager and contextmenumanager
            this.disableEvents();

            // Clear the menu items
            this.contextMenuTool.Tools.Clear();

            // Add the Edit text menu
            this.contextMenuTool.Tools.AddTool(EditTextKey);
            // Connectors always get EditText, Cut, Copy and AttachFile whatever their type; the
            // shared shortcuts and caption are reset for the same reason as in the shape overload.
            this.contextMenuTool.Tools[EditTextKey].SharedProps.Shortcut = Shortcut.F2;
            this.contextMenuTool.Tools.AddTool(CutKey);
            this.contextMenuTool.Tools.AddTool(CopyKey);
            this.contextMenuTool.Tools.AddTool(AttachFileKey);
            this.contextMenuTool.Tools[AttachFileKey].SharedProps.Shortcut = Shortcut.CtrlT;
            this.contextMenuTool.Tools[AttachFileKey].SharedProps.Caption = MenuStrings.Attachments;

            // connectingShape is cast to Line to reach its end points, so it must be a Line at
            // runtime. An end whose DockedElement is missing or not a BaseShape yields null, which
            // rules out Reverse below.
            BaseShape startShape = ((Line)connectingShape).Start.DockedElement as BaseShape;
            BaseShape endShape = ((Line)connectingShape).End.DockedElement as BaseShape;

            if (startShape != null && endShape != null)
            {
                if (connectingShape.BpmnConnectingObjectType == ConnectingObjectType.SequenceFlow)
                {
                    // A sequence flow can be reversed unless it leaves a start event or enters an
                    // end event. Example: Task to EndEvent shows no Reverse item; Task to a
                    // gateway does.
                    if (!(startShape.BpmnElement is StartEvent) &&
                        !(endShape.BpmnElement is EndEvent))
                    {
                        this.contextMenuTool.Tools.AddTool(ReverseConnectorKey);
                    }
                }
                else if (connectingShape.BpmnConnectingObjectType == ConnectingObjectType.Association)
                {
                    // Associations are reversible only between an activity and a data object, in
                    // either direction; other associations and any other connector type get no
                    // Reverse item.
                    if ((startShape is ActivityShape && endShape is DataObjectShape) ||
                        (startShape is DataObjectShape && endShape is ActivityShape))
                    {
                        this.contextMenuTool.Tools.AddTool(ReverseConnectorKey);
                    }
                }
            }

            // Event connectors take their Properties item from showMenuItems instead, which adds
            // it only for triggers that are neither Multiple nor Compensate.
            if (!(connectingShape is ConnectingEventShape))
            {
                this.contextMenuTool.Tools.AddTool(PropertiesKey);
                this.contextMenuTool.Tools[PropertiesKey].InstanceProps.IsFirstInGroup = true;
                this.contextMenuTool.Tools[PropertiesKey].SharedProps.Caption = MenuStrings.ElementProperties;
            }

            if (connectingShape is ConnectingEventShape)
            {
                this.showMenuItems((ConnectingEventShape)connectingShape);
            }

            this.enableEvents();
            //Show the contextmenu if there are options
            if (this.contextMenuTool.Tools.Count > 0)
            {
                this.contextMenuManager.ShowPopup(ContextMenuKey, sourceControl);
            }
        }

        /// <summary>
        /// Shows the context menu.
        /// </summary>
        /// <param name="sourceControl">The source control.</param>
        /// <param name="diagram">The diagram.</param>
        public void ShowContextMenu(Control sourceControl, BusinessProcessDiagram diagram)
        {
            //Disable events of the toolbars manager and contextmenumanager
            this.disableEvents();

            // Clear the menu items
            this.contextMenuTool.Tools.Clear();

            // Paste appears only when DiagramFlowChart reports paste data present; no other
            // overload adds it.
            if (this.diagram != null && DiagramFlowChart.IsPasteDataPresent)
            {
                this.contextMenuTool.Tools.AddTool(PasteKey);
            }

            // Pool properties belong to the top-level diagram, so they are offered only while no
            // sub-process is being edited.
            if (this.diagram.EditedSubProcess == null)
            {
                this.contextMenuTool.Tools.AddTool(PoolPropertiesKey);
            }

            // The shared Properties caption reads DiagramProperties on the top-level diagram and
            // ElementProperties inside an edited sub-process; the shape and connector paths set it
            // back to ElementProperties before showing.
            this.contextMenuTool.Tools.AddTool(PropertiesKey);
            this.contextMenuTool.Tools[PropertiesKey].InstanceProps.IsFirstInGroup = true;
            if (this.diagram.EditedSubProcess == null)
            {
                this.contextMenuTool.Tools[PropertiesKey].SharedProps.Caption = MenuStrings.DiagramProperties;
            }
            else
            {
                this.contextMenuTool.Tools[PropertiesKey].SharedProps.Caption = MenuStrings.ElementProperties;
            }

            this.enableEvents();
            //Show the contextmenu if there are options
            if (this.contextMenuTool.Tools.Count > 0)
            {
                this.contextMenuManager.ShowPopup(ContextMenuKey, sourceControl);
            }
        }

        /// <summary>
        /// Shows the context menu.
        /// </summary>
        /// <param name="sourceControl">The source control.</param>
        /// <param name="diagramTab">The diagram tab.</param>
        /// <param name="currentProject">The current project.</param>
        public void ShowContextMenu(Control sourceControl, TabItem diagramTab, Project currentProject)
        {
            // Clear the menu items
            this.contextMenuTool.Tools.Clear();

            this.contextMenuTool.Tools.AddTool(EditTextKey);
            // The tab menu shows no F2 shortcut; since Shortcut is shared, it stays None until a
            // shape or connector menu sets F2 again.
            this.contextMenuTool.Tools[EditTextKey].SharedProps.Shortcut = Shortcut.None;

            // Tabs whose AttachedControl is not a DiagramFlowChart get only EditText.
            DiagramFlowChart fc = diagramTab.AttachedControl as DiagramFlowChart;
            if (fc != null)
            {
                if (fc.EditedSubProcess == null)
                {
                    // Remove needs at least two diagrams: numOthers + numSubProcess equals
                    // Diagrams.Count, so a project with a single diagram shows no Remove, while
                    // one with two diagrams does.
                    int numSubProcess = currentProject.ProcessDiagrams.Count;
                    int numOthers = currentProject.Diagrams.Count - numSubProcess;

                    if (numOthers + numSubProcess > 1)
                        this.contextMenuTool.Tools.AddTool(RemoveKey);
                }
                else
                {
                    // Tabs editing a sub-process get Close rather than Remove.
                    this.contextMenuTool.Tools.AddTool(CloseKey);
                }
            }
            // No event detach or count test here: EditText is always present, so the popup always
            // opens.
            this.contextMenuManager.ShowPopup(ContextMenuKey, sourceControl);
        }

        /// <summary>
        /// Shows the context menu.
        /// </summary>
        /// <param name="sourceControl">The source control.</param>
        /// <param name="diagramTab">The diagram tab.</param>
        public void ShowContextMenu(Control sourceControl, TabItem diagramTab)
        {
            // Clear the menu items
            this.contextMenuTool.Tools.Clear();
            // Only tabs editing a sub-process get items; for other tabs the root stays empty and
            // the count test below keeps the popup closed.
            DiagramFlowChart dia = diagramTab.AttachedControl as DiagramFlowChart;
            if ((dia != null) && (dia.EditedSubProcess != null))
            {
                if (dia.EditedSubProcess != null)
                {
                    // Finds the embedded sub-process that encloses the edited one, which decides
                    // where GoToParent lands.
                    EmbeddedSubProcess parentSubProcess = dia.EditedDiagram.GetParentSubProcess(dia.EditedSubProcess);
                    if (parentSubProcess != null)
                    {
                        // Nested case: the GoToParent click will carry the enclosing sub-process
                        // id together with the diagram id.
                        this.referenceElement = parentSubProcess.Id;
                        this.referenceDiagram = dia.EditedDiagram.Id;
                    }
                    else
                    {
                        // Top-level sub-process: referenceElement is set to null so an id left by
                        // an earlier nested tab is not reused, and GoToParent targets the diagram
                        // alone.
                        this.referenceDiagram = dia.EditedDiagram.Id;
                        this.referenceElement = null;
                    }
                }

                // GoToParent is added only right after the ids above are stored, so its click
                // always carries the ids of the tab whose menu was opened.
                this.contextMenuTool.Tools.AddTool(GoToParentKey);
                this.contextMenuTool.Tools.AddTool(CloseKey);
            }

            //Show the contextmenu if there are options
            if (this.contextMenuTool.Tools.Count > 0)
            {
                this.contextMenuManager.ShowPopup(ContextMenuKey, sourceControl);
            }
        }

        /// <summary>
        /// Shows the context menu.
        /// </summary>
        /// <param name="sourceControl">The source control.</param>
        /// <param name="elements">The elements.</param>
        public void ShowContextMenu(Control sourceControl, Elements elements)
        {
            // An empty selection returns before the root popup is cleared, so the popup keeps its
            // old items and nothing is shown.
            if (elements.Count == 0)
            {
                return;
            }

            // Clear the menu items
            this.contextMenuTool.Tools.Clear();

            // A multi-selection offers only Cut and Copy; both reach subscribers through
            // ToolClick.
            this.contextMenuTool.Tools.AddTool(CutKey);
            this.contextMenuTool.Tools.AddTool(CopyKey);

            this.contextMenuManager.ShowPopup(ContextMenuKey, sourceControl);
        }
        #endregion Methods

        #region Methods - private

        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected virtual void Initialize()
        {
            // Every tool is added to contextMenuManager.Tools under its key here, before any
            // AddTool call names it, because AddTool places an instance of a tool the manager
            // already holds.
            this.contextMenuManager = new UltraToolbarsManager();
            this.contextMenuManager.Style = ToolbarStyle.Office2007;

            // The single ToolClick subscription that disableEvents and enableEvents later remove
            // and restore.
            this.contextMenuManager.ToolClick += this.contextMenuManager_ToolClick;
            // Attaches the manager to the diagram control, which is why the diagram field must be
            // set before Initialize runs.
            this.contextMenuManager.DockWithinContainer = diagram;
            // Delay in milliseconds, 2000 here, before a personalized menu expands to show all its
            // items.
            this.contextMenuManager.ShowFullMenusDelay = 2000;

            // Root popup; tearaway is off so the menu cannot be dragged off as a floating window,
            // and tooltips are on for its items.
            this.contextMenuTool = new PopupMenuTool(ContextMenuKey);
            this.contextMenuTool.AllowTearaway = false;
            this.contextMenuTool.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            this.contextMenuManager.Tools.Add(this.contextMenuTool);

            this.contextMenuManager.ShowToolTips = true;

            // Define the MenuItems
            ButtonTool buttonTool;
            // State buttons carry a check mark, used for toggles such as IsATransaction, IsAdHoc,
            // IsThrow and ShowMarker and for the loop and event-detail choices.
            StateButtonTool stateButtonTool;

            // Add the Edit text menu
            buttonTool = new ButtonTool(EditTextKey);
            buttonTool.SharedProps.Caption = MenuStrings.EditText;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.EditText;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_EditText;
            this.contextMenuManager.Tools.Add(buttonTool);

            // Starting caption only; ShowContextMenu replaces it with MenuStrings.Attachments when
            // the item is shown.
            buttonTool = new ButtonTool(AttachFileKey);
            buttonTool.SharedProps.Caption = Messages.AttachFile;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.paperclip;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_Attachment;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(MoveToDiagramKey);
            buttonTool.SharedProps.Caption = MenuStrings.MoveToDiagram;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.MoveToDiagram;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_MoveToDiagram;
            this.contextMenuManager.Tools.Add(buttonTool);


            buttonTool = new ButtonTool(EditSubProcessKey);
            buttonTool.SharedProps.Caption = MenuStrings.EditSubProcess;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Edit;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_SubProcess;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(GoToRefenceKey);
            buttonTool.SharedProps.Caption = MenuStrings.GoToTask;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.GoToReference_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            // ExpandCollapse starts as Expand; the sub-process builder switches caption, image and
            // tooltip to Collapse for expanded shapes.
            buttonTool = new ButtonTool(ExpandCollapseKey);
            buttonTool.SharedProps.Caption = MenuStrings.Expand;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Expand_24;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_Expand;
            this.contextMenuManager.Tools.Add(buttonTool);

            // Toggle whose check mark is set from SubProcess.IsATransaction on each build; its
            // click is only forwarded through ToolClick.
            stateButtonTool = new StateButtonTool(IsATransactionKey);
            stateButtonTool.SharedProps.Caption = MenuStrings.IsATransaction;
            stateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Is_A_Transaction_24;
            stateButtonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_IsAtransaction;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(IsAdHocKey);
            stateButtonTool.SharedProps.Caption = MenuStrings.IsAdHoc;
            stateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.AdHoc_Marker_24;
            stateButtonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_IsAdHoc;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            buttonTool = new ButtonTool(RemoveKey);
            buttonTool.SharedProps.Caption = MenuStrings.Remove;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Remove;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_Remove;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(ReverseConnectorKey);
            buttonTool.SharedProps.Caption = MenuStrings.ReverseConnector;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Reverse_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(PoolPropertiesKey);
            buttonTool.SharedProps.Caption = MenuStrings.PoolProperties;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Properties;
            buttonTool.SharedProps.ToolTipText =TooltipInformation.Tooltip_Properties;
            this.contextMenuManager.Tools.Add(buttonTool);

            // F4 is the Properties shortcut on every menu; its caption is overwritten per menu.
            buttonTool = new ButtonTool(PropertiesKey);
            buttonTool.SharedProps.Caption = MenuStrings.ElementProperties;
            buttonTool.SharedProps.Shortcut = Shortcut.F4;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Properties;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_Properties;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(CloseKey);
            buttonTool.SharedProps.Caption = MenuStrings.Close;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.CloseDocument_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(GoToParentKey);
            buttonTool.SharedProps.Caption = MenuStrings.GoToParent;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Card_Previous;
            this.contextMenuManager.Tools.Add(buttonTool);

            // Shared IsThrow toggle for intermediate message, multiple and signal events; its
            // image is replaced to match the trigger each time it is shown.
            stateButtonTool = new StateButtonTool(IsThrow);
            stateButtonTool.SharedProps.Caption = MenuStrings.IsThrow;
            stateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = PrireNor.PM.Resources.General.ShapeTypeImages.Intermediate_Event_Throw_Signal_24;
            stateButtonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_IsThrow;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            buttonTool = new ButtonTool(CutKey);
            buttonTool.SharedProps.Caption = MenuStrings.Cut;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Cut;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_Cut;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(CopyKey);
            buttonTool.SharedProps.Caption = MenuStrings.Copy;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Copy;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_Copy;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(PasteKey);
            buttonTool.SharedProps.Caption = MenuStrings.Paste;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Paste;
            buttonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_Paste;
            this.contextMenuManager.Tools.Add(buttonTool);

            // Marker toggle for data-based gateways; its check is copied from
            // DataBasedGateway.MarkerVisible on each build.
            stateButtonTool = new StateButtonTool(ShowMarkerKey);
            stateButtonTool.SharedProps.Caption = MenuStrings.ShowMarker;
            stateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = PrireNor.PM.Resources.General.ShapeTypeImages.Gateway_Data_Based_Marker_24;
            stateButtonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_ShowMarker;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            //Loop Type
            stateButtonTool = new StateButtonTool(NoneLoopKey);
            // Loop choices are state buttons so the current loop type can be shown checked.
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.NoneLoop;
            stateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Blank_24;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(StandardLoopKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.StandardLoop;
            stateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.Standard_Loop_24;
            stateButtonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_StandardLoopType;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(MultiInstanceLoopKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.MultiInstanceLoop;
            stateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = Images.MultiInstance_Loop_24;
            stateButtonTool.SharedProps.ToolTipText = TooltipInformation.Tooltip_MultiLoopType;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            // Task Type
            buttonTool = new ButtonTool(TaskNoneKey);
            // Task-type choices are plain buttons: the current type is left out of the submenu
            // rather than shown checked.
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Task_None;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Task_None_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(TaskServiceKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Task_Service;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Task_Service_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(TaskReceiveKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Task_Receive;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Task_Receive_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(TaskSendKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Task_Send;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Task_Send_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(TaskUserKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Task_User;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Task_User_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(TaskScriptKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Task_Script;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Task_Script_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(TaskManualKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Task_Manual;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Task_Manual_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(TaskReferenceKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Task_Reference;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Task_Reference_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            //Sub Process Type
            buttonTool = new ButtonTool(SubProcessEmbeddedKey);
            // The Embedded item doubles as the Transform To entry for tasks; its caption is
            // swapped between ShapeTypeStrings.SubProcess_Embedded and MenuStrings.Embedded by the
            // menu that uses it.
            buttonTool.SharedProps.Caption = ShapeTypeStrings.SubProcess_Embedded;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.SubProcess_Embedded_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(SubProcessReusableKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.SubProcess_Reusable;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.SubProcess_Reusable_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(SubProcessReferenceKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.SubProcess_Reference;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.SubProcess_Reference_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            //Gateway Types
            buttonTool = new ButtonTool(GatewayDataBasedKey);
            // DataBased and EventBased are exclusive-gateway variants while the other three are
            // gateway types of their own, a split contextMenuManager_ToolClick keeps when building
            // GatewayTypeEventArgs.
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Gateway_DataBased;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Gateway_Data_Based_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(GatewayEventBasedKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Gateway_EventBased;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Gateway_Event_Based_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(GatewayInclusiveKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Gateway_Inclusive;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Gateway_Inclusive_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(GatewayComplexKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Gateway_Complex;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Gateway_Complex_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(GatewayParallelKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Gateway_Parallell;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Gateway_Parallel_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            // Event Details Type
            stateButtonTool = new StateButtonTool(NoneEventDetailKey);
            // Event-detail state buttons get no image here; the event and connector builders set
            // the start, intermediate or end image each time they are shown.
            stateButtonTool.SharedProps.Caption= ShapeTypeStrings.Event_None;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(ErrorEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Error;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(MessageEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Message;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(ConditionalEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Conditional;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(TimerEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Timer;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(CancelEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Cancel;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(LinkEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Link;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(TerminateEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Terminate;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(CompensateEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Compensate;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(SignalEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Signal;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            stateButtonTool = new StateButtonTool(MultipleEventDetailKey);
            stateButtonTool.SharedProps.Caption = ShapeTypeStrings.Event_Multiple;
            this.contextMenuManager.Tools.Add(stateButtonTool);

            //Attach Event SubMenu
            buttonTool = new ButtonTool(AttachMessageEventKey);
            // Attach-event items use fixed intermediate-event images, unlike the event-detail
            // items whose images change per menu.
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Event_Message;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Message_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(AttachTimerEventKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Event_Timer;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Timer_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(AttachErrorEventKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Event_Error;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Error_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(AttachCancelEventKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Event_Cancel;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Cancel_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(AttachCompensateEventKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Event_Compensate;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Compensate_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(AttachConditionalEventKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Event_Conditional;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Conditional_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(AttachSignalEventKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Event_Signal;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Signal_24;
            this.contextMenuManager.Tools.Add(buttonTool);

            buttonTool = new ButtonTool(AttachMultipleEventKey);
            buttonTool.SharedProps.Caption = ShapeTypeStrings.Event_Multiple;
            buttonTool.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Multiple_24;
            this.contextMenuManager.Tools.Add(buttonTool);


            // Submenus are registered like any tool so the root popup can add them by key; their
            // item lists are filled later by the builder helpers.
            this.loopTypeContextMenu = new PopupMenuTool(LoopTypeSubMenuKey);
            this.loopTypeContextMenu.SharedProps.Caption = ShapeTypeStrings.LoopType;
            this.loopTypeContextMenu.SharedProps.AppearancesSmall.Appearance.Image = Images.Standard_Loop_24;
            this.loopTypeContextMenu.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            this.loopTypeContextMenu.SharedProps.ToolTipText = TooltipInformation.Tooltip_LoopType;
            this.contextMenuManager.Tools.Add(this.loopTypeContextMenu);

            this.taskTypeContextMenu = new PopupMenuTool(TaskTypeSubMenuKey);
            this.taskTypeContextMenu.SharedProps.Caption = MenuStrings.TaskType;
            this.taskTypeContextMenu.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Task_None_24;
            this.taskTypeContextMenu.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            this.contextMenuManager.Tools.Add(this.taskTypeContextMenu);

            this.subProcessContextMenu = new PopupMenuTool(SubProcessTypeSubMenuKey);
            this.subProcessContextMenu.SharedProps.Caption = MenuStrings.SubProcessType;
            this.subProcessContextMenu.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.SubProcess_24;
            this.subProcessContextMenu.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            this.contextMenuManager.Tools.Add(this.subProcessContextMenu);

            this.gatewayTypeContextMenu = new PopupMenuTool(GatewayTypeSubMenuKey);
            this.gatewayTypeContextMenu.SharedProps.Caption = MenuStrings.GatewayType;
            this.gatewayTypeContextMenu.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Gateway_Data_Based_24;
            this.gatewayTypeContextMenu.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            this.contextMenuManager.Tools.Add(this.gatewayTypeContextMenu);

            // No image here: the builder for the clicked event sets this submenu's caption
            // (Trigger or Result) and its image.
            this.eventDetailMenu = new PopupMenuTool(EventDetailSubMenuKey);
            this.eventDetailMenu.SharedProps.Caption = MenuStrings.EventDetail;
            this.eventDetailMenu.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            this.contextMenuManager.Tools.Add(this.eventDetailMenu);

            this.trasformToMenu = new PopupMenuTool(TrasformToMenuKey);
            this.trasformToMenu.SharedProps.Caption = MenuStrings.TrasformTo;
            this.trasformToMenu.SharedProps.AppearancesSmall.Appearance.Image = Images.Transform_24;
            this.trasformToMenu.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            this.trasformToMenu.SharedProps.ToolTipText = TooltipInformation.Tooltip_Transform;
            this.contextMenuManager.Tools.Add(this.trasformToMenu);

            this.attachEventMenu = new PopupMenuTool(AttachEventMenuKey);
            this.attachEventMenu.SharedProps.Caption = MenuStrings.AttachEvent;
            this.attachEventMenu.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_24;
            this.attachEventMenu.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            this.contextMenuManager.Tools.Add(this.attachEventMenu);
        }

        /// <summary>
        /// Dispatches clicks from any popup the manager shows; the key alone picks the event, and
        /// the only state read is refShape, referenceDiagram and referenceElement written by
        /// earlier builds.
        /// </summary>
        private void contextMenuManager_ToolClick(object sender, ToolClickEventArgs args)
        {
            StateButtonTool menuItemTool;

            switch (args.Tool.Key)
            {
                // Loop Type
                case NoneLoopKey:
                    this.OnLoopTypeToolClick(new LoopTypeEventArgs(LoopType.None));
                    break;

                case StandardLoopKey:
                    this.OnLoopTypeToolClick(new LoopTypeEventArgs(LoopType.Standard));
                    break;

                case MultiInstanceLoopKey:
                    this.OnLoopTypeToolClick(new LoopTypeEventArgs(LoopType.MultiInstance)); 
                    break;

                // Task Type
                case TaskNoneKey:
                    this.OnTaskTypeToolClick(new TaskTypeEventArgs(TaskType.None));
                    break;

                case TaskServiceKey:
                    this.OnTaskTypeToolClick(new TaskTypeEventArgs(TaskType.Service));
                    break;

                case TaskReceiveKey:
                    this.OnTaskTypeToolClick(new TaskTypeEventArgs(TaskType.Receive));
                    break;

                case TaskSendKey:
                    this.OnTaskTypeToolClick(new TaskTypeEventArgs(TaskType.Send));
                    break;

                case TaskUserKey:
                    this.OnTaskTypeToolClick(new TaskTypeEventArgs(TaskType.User));
                    break;

                case TaskScriptKey:
                    this.OnTaskTypeToolClick(new TaskTypeEventArgs(TaskType.Script));
                    break;

                case TaskManualKey:
                    this.OnTaskTypeToolClick(new TaskTypeEventArgs(TaskType.Manual));
                    break;

                case TaskReferenceKey:
                    this.OnTaskTypeToolClick(new TaskTypeEventArgs(TaskType.Reference));
                    break;

                // Sub Process Type
                case SubProcessEmbeddedKey:
                    // SubProcessEmbeddedKey also sits in the Transform To menu for tasks, so both
                    // paths raise the same Embedded event.
                    this.OnSubProcessTypeToolClick(new SubProcessTypeEventArgs(SubProcessType.Embedded));
                    break;

                case SubProcessReusableKey:
                    this.OnSubProcessTypeToolClick(new SubProcessTypeEventArgs(SubProcessType.Reusable));
                    break;

                case SubProcessReferenceKey:
                    this.OnSubProcessTypeToolClick(new SubProcessTypeEventArgs(SubProcessType.Reference));
                    break;

                // Carries the ids the tab overload stored just before adding GoToParent.
                case GoToParentKey:
                    GraphicalElementEventArgs args2 = new GraphicalElementEventArgs();
                    args2.DiagramId = this.referenceDiagram;
                    args2.SubProcessId = this.referenceElement;
                    this.OnGoToParentToolClick(args2);
                    break;

                // Gateway Type
                case GatewayDataBasedKey:
                    // Data-based and event-based send an ExclusiveType; inclusive, complex and
                    // parallel send a GatewayType, using the two constructor forms of
                    // GatewayTypeEventArgs.
                    this.OnGatewayTypeToolClick(new GatewayTypeEventArgs(ExclusiveType.DataBased));
                    break;

                case GatewayEventBasedKey:
                    this.OnGatewayTypeToolClick(new GatewayTypeEventArgs(ExclusiveType.EventBased));
                    break;

                case GatewayInclusiveKey:
                    this.OnGatewayTypeToolClick(new GatewayTypeEventArgs(GatewayType.Inclusive));
                    break;

                case GatewayComplexKey:
                    this.OnGatewayTypeToolClick(new GatewayTypeEventArgs(GatewayType.Complex));
                    break;

                case GatewayParallelKey:
                    this.OnGatewayTypeToolClick(new GatewayTypeEventArgs(GatewayType.Parallel));
                    break;

                // Events details
                case NoneEventDetailKey:
                    // Clicking a state button toggles it, and only a click that leaves it checked
                    // raises the event; setState unchecks every detail while building, so choosing
                    // an item normally checks it and raises EventDetailToolClick.
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.None));
                    }
                    break;

                case ErrorEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Error));
                    }
                    break;

                case MessageEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Message));
                    }
                    break;

                case ConditionalEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Conditional));
                    }
                    break;

                case TimerEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Timer));
                    }
                    break;

                case CancelEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Cancel));
                    }
                    break;

                case LinkEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Link));
                    }
                    break;

                case TerminateEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Terminate));
                    }
                    break;

                case CompensateEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Compensate));
                    }
                    break;

                case SignalEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Signal));
                    }
                    break;

                case MultipleEventDetailKey:
                    menuItemTool = (StateButtonTool)args.Tool;
                    if (menuItemTool.Checked == true)
                    {
                        this.OnEventDetailToolClick(new EventDetailEventArgs(EventDetailType.Multiple));
                    }
                    break;

                // Attach Event SubMenu
                case AttachMessageEventKey:
                    // Attach items are plain buttons, so every click raises AttachEventToolClick
                    // with the chosen detail type.
                    this.OnAttachEventToolClick(new EventDetailEventArgs(EventDetailType.Message));
                    break;

                case AttachTimerEventKey:
                    this.OnAttachEventToolClick(new EventDetailEventArgs(EventDetailType.Timer));
                    break;

                case AttachErrorEventKey:
                    this.OnAttachEventToolClick(new EventDetailEventArgs(EventDetailType.Error));
                    break;
                case AttachCancelEventKey:
                    this.OnAttachEventToolClick(new EventDetailEventArgs(EventDetailType.Cancel));
                    break;
                case AttachCompensateEventKey:
                    this.OnAttachEventToolClick(new EventDetailEventArgs(EventDetailType.Compensate));
                    break;

                case AttachConditionalEventKey:
                    this.OnAttachEventToolClick(new EventDetailEventArgs(EventDetailType.Conditional));
                    break;

                case AttachSignalEventKey:
                    this.OnAttachEventToolClick(new EventDetailEventArgs(EventDetailType.Signal));
                    break;

                case AttachMultipleEventKey:
                    this.OnAttachEventToolClick(new EventDetailEventArgs(EventDetailType.Multiple));
                    break;

                // Go To Reference
                case GoToRefenceKey:
                    // refShape comes from the most recent build that stored one; the null test
                    // skips the event when no shape is stored.
                    if (this.refShape != null)
                    {
                        this.OnGoToReferenceToolClick(new ShapeEventArgs(this.refShape));
                    }
                    break;

                // Every other key, including the public command keys and the submenu keys, goes to
                // ToolClick with the original args.
                default:
                    this.OnToolClick(args);
                    break;
            }
        }

        /// <summary>
        /// Prepares the shared event-detail buttons for the menu being built: all unchecked and
        /// visible, then one hidden by how many details the event has. No details hides None; one
        /// detail hides the item of its type; more than one hides Multiple. Example: a trigger with
        /// Message and Timer details has count 2, so Multiple is hidden. Callers add the items to
        /// the submenu themselves.
        /// </summary>
        private void setState(List<EventDetail> eventDetails)
        {
            // Clear the check state
            (((StateButtonTool) contextMenuManager.Tools[NoneEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[ErrorEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[MessageEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[ConditionalEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[TimerEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[CancelEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[LinkEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[TerminateEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[CompensateEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[SignalEventDetailKey])).Checked = false;
            (((StateButtonTool) contextMenuManager.Tools[MultipleEventDetailKey])).Checked = false;

            // Put all the Event Detail Types visibles in case no detail types have been selected
            (((StateButtonTool) contextMenuManager.Tools[NoneEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[ErrorEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[MessageEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[ConditionalEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[TimerEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[CancelEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[LinkEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[TerminateEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[CompensateEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[SignalEventDetailKey])).SharedProps.Visible = true;
            (((StateButtonTool)contextMenuManager.Tools[MultipleEventDetailKey])).SharedProps.Visible = true;

            // Hide the current detail type
            if (eventDetails.Count == 0)
            {
                (((StateButtonTool)contextMenuManager.Tools[NoneEventDetailKey])).SharedProps.Visible = false;
            }
            else if (eventDetails.Count == 1)
            {
                // Single-detail case: a type with no case here, None or Multiple included, hides
                // nothing.
                EventDetail eventDetail = eventDetails[0];
                switch (eventDetail.EventDetailType)
                {
                    case EventDetailType.Message:
                        (((StateButtonTool) contextMenuManager.Tools[MessageEventDetailKey])).SharedProps.Visible = false;
                        break;

                    case EventDetailType.Timer:
                        (((StateButtonTool) contextMenuManager.Tools[TimerEventDetailKey])).SharedProps.Visible = false;
                        break;

                    case EventDetailType.Error:
                        (((StateButtonTool) contextMenuManager.Tools[ErrorEventDetailKey])).SharedProps.Visible = false;
                        break;

                    case EventDetailType.Cancel:
                        (((StateButtonTool) contextMenuManager.Tools[CancelEventDetailKey])).SharedProps.Visible = false;
                        break;

                    case EventDetailType.Conditional:
                        (((StateButtonTool) contextMenuManager.Tools[ConditionalEventDetailKey])).SharedProps.Visible = false;
                        break;

                    case EventDetailType.Link:
                        (((StateButtonTool) contextMenuManager.Tools[LinkEventDetailKey])).SharedProps.Visible = false;
                        break;

                    case EventDetailType.Signal:
                        (((StateButtonTool) contextMenuManager.Tools[SignalEventDetailKey])).SharedProps.Visible = false;
                        break;

                    case EventDetailType.Compensate:
                        (((StateButtonTool) contextMenuManager.Tools[CompensateEventDetailKey])).SharedProps.Visible = false;
                        break;

                    case EventDetailType.Terminate:
                        (((StateButtonTool) contextMenuManager.Tools[TerminateEventDetailKey])).SharedProps.Visible = false;
                        break;
                    
                }
            }
            else
            {
                (((StateButtonTool) contextMenuManager.Tools[MultipleEventDetailKey])).SharedProps.Visible = false;
            }
        }

        /// <summary>
        /// Adds the Attach Event submenu for tasks and sub-processes, refilling its items each
        /// time.
        /// </summary>
        private void showAttachEventMenuItems(ActivityShape activityShape)
        {
            // Compensation activities get no attach-event submenu at all.
            if (!activityShape.IsForCompensation)
            {
                this.attachEventMenu.Tools.Clear();
                this.attachEventMenu.Tools.AddTool(AttachMessageEventKey);
                this.attachEventMenu.Tools.AddTool(AttachTimerEventKey);
                this.attachEventMenu.Tools.AddTool(AttachErrorEventKey);
                // Cancel is offered only on sub-processes marked as transactions. Example: a task
                // gets seven items, a transaction sub-process eight.
                if (activityShape is SubProcessShape && ((SubProcess)activityShape.BpmnElement).IsATransaction)
                {
                    this.attachEventMenu.Tools.AddTool(AttachCancelEventKey);
                }
                this.attachEventMenu.Tools.AddTool(AttachCompensateEventKey);
                this.attachEventMenu.Tools.AddTool(AttachConditionalEventKey);
                this.attachEventMenu.Tools.AddTool(AttachSignalEventKey);
                this.attachEventMenu.Tools.AddTool(AttachMultipleEventKey);

                // The submenu is added to the root only when it was filled above.
                this.contextMenuTool.Tools.AddTool(AttachEventMenuKey);
            }
        }

        #region Show Element Type Menu

        /// <summary>
        /// Checks the item matching the activity's loop type, fills the Loop Type submenu with all
        /// three choices and adds it with a separator. Nothing is added when the shape's element is
        /// not an Activity.
        /// </summary>
        private void showLoopTypeMenuItems(ActivityShape activityShape)
        {
            Activity activity = activityShape.BpmnElement as Activity;
            if (activity != null)
            {
                //Clear the check state
                ((StateButtonTool)this.contextMenuManager.Tools[NoneLoopKey]).Checked = false;
                ((StateButtonTool)this.contextMenuManager.Tools[StandardLoopKey]).Checked = false;
                ((StateButtonTool)this.contextMenuManager.Tools[MultiInstanceLoopKey]).Checked = false;

                // A loop type outside these three leaves every loop item unchecked.
                switch (activity.LoopType)
                {
                    case LoopType.None:
                        ((StateButtonTool)this.contextMenuManager.Tools[NoneLoopKey]).Checked = true;
                        break;

                    case LoopType.Standard:
                        ((StateButtonTool)this.contextMenuManager.Tools[StandardLoopKey]).Checked = true;
                        break;

                    case LoopType.MultiInstance:
                        ((StateButtonTool)this.contextMenuManager.Tools[MultiInstanceLoopKey]).Checked = true;
                        break;
                }

                // All three items stay listed, unlike the task and gateway submenus which drop the
                // current choice; here the check mark shows the current one.
                this.loopTypeContextMenu.Tools.Clear();
                this.loopTypeContextMenu.Tools.AddTool(NoneLoopKey);
                this.loopTypeContextMenu.Tools.AddTool(StandardLoopKey);
                this.loopTypeContextMenu.Tools.AddTool(MultiInstanceLoopKey);

                this.contextMenuTool.Tools.AddTool(LoopTypeSubMenuKey);
                this.contextMenuTool.Tools[LoopTypeSubMenuKey].InstanceProps.IsFirstInGroup = true;
            }
        }

        /// <summary>
        /// Items for an intermediate event on a connector: a Trigger submenu listing the types
        /// other than the current one, plus Properties unless the trigger is Multiple. A Compensate
        /// trigger adds neither, and the caller adds no Properties for event connectors either.
        /// </summary>
        private void showMenuItems(ConnectingEventShape connectorEvent)
        {
            IntermediateEvent evnt = connectorEvent.BpmnEvent;
            EventDetailType detailType = evnt.Trigger.EventDetailType;
            if (detailType != EventDetailType.Compensate)
            {
                // When the connector starts at a sub-process, that sub-process decides whether
                // Cancel may be offered: only transaction sub-processes get it.
                SubProcessShape spShape = ((Line)connectorEvent).Start.DockedElement as SubProcessShape;

                // Show all Event Details SubMenu
                this.eventDetailMenu.Tools.Clear();
                this.eventDetailMenu.SharedProps.Caption = MenuStrings.Trigger;
                this.eventDetailMenu.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_24;
                // Images are reset to intermediate variants because the same tools may still carry
                // start or end images from an event-shape menu.
                this.contextMenuManager.Tools[MessageEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Message_24;
                this.contextMenuManager.Tools[TimerEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Timer_24;
                this.contextMenuManager.Tools[ErrorEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Error_24;
                this.contextMenuManager.Tools[CancelEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Cancel_24;
                this.contextMenuManager.Tools[ConditionalEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Conditional_24;
                this.contextMenuManager.Tools[SignalEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Signal_24;
                this.contextMenuManager.Tools[MultipleEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Multiple_24;


                // A type is listed only if it differs from the current one. Example: a Timer
                // trigger on a connector from a transaction sub-process gives Message, Error,
                // Cancel, Conditional, Signal, Multiple. None, Link, Terminate and Compensate are
                // never listed here.
                if (detailType != EventDetailType.Message)
                    this.eventDetailMenu.Tools.AddTool(MessageEventDetailKey);
                if (detailType != EventDetailType.Timer)
                    this.eventDetailMenu.Tools.AddTool(TimerEventDetailKey);
                if (detailType != EventDetailType.Error)
                    this.eventDetailMenu.Tools.AddTool(ErrorEventDetailKey);
                if (spShape != null && ((SubProcess)spShape.BpmnElement).IsATransaction && detailType != EventDetailType.Cancel)
                    this.eventDetailMenu.Tools.AddTool(CancelEventDetailKey);
                if (detailType != EventDetailType.Conditional)
                    this.eventDetailMenu.Tools.AddTool(ConditionalEventDetailKey);
                if (detailType != EventDetailType.Signal)
                    this.eventDetailMenu.Tools.AddTool(SignalEventDetailKey);
                if (detailType != EventDetailType.Multiple)
                    this.eventDetailMenu.Tools.AddTool(MultipleEventDetailKey);


                // setState clears the checks so any chosen item raises EventDetailToolClick, and
                // also hides an item according to the current details.
                this.setState(evnt.Trigger);

                this.contextMenuTool.Tools.AddTool(EventDetailSubMenuKey);
                this.contextMenuTool.Tools[EventDetailSubMenuKey].InstanceProps.IsFirstInGroup = true;


                // Properties is left out for Multiple triggers.
                if (detailType != EventDetailType.Multiple)
                {
                    this.contextMenuTool.Tools.AddTool(PropertiesKey);
                    this.contextMenuTool.Tools[PropertiesKey].InstanceProps.IsFirstInGroup = true;
                    this.contextMenuTool.Tools[PropertiesKey].SharedProps.Caption = MenuStrings.ElementProperties;
                }
            }
        }

        /// <summary>
        /// Fills the event-detail submenu for start, intermediate and end events, each with its own
        /// items, images and caption, and for intermediate events adds Go To or IsThrow where the
        /// trigger calls for them. The submenu is always added, even when EventType matches no case
        /// and it stays empty.
        /// </summary>
        private void showMenuItems(EventShape eventShape)
        {
            Event evnt = (Event)eventShape.BpmnElement;

            // Show all Event Details SubMenu
            this.eventDetailMenu.Tools.Clear();

            switch (evnt.EventType)
            {
                case EventType.Start:
                    this.eventDetailMenu.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Start_24;
                    StartEvent startEvent = (StartEvent)evnt;

                    // Images are set per event kind because the same tools serve start,
                    // intermediate, end and connector menus. Start events list None, Message,
                    // Timer, Conditional, Signal and Multiple.
                    this.contextMenuManager.Tools[NoneEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Start_24;
                    this.contextMenuManager.Tools[MessageEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Start_Message_24;
                    this.contextMenuManager.Tools[TimerEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Start_Timer_24;
                    this.contextMenuManager.Tools[ConditionalEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Start_Conditional_24;
                    this.contextMenuManager.Tools[SignalEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Start_Signal_24;
                    this.contextMenuManager.Tools[MultipleEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Start_Multiple_24;

                    this.eventDetailMenu.Tools.AddTool(NoneEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(MessageEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(TimerEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(ConditionalEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(SignalEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(MultipleEventDetailKey);

                    this.eventDetailMenu.SharedProps.Caption = MenuStrings.Trigger;
                    this.setState(startEvent.Trigger);
                    break;

                case EventType.Intermediate:
                    IntermediateEvent intermediateEvent = (IntermediateEvent)evnt;
                    switch (intermediateEvent.Trigger.EventDetailType)
                    {
                        case EventDetailType.Link:
                            // This event's direction comes from its shape's marker; partners are
                            // matched by link name and split by their own markers.
                            bool isThrow = eventShape.EventDetailMarker.IsThrow;
                            LinkEventDetail detail = intermediateEvent.Trigger[0] as LinkEventDetail;

                            // Link navigation needs a named link detail. Partners are searched
                            // only in the same scope: the pool's process when editing the
                            // top-level diagram, or the edited sub-process otherwise; a pool that
                            // cannot be found leaves elements null and adds no Go To.
                            if (detail != null && !string.IsNullOrEmpty(detail.Name))
                            {
                                List<BaseShape> fromList = new List<BaseShape>();
                                List<BaseShape> toList = new List<BaseShape>();

                                List<GraphicalElement> elements = null;
                                if (this.diagram.EditedSubProcess == null)
                                {
                                    Pool pool = this.diagram.EditedDiagram.GetParentPool(intermediateEvent.Id);
                                    if (pool != null)
                                    {
                                        elements = pool.ProcessRef.GraphicalElements;
                                    }
                                }
                                else
                                {
                                    elements = this.diagram.EditedSubProcess.GraphicalElements;
                                }

                                if (elements != null)
                                {
                                    foreach (GraphicalElement elt in elements)
                                    {
                                        // The event itself is skipped; only other intermediate
                                        // events with a Link trigger whose non-empty name equals
                                        // this one under a case-sensitive compare count as
                                        // partners.
                                        if (elt != intermediateEvent && elt is IntermediateEvent)
                                        {

                                            IntermediateEvent evnt2 = (IntermediateEvent)elt;
                                            if (evnt2.Trigger.EventDetailType == EventDetailType.Link)
                                            {
                                                LinkEventDetail detail2 = (LinkEventDetail)evnt2.Trigger[0];
                                                if (!string.IsNullOrEmpty(detail2.Name) && string.Compare(detail.Name, detail2.Name) == 0)
                                                {
                                                    // Partner shapes come from the diagram's indexer by
                                                    // element id; throwing partners are sources,
                                                    // catching ones are targets.
                                                    EventShape shape2 = this.diagram[evnt2.Id] as EventShape;

                                                    if (shape2.EventDetailMarker.IsThrow)
                                                    {
                                                        fromList.Add(shape2);
                                                    }
                                                    else
                                                    {
                                                        toList.Add(shape2);
                                                    }
                                                }

                                            }

                                        }
                                    }

                                    // Go To appears only for a unique partner. Example: a throwing
                                    // link named A with one catching A goes to that target; with
                                    // two catching A events toList has 2 and no item is added. A
                                    // catching link likewise needs exactly one throwing partner.
                                    if (isThrow && toList.Count == 1)
                                    {
                                        this.contextMenuManager.Tools[GoToRefenceKey].SharedProps.Caption = MenuStrings.GoToTarget;
                                        this.contextMenuTool.Tools.AddTool(GoToRefenceKey);
                                        this.refShape = toList[0];
                                    }
                                    else if (!isThrow && fromList.Count == 1)
                                    {
                                        this.contextMenuManager.Tools[GoToRefenceKey].SharedProps.Caption = MenuStrings.GoToSource;
                                        this.contextMenuTool.Tools.AddTool(GoToRefenceKey);
                                        this.refShape = fromList[0];
                                    }
                                }

                            }


                            break;

                        case EventDetailType.Message:
                            // Message and signal details carry their own IsThrow flag; the shared
                            // toggle's check and image are set before it is added to the root.
                            MessageEventDetail message =(intermediateEvent.Trigger[0] as MessageEventDetail);
                            if (message.IsThrow)
                            {
                                (((StateButtonTool)contextMenuManager.Tools[IsThrow])).Checked = true;
                            }
                            else
                            {
                                (((StateButtonTool)contextMenuManager.Tools[IsThrow])).Checked = false;
                            }
                            (((StateButtonTool)(this.contextMenuManager.Tools[IsThrow])).SharedProps).AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Message_24;
                            this.contextMenuTool.Tools.AddTool(IsThrow);
                            break;

                        case EventDetailType.Multiple:
                            // Multiple triggers read IsThrow from the IntermediateEvent rather
                            // than from a detail, and use the throw-multiple image.
                            if (intermediateEvent.IsThrow)
                            {
                                (((StateButtonTool)contextMenuManager.Tools[IsThrow])).Checked = true;
                            }
                            else
                            {
                                (((StateButtonTool)contextMenuManager.Tools[IsThrow])).Checked = false;
                            }
                            (((StateButtonTool)(this.contextMenuManager.Tools[IsThrow])).SharedProps).AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Throw_Multiple_24;
                            this.contextMenuTool.Tools.AddTool(IsThrow);
                            break;

                        case EventDetailType.Signal:
                            SignalEventDetail signal = (intermediateEvent.Trigger[0] as SignalEventDetail);
                            if (signal.IsThrow)
                            {
                                (((StateButtonTool)contextMenuManager.Tools[IsThrow])).Checked = true;
                            }
                            else
                            {
                                (((StateButtonTool)contextMenuManager.Tools[IsThrow])).Checked = false;
                            }
                            (((StateButtonTool)(this.contextMenuManager.Tools[IsThrow])).SharedProps).AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Throw_Signal_24;
                            this.contextMenuTool.Tools.AddTool(IsThrow);
                            break;
                    }

                    // Intermediate events list None, Message, Timer, Compensate, Conditional,
                    // Link, Signal and Multiple; Error and Cancel are not offered, so their images
                    // are not reset here.
                    this.eventDetailMenu.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_24;
                    this.contextMenuManager.Tools[NoneEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_24;
                    this.contextMenuManager.Tools[MessageEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Message_24;
                    this.contextMenuManager.Tools[TimerEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Timer_24;
                    this.contextMenuManager.Tools[CompensateEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Compensate_24;
                    this.contextMenuManager.Tools[ConditionalEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Conditional_24;
                    this.contextMenuManager.Tools[LinkEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Link_24;
                    this.contextMenuManager.Tools[SignalEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Signal_24;
                    this.contextMenuManager.Tools[MultipleEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.Intermediate_Event_Multiple_24;

                    this.eventDetailMenu.Tools.AddTool(NoneEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(MessageEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(TimerEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(CompensateEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(ConditionalEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(LinkEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(SignalEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(MultipleEventDetailKey);

                    this.eventDetailMenu.SharedProps.Caption = MenuStrings.Trigger;
                    this.setState(intermediateEvent.Trigger);
                    break;

                // End events list None, Message, Error, Cancel, Compensate, Signal, Terminate and
                // Multiple, and name the submenu Result rather than Trigger.
                case EventType.End:
                    this.eventDetailMenu.SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.End_24;

                    EndEvent endEvent = (EndEvent)evnt;
                    this.contextMenuManager.Tools[NoneEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.End_24;
                    this.contextMenuManager.Tools[MessageEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.End_Message_24;
                    this.contextMenuManager.Tools[ErrorEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.End_Error_24;
                    this.contextMenuManager.Tools[CancelEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.End_Cancel_24;
                    this.contextMenuManager.Tools[CompensateEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.End_Compensate_24;
                    this.contextMenuManager.Tools[SignalEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.End_Signal_24;
                    this.contextMenuManager.Tools[TerminateEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.End_Terminate_24;
                    this.contextMenuManager.Tools[MultipleEventDetailKey].SharedProps.AppearancesSmall.Appearance.Image = ShapeTypeImages.End_Multiple_24;


                    this.eventDetailMenu.Tools.AddTool(NoneEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(MessageEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(ErrorEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(CancelEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(CompensateEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(SignalEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(TerminateEventDetailKey);
                    this.eventDetailMenu.Tools.AddTool(MultipleEventDetailKey);

                    // setState works on the Result details here, so the item matching a single
                    // current result is hidden.
                    this.eventDetailMenu.SharedProps.Caption = MenuStrings.Result;
                    this.setState(endEvent.Result);
                    break;
            }

            // Added after the switch, so the submenu sits after any Go To or IsThrow items added
            // above.
            this.contextMenuTool.Tools.AddTool(EventDetailSubMenuKey);
            this.contextMenuTool.Tools[EventDetailSubMenuKey].InstanceProps.IsFirstInGroup = true;
        }

        /// <summary>
        /// Fills the Gateway Type submenu with every type except the current one, and for
        /// data-based gateways adds the Show Marker toggle to the root first.
        /// </summary>
        private void showMenuItems(GatewayShape gatewayShape)
        {
            Gateway gateway = gatewayShape.BpmnElement as Gateway;

            if (gateway != null)
            {
                GatewayType gatewayType = gateway.GatewayType;

                // Show all Gateway Types SubMenu
                this.gatewayTypeContextMenu.Tools.Clear();

                // An exclusive gateway is data-based or event-based, so only the other variant is
                // offered; non-exclusive gateways get both.
                if (gatewayType == GatewayType.Exclusive)
                {
                    // ShowMarker's check copies MarkerVisible, and it is placed before the submenu
                    // with a separator.
                    if (gateway is DataBasedGateway)
                    {
                        (((StateButtonTool)contextMenuManager.Tools[ShowMarkerKey])).Checked = ((DataBasedGateway)gateway).MarkerVisible;
                        this.contextMenuTool.Tools.AddTool(ShowMarkerKey);
                        this.contextMenuTool.Tools[ShowMarkerKey].InstanceProps.IsFirstInGroup = true;
                    }

                    if (((ExclusiveGateway)gateway).ExclusiveType == ExclusiveType.EventBased)
                    {
                        this.gatewayTypeContextMenu.Tools.AddTool(GatewayDataBasedKey);
                    }
                    else
                    {
                        this.gatewayTypeContextMenu.Tools.AddTool(GatewayEventBasedKey);
                    }
                }
                else
                {
                    this.gatewayTypeContextMenu.Tools.AddTool(GatewayDataBasedKey);
                    this.gatewayTypeContextMenu.Tools.AddTool(GatewayEventBasedKey);
                }

                // Example: a Parallel gateway lists DataBased, EventBased, Inclusive and Complex;
                // an event-based exclusive gateway lists DataBased, Inclusive, Complex and
                // Parallel.
                if (gatewayType != GatewayType.Inclusive)
                    this.gatewayTypeContextMenu.Tools.AddTool(GatewayInclusiveKey);
                if (gatewayType != GatewayType.Complex)
                    this.gatewayTypeContextMenu.Tools.AddTool(GatewayComplexKey);
                if (gatewayType != GatewayType.Parallel)
                    this.gatewayTypeContextMenu.Tools.AddTool(GatewayParallelKey);


                this.contextMenuTool.Tools.AddTool(GatewayTypeSubMenuKey);
                this.contextMenuTool.Tools[GatewayTypeSubMenuKey].InstanceProps.IsFirstInGroup = true;
            }
        }

        /// <summary>
        /// Builds task items in menu order: Go To for a resolved reference task, Loop Type, Task
        /// Type, Attach Event and Transform To.
        /// </summary>
        private void showMenuItems(TaskShape taskShape)
        {
            Task task = taskShape.BpmnElement as Task;

            if (task != null)
            {
                TaskType taskType = task.TaskType;

                // Reference tasks with a TaskRef look up the referenced shape by id in this
                // diagram; refShape takes the lookup result even when it is null, and Go To is
                // added only when a shape was found.
                if (taskType == TaskType.Reference && ((ReferenceTask)task).TaskRef != null)
                {
                    this.refShape = this.diagram[((ReferenceTask)task).TaskRef.Id];

                    if (this.refShape != null)
                    {
                        this.contextMenuManager.Tools[GoToRefenceKey].SharedProps.Caption = MenuStrings.GoToTask;
                        this.contextMenuTool.Tools.AddTool(GoToRefenceKey);
                    }
                }

                // Show all loop types SubMenu
                this.showLoopTypeMenuItems(taskShape);
                // The submenu lists every task type but the current one. Example: a User task
                // offers None, Service, Receive, Send, Script, Manual and Reference.
                this.taskTypeContextMenu.Tools.Clear();
                if (taskType != TaskType.None) this.taskTypeContextMenu.Tools.AddTool(TaskNoneKey);
                if (taskType != TaskType.Service) this.taskTypeContextMenu.Tools.AddTool(TaskServiceKey);
                if (taskType != TaskType.Receive) this.taskTypeContextMenu.Tools.AddTool(TaskReceiveKey);
                if (taskType != TaskType.Send) this.taskTypeContextMenu.Tools.AddTool(TaskSendKey);
                if (taskType != TaskType.User) this.taskTypeContextMenu.Tools.AddTool(TaskUserKey);
                if (taskType != TaskType.Script) this.taskTypeContextMenu.Tools.AddTool(TaskScriptKey);
                if (taskType != TaskType.Manual) this.taskTypeContextMenu.Tools.AddTool(TaskManualKey);
                if (taskType != TaskType.Reference)
                {
                    this.taskTypeContextMenu.Tools.AddTool(TaskReferenceKey);
                }

                // Show all task types SubMenu
                this.contextMenuTool.Tools.AddTool(TaskTypeSubMenuKey);

                // Show all attach event SubMenu
                this.showAttachEventMenuItems(taskShape);

                // The Embedded button is shared with the sub-process type submenu, which sets a
                // different caption, so the Transform To caption is set here each time.
                this.contextMenuManager.Tools[SubProcessEmbeddedKey].SharedProps.Caption = ShapeTypeStrings.SubProcess_Embedded;
                this.trasformToMenu.Tools.Clear();
                this.trasformToMenu.Tools.AddTool(SubProcessEmbeddedKey);

                this.contextMenuTool.Tools.AddTool(TrasformToMenuKey);
            }
        }

        /// <summary>
        /// Builds sub-process items: Edit or Go To by type, Expand or Collapse, the IsATransaction
        /// toggle and for embedded ones IsAdHoc, then Loop Type, Attach Event and Sub-Process Type.
        /// </summary>
        private void showMenuItems(SubProcessShape subProcessShape)
        {
            SubProcess subProcess = subProcessShape.BpmnElement as SubProcess;

            if (subProcess != null)
            {
                SubProcessType subProcessType = subProcess.SubProcessType;
                // Edit appears for embedded sub-processes and for reusable ones that point at a
                // diagram; reference sub-processes get Go To instead when the referenced shape
                // exists in this diagram.
                switch (subProcessType)
                {
                    case SubProcessType.Embedded:
                        this.contextMenuTool.Tools.AddTool(EditSubProcessKey);
                        this.contextMenuTool.Tools[EditSubProcessKey].InstanceProps.IsFirstInGroup = true;
                        break;

                    case SubProcessType.Reusable:
                        ReusableSubProcess reusableSubProcess = (ReusableSubProcess)subProcess;
                        if (reusableSubProcess.DiagramRef != null)
                        {
                            this.contextMenuTool.Tools.AddTool(EditSubProcessKey);
                            this.contextMenuTool.Tools[EditSubProcessKey].InstanceProps.IsFirstInGroup = true;
                        }
                        break;

                    // refShape takes the lookup result even when it is null, so a later
                    // GoToReference click cannot reach a shape stored by an earlier menu.
                    case SubProcessType.Reference:
                        ReferenceSubProcess referenceSubProcess = (ReferenceSubProcess)subProcess;
                        if (referenceSubProcess.SubProcessRef != null)
                        {
                            this.refShape = this.diagram[referenceSubProcess.SubProcessRef.Id];

                            if (this.refShape != null)
                            {
                                this.contextMenuManager.Tools[GoToRefenceKey].SharedProps.Caption = MenuStrings.GoToSubProcess;
                                this.contextMenuTool.Tools.AddTool(GoToRefenceKey);
                                this.contextMenuTool.Tools[GoToRefenceKey].InstanceProps.IsFirstInGroup = true;
                            }
                        }
                        break;
                }

                // An expanded sub-process can always collapse. A collapsed one can expand only
                // when there is content to show: it is embedded, it references an embedded
                // sub-process, or it reaches a diagram through a reusable one.
                if (subProcessShape.Expanded)
                {
                    this.contextMenuManager.Tools[ExpandCollapseKey].SharedProps.Caption = MenuStrings.Collapse;
                    this.contextMenuManager.Tools[ExpandCollapseKey].SharedProps.AppearancesSmall.Appearance.Image = Images.Collapse_24;
                    this.contextMenuManager.Tools[ExpandCollapseKey].SharedProps.ToolTipText = TooltipInformation.Tooltip_Collapse;
                    this.contextMenuTool.Tools.AddTool(ExpandCollapseKey);
                }
                else
                {
                    this.contextMenuManager.Tools[ExpandCollapseKey].SharedProps.Caption = MenuStrings.Expand;
                    this.contextMenuManager.Tools[ExpandCollapseKey].SharedProps.AppearancesSmall.Appearance.Image = Images.Expand_24;
                    this.contextMenuManager.Tools[ExpandCollapseKey].SharedProps.ToolTipText = TooltipInformation.Tooltip_Expand;

                    switch (subProcess.SubProcessType)
                    {
                        case SubProcessType.Embedded:
                            this.contextMenuTool.Tools.AddTool(ExpandCollapseKey);
                            break;

                        case SubProcessType.Reference:
                            ReferenceSubProcess referenceSubProcess = (ReferenceSubProcess)subProcess;
                            if (referenceSubProcess.SubProcessRef != null 
                                && referenceSubProcess.SubProcessRef is EmbeddedSubProcess)
                            {
                                this.contextMenuTool.Tools.AddTool(ExpandCollapseKey);
                            }
                            
                            if (referenceSubProcess.SubProcessRef != null && referenceSubProcess.SubProcessRef is ReusableSubProcess)
                            {
                                ReusableSubProcess reusable = (ReusableSubProcess)referenceSubProcess.SubProcessRef;
                                if (reusable.DiagramRef != null)
                                    this.contextMenuTool.Tools.AddTool(ExpandCollapseKey);
                            }
                            break;

                        case SubProcessType.Reusable:
                            ReusableSubProcess reusableSubProcess = (ReusableSubProcess)subProcess;
                            if (reusableSubProcess.DiagramRef != null)
                            {
                                this.contextMenuTool.Tools.AddTool(ExpandCollapseKey);
                            }
                            break;
                    }
                }


                // The toggle's check is set from the element on each build because the tool's
                // state outlives earlier menus; the same flag decides whether Cancel appears in
                // the attach-event and connector trigger menus.
                if (subProcess.IsATransaction)
                {
                    (((StateButtonTool)contextMenuManager.Tools[IsATransactionKey])).Checked = true;
                }
                else
                {
                    (((StateButtonTool)contextMenuManager.Tools[IsATransactionKey])).Checked = false;
                }

                this.contextMenuTool.Tools.AddTool(IsATransactionKey);
                this.contextMenuTool.Tools[IsATransactionKey].InstanceProps.IsFirstInGroup = true;

                // IsAdHoc applies only to embedded sub-processes.
                EmbeddedSubProcess embebbedSP = subProcess as EmbeddedSubProcess;
                if (embebbedSP != null)
                {
                    if (embebbedSP.AdHoc)
                    {
                        (((StateButtonTool)contextMenuManager.Tools[IsAdHocKey])).Checked = true;
                    }
                    else
                    {
                        (((StateButtonTool)contextMenuManager.Tools[IsAdHocKey])).Checked = false;
                    }
                    this.contextMenuTool.Tools.AddTool(IsAdHocKey);
                }

                // Show all loop types SubMenu
                this.showLoopTypeMenuItems(subProcessShape);

                // Show all attach event SubMenu
                this.showAttachEventMenuItems(subProcessShape);

                // The Embedded caption switches to MenuStrings.Embedded for this submenu, and the
                // task builder sets it back for Transform To. The submenu lists every sub-process
                // type except the current one; a Reusable sub-process offers Embedded and
                // Reference.
                this.contextMenuManager.Tools[SubProcessEmbeddedKey].SharedProps.Caption = MenuStrings.Embedded;
                this.subProcessContextMenu.Tools.Clear();
                if (subProcessType != SubProcessType.Embedded) this.subProcessContextMenu.Tools.AddTool(SubProcessEmbeddedKey);
                if (subProcessType != SubProcessType.Reusable) this.subProcessContextMenu.Tools.AddTool(SubProcessReusableKey);
                if (subProcessType != SubProcessType.Reference) this.subProcessContextMenu.Tools.AddTool(SubProcessReferenceKey);

                this.contextMenuTool.Tools.AddTool(SubProcessTypeSubMenuKey);
            }
        }

        /// <summary>
        /// Moves a DotNetBar super tooltip relative to its item: right by half the item's width
        /// less 5 pixels and up by 25 pixels.
        /// </summary>
        private void tooltipHelp_BeforeTooltipDisplay(object sender, SuperTooltipEventArgs e)
        {
            BaseItem item = e.Source as BaseItem;
            int itemPos = item.Parent.SubItems.IndexOf(item);
            int count = item.Parent.SubItems.Count;

            Rectangle rect = item.DisplayRectangle;
            Size sz = rect.Size;
            int sizeTip = sz.Height;
            // Example: an item 90 pixels wide gives dif 40, so the tooltip shifts 40 pixels right.
            int dif = item.DisplayRectangle.Size.Width / 2 - 5;

            e.Location = new Point(e.Location.X + dif, e.Location.Y - 25);
        }

        #endregion Show Element Type Menu

        #endregion Methods - private

        #region OnMethods

        // events
        public event EventHandler<EventDetailEventArgs> AttachEventToolClick;
        /// <summary>
        /// Typed events raised by contextMenuManager_ToolClick; each On method raises its event
        /// only when it has subscribers, and all are virtual so a derived manager can intercept
        /// them.
        /// </summary>
        public event EventHandler<EventDetailEventArgs> AttachFileToolClick;
        public event EventHandler<EventDetailEventArgs> EventDetailToolClick;
        public event EventHandler<GatewayTypeEventArgs> GatewayTypeToolClick;
        public event EventHandler<ShapeEventArgs> GoToReferenceToolClick;
        public event EventHandler<GraphicalElementEventArgs> GoToParentToolClick;
        public event EventHandler<LoopTypeEventArgs> LoopTypeToolClick;
        public event EventHandler<SubProcessTypeEventArgs> SubProcessTypeToolClick;
        public event EventHandler<TaskTypeEventArgs> TaskTypeToolClick;
        /// <summary>
        /// Occurs when a tool without its own handling is clicked.
        /// </summary>
        public event ToolClickEventHandler ToolClick;

        /// <summary>
        /// Raised for the attach-event items with the chosen detail type.
        /// </summary>
        protected virtual void OnAttachEventToolClick(EventDetailEventArgs e)
        {
            if (this.AttachEventToolClick != null)
            {
                this.AttachEventToolClick(this, e);
            }
        }


        /// <summary>
        /// Called when [attach file tool click].
        /// </summary>
        /// <param name="e">The <see cref="PrireNor.PM.UI.Logic.EventDetailEventArgs"/> instance containing the event data.</param>
        protected virtual void OnAttachFileToolClick(EventDetailEventArgs e)
        {
            if (this.AttachFileToolClick != null)
            {
                this.AttachFileToolClick(this, e);
            }
        }

        /// <summary>
        /// Raises the event detail tool click.
        /// </summary>
        /// <param name="e">The <see cref="PrireNor.PM.UI.Logic.EventDetailEventArgs"/> instance containing the event data.</param>
        protected virtual void OnEventDetailToolClick(EventDetailEventArgs e)
        {
            if (this.EventDetailToolClick != null)
            {
                this.EventDetailToolClick(this, e);
            }
        }

        /// <summary>
        /// Called when [gateway type tool click].
        /// </summary>
        /// <param name="e">The <see cref="PrireNor.PM.UI.Logic.GatewayTypeEventArgs"/> instance containing the event data.</param>
        protected virtual void OnGatewayTypeToolClick(GatewayTypeEventArgs e)
        {
            if (this.GatewayTypeToolClick != null)
            {
                this.GatewayTypeToolClick(this, e);
            }
        }

        /// <summary>
        /// Called when [go to reference tool click].
        /// </summary>
        /// <param name="e">The <see cref="PrireNor.PM.UI.Logic.ShapeEventArgs"/> instance containing the event data.</param>
        protected virtual void OnGoToReferenceToolClick(ShapeEventArgs e)
        {
            if (this.GoToReferenceToolClick != null)
            {
                this.GoToReferenceToolClick(this, e);
            }
        }

        /// <summary>
        /// Raises the LoopTypeToolClickevent.
        /// </summary>
        /// <param name="e">The <see cref="PrireNor.PM.UI.Logic.LoopTypeEventArgs"/> instance containing the event data.</param>
        protected virtual void OnLoopTypeToolClick(LoopTypeEventArgs e)
        {
            if (this.LoopTypeToolClick != null)
            {
                this.LoopTypeToolClick(this, e);
            }
        }

        /// <summary>
        /// Called when [sub process type tool click].
        /// </summary>
        /// <param name="e">The <see cref="PrireNor.PM.UI.Logic.SubProcessTypeEventArgs"/> instance containing the event data.</param>
        protected virtual void OnSubProcessTypeToolClick(SubProcessTypeEventArgs e)
        {
            if (this.SubProcessTypeToolClick != null)
            {
                this.SubProcessTypeToolClick(this, e);
            }
        }

        /// <summary>
        /// Called when [task type tool click].
        /// </summary>
        /// <param name="e">The <see cref="PrireNor.PM.UI.Logic.TaskTypeEventArgs"/> instance containing the event data.</param>
        protected virtual void OnTaskTypeToolClick(TaskTypeEventArgs e)
        {
            if (this.TaskTypeToolClick != null)
            {
                this.TaskTypeToolClick(this, e);
            }
        }

        /// <summary>
        /// Called when [go to parent tool click].
        /// </summary>
        /// <param name="e">The <see cref="PrireNor.PM.BusinessEntities.EventArgs.GraphicalElementEventArgs"/> instance containing the event data.</param>
        protected virtual void OnGoToParentToolClick(GraphicalElementEventArgs e)
        {
            if (this.GoToParentToolClick != null)
            {
                this.GoToParentToolClick(this, e);
            }
        }

        /// <summary>
        /// Receives the unchanged Infragistics args, so subscribers read args.Tool.Key and compare
        /// it with the public key constants.
        /// </summary>
        protected virtual void OnToolClick(ToolClickEventArgs e)
        {
            if (this.ToolClick != null)
            {
                this.ToolClick(this, e);
            }
        }

        #endregion OnMethods

        #region Methods - private

        /// <summary>
        /// Detaches the click handler while a menu is built; removing a handler that is not
        /// attached does nothing. Each call must be paired with enableEvents, because += there adds
        /// a fresh subscription and an unpaired call would make every click dispatch twice.
        /// </summary>
        private void disableEvents()
        {
            this.contextMenuManager.ToolClick -= contextMenuManager_ToolClick;
        }

        /// <summary>
        /// Restores the subscription removed by disableEvents; the shape, connector and background
        /// overloads call it just before ShowPopup.
        /// </summary>
        private void enableEvents()
        {
            this.contextMenuManager.ToolClick += contextMenuManager_ToolClick;
        }

        #endregion Methods - private
    }
}
