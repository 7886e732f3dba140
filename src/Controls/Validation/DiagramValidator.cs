/*
 * Checks the BPMN structure of one diagram or of a whole project and lists the findings in a list
 * view. Both Validate overloads collect Message objects into a fresh list. checkDiagram runs
 * checkProcess on each pool's process and then on each embedded sub-process. checkProcess splits
 * the content into flow objects and sequence flows, warns on a missing start or end event, and
 * hands each flow object to checkFlows and checkName. show then replaces the list items, recounts
 * errors and warnings, and keeps each Message in its item's Tag so a double-click can raise
 * MessageDoubleClick with it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;

namespace PrireNor.PM.UI.Controls.Validation
{
    /// <summary>
    /// The validation panel: checks the BPMN structure of a diagram or of every diagram of a
    /// project (inside embedded sub-processes too) and lists one message per finding. Double-clicking
    /// a message raises <see cref="MessageDoubleClick"/>.
    /// </summary>
    public class DiagramValidator : UserControl
    {
        #region Rule texts

        /// <summary>
        /// The owner phrases fill the {0} of the rule texts below. For example, NoStartEvent with
        /// ProcessOfPool for a pool named Sales gives: The process of pool "Sales" has no start
        /// event. The quotes come from quote.
        /// </summary>
        private const string ProcessOfDiagram = "The process of diagram {0}";
        private const string ProcessOfPool = "The process of pool {0}";
        private const string ProcessOfSubProcess = "The content of sub-process {0}";
        private const string NoStartEvent = "{0} has no start event.";
        private const string NoEndEvent = "{0} has no end event.";
        private const string StartWithIncoming = "{0} has incoming sequence flow; a start event cannot have any.";
        private const string EndWithOutgoing = "{0} has outgoing sequence flow; an end event cannot have any.";
        private const string NoIncoming = "{0} has no incoming sequence flow, though the process has a start event.";
        private const string NoOutgoing = "{0} has no outgoing sequence flow, though the process has an end event.";
        private const string GatewayNoSplitNoJoin = "{0} neither splits nor joins the flow.";
        private const string NoName = "{0} has no name.";

        #endregion

        #region Fields

        /// <summary>
        /// Both counters are reset and recounted by show, so they always match the current list;
        /// Information messages go into neither.
        /// </summary>
        private readonly ListView listMessages;
        private int errorsCount;
        private int warningsCount;

        #endregion

        #region Events

        /// <summary>
        /// Raised when a message of the list is double-clicked.
        /// </summary>
        public event EventHandler<MessageEventArgs> MessageDoubleClick;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty panel.
        /// </summary>
        public DiagramValidator()
        {
            this.listMessages = new ListView();
            this.listMessages.Name = "listMessages";
            this.listMessages.Dock = DockStyle.Fill;
            this.listMessages.View = View.Details;
            this.listMessages.FullRowSelect = true;
            this.listMessages.MultiSelect = false;
            this.listMessages.HideSelection = false;
            // The column order matches the order in which show adds the level, the text, the
            // diagram name and the sub-process name.
            this.listMessages.Columns.Add("Type", 90);
            this.listMessages.Columns.Add("Description", 520);
            this.listMessages.Columns.Add("Diagram", 140);
            this.listMessages.Columns.Add("Sub-process", 140);
            this.listMessages.MouseDoubleClick += new MouseEventHandler(onListMessagesMouseDoubleClick);
            this.Controls.Add(this.listMessages);
        }

        #endregion

        #region Properties

        /// <summary>Gets the number of listed messages.</summary>
        public int TotalMessages
        {
            // Includes Information messages, so it can exceed ErrorsCount plus WarningsCount.
            get { return this.listMessages.Items.Count; }
        }

        /// <summary>Gets the number of listed errors.</summary>
        public int ErrorsCount
        {
            get { return this.errorsCount; }
        }

        /// <summary>Gets the number of listed warnings.</summary>
        public int WarningsCount
        {
            get { return this.warningsCount; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lists the findings of one diagram, replacing the previous list.
        /// </summary>
        public void Validate(BusinessProcessDiagram diagram)
        {
            // A null diagram still goes through show, so the panel is emptied rather than left
            // with older findings.
            List<Message> messages = new List<Message>();
            if (diagram != null)
            {
                checkDiagram(diagram, messages);
            }
            show(messages);
        }

        /// <summary>
        /// Lists the findings of every diagram of the project, in diagram order.
        /// </summary>
        public void Validate(Project project)
        {
            List<Message> messages = new List<Message>();
            if (project != null)
            {
                foreach (BusinessProcessDiagram diagram in project.Diagrams)
                {
                    // All diagrams feed one list, so show runs once and the counts cover the whole
                    // project.
                    checkDiagram(diagram, messages);
                }
            }
            show(messages);
        }

        /// <summary>
        /// Empties the list.
        /// </summary>
        public void Clear()
        {
            // Going through show with an empty list also resets both counters.
            show(new List<Message>());
        }

        /// <summary>
        /// Raises <see cref="MessageDoubleClick"/>.
        /// </summary>
        protected virtual void OnMessageDoubleClick(MessageEventArgs e)
        {
            // The event is raised only when at least one handler is subscribed.
            if (MessageDoubleClick != null)
            {
                MessageDoubleClick(this, e);
            }
        }

        #endregion

        #region Rules

        private static void checkDiagram(BusinessProcessDiagram diagram, List<Message> messages)
        {
            foreach (Pool pool in diagram.Pools)
            {
                // The main pool and its lanes get no NoName hints; only the other pools and their
                // lanes are name-checked.
                if (!pool.MainPool)
                {
                    checkName(pool, diagram, null, messages);
                    foreach (Lane lane in pool.Lanes)
                    {
                        checkName(lane, diagram, null, messages);
                    }
                }
                if (pool.ProcessRef != null)
                {
                    // The main pool's process is described by the diagram name and names no
                    // element, so its start and end warnings select nothing. Any other pool is
                    // described and selected by itself.
                    string owner = pool.MainPool ? string.Format(ProcessOfDiagram, quote(diagram.Name)) : string.Format(ProcessOfPool, quote(pool.Name));
                    GraphicalElement[] ownerElements = pool.MainPool ? new GraphicalElement[0] : new GraphicalElement[] { pool };
                    // Pool content sits on the diagram canvas, so both canvas arguments are null.
                    checkProcess(pool.ProcessRef.GraphicalElements, false, owner, ownerElements, diagram, null, null, messages);
                }
            }
            foreach (EmbeddedSubProcess subProcess in diagram.GetEmbeddedSubProcesses(true))
            {
                // The owner warnings of a sub-process point at its shape on its parent's canvas
                // (GetParentSubProcess). The messages about its content point at its own canvas.
                string owner = string.Format(ProcessOfSubProcess, quote(subProcess.Name));
                checkProcess(subProcess.GraphicalElements, subProcess.AdHoc, owner, new GraphicalElement[] { subProcess },
                    diagram, diagram.GetParentSubProcess(subProcess), subProcess, messages);
            }
        }

        /// <summary>
        /// Checks the flow objects of one process or sub-process content. The owner elements sit on
        /// the canvas of ownerCanvas; the content itself on the canvas of subProcess.
        /// </summary>
        private static void checkProcess(List<GraphicalElement> elements, bool adHoc, string owner, GraphicalElement[] ownerElements,
            BusinessProcessDiagram diagram, EmbeddedSubProcess ownerCanvas, EmbeddedSubProcess subProcess, List<Message> messages)
        {
            // Elements that are neither flow objects nor sequence flows are ignored here.
            List<FlowObject> flowObjects = new List<FlowObject>();
            List<SequenceFlow> flows = new List<SequenceFlow>();
            bool hasStart = false;
            bool hasEnd = false;
            foreach (GraphicalElement element in elements)
            {
                if (element is FlowObject)
                {
                    flowObjects.Add((FlowObject)element);
                    // hasStart and hasEnd only see this content; nested sub-process content is
                    // checked in its own call.
                    hasStart |= element is StartEvent;
                    hasEnd |= element is EndEvent;
                }
                else if (element is SequenceFlow)
                {
                    flows.Add((SequenceFlow)element);
                }
            }
            // Content without flow objects, such as an empty pool or sub-process, yields no
            // messages at all, not even about missing start or end events.
            if (flowObjects.Count == 0)
            {
                return;
            }

            // An ad-hoc sub-process has no order: neither start and end events nor sequence flow are needed.
            if (!adHoc)
            {
                if (!hasStart)
                {
                    messages.Add(new Message(MessageLevel.Warning, string.Format(NoStartEvent, owner), diagram, ownerCanvas, ownerElements));
                }
                if (!hasEnd)
                {
                    messages.Add(new Message(MessageLevel.Warning, string.Format(NoEndEvent, owner), diagram, ownerCanvas, ownerElements));
                }
            }

            foreach (FlowObject flowObject in flowObjects)
            {
                IntermediateEvent intermediate = flowObject as IntermediateEvent;
                // Attached intermediate events skip the flow checks. In ad-hoc content no element
                // gets flow checks, but activities still get name checks.
                if (!adHoc && (intermediate == null || !intermediate.IsAttached))
                {
                    checkFlows(flowObject, flows, hasStart, hasEnd, diagram, subProcess, messages);
                }
                if (flowObject is Activity)
                {
                    // Only activities need names; events and gateways never get a NoName hint from
                    // here.
                    checkName(flowObject, diagram, subProcess, messages);
                }
            }
        }

        private static void checkFlows(FlowObject flowObject, List<SequenceFlow> flows, bool hasStart, bool hasEnd,
            BusinessProcessDiagram diagram, EmbeddedSubProcess subProcess, List<Message> messages)
        {
            List<GraphicalElement> incoming = new List<GraphicalElement>();
            List<GraphicalElement> outgoing = new List<GraphicalElement>();
            // Flows are matched to the object by Id, and flows with a null end are skipped. Only
            // flows of the same content are counted.
            foreach (SequenceFlow flow in flows)
            {
                if (flow.TargetRef != null && flow.TargetRef.Id == flowObject.Id)
                {
                    incoming.Add(flow);
                }
                if (flow.SourceRef != null && flow.SourceRef.Id == flowObject.Id)
                {
                    outgoing.Add(flow);
                }
            }

            // Gives text such as Task "Approve" or Unnamed gateway.
            string name = describe(flowObject);
            if (flowObject is StartEvent)
            {
                if (incoming.Count > 0)
                {
                    // The start event goes first so the message selects it together with each
                    // offending flow; two incoming flows give three elements.
                    incoming.Insert(0, flowObject);
                    messages.Add(new Message(MessageLevel.Error, string.Format(StartWithIncoming, name), diagram, subProcess, incoming.ToArray()));
                }
            }
            else if (hasStart && incoming.Count == 0)
            {
                // Reached only for objects other than start events, and only when the content has
                // a start event. Without one, a missing incoming flow is not reported, because the
                // missing start event is already warned about.
                messages.Add(new Message(MessageLevel.Error, string.Format(NoIncoming, name), diagram, subProcess, flowObject));
            }

            if (flowObject is EndEvent)
            {
                if (outgoing.Count > 0)
                {
                    outgoing.Insert(0, flowObject);
                    messages.Add(new Message(MessageLevel.Error, string.Format(EndWithOutgoing, name), diagram, subProcess, outgoing.ToArray()));
                }
            }
            else if (hasEnd && outgoing.Count == 0)
            {
                // This mirrors the incoming check: it applies only when the content has an end
                // event.
                messages.Add(new Message(MessageLevel.Error, string.Format(NoOutgoing, name), diagram, subProcess, flowObject));
            }

            // A gateway splits with at least two outgoing flows or joins with at least two
            // incoming ones. One in and two out passes; one in and one out warns. Zero in and zero
            // out also warns, next to the NoIncoming and NoOutgoing errors.
            if (flowObject is Gateway && incoming.Count <= 1 && outgoing.Count <= 1)
            {
                messages.Add(new Message(MessageLevel.Warning, string.Format(GatewayNoSplitNoJoin, name), diagram, subProcess, flowObject));
            }
        }

        private static void checkName(GraphicalElement element, BusinessProcessDiagram diagram, EmbeddedSubProcess subProcess, List<Message> messages)
        {
            // Names made only of whitespace count as missing.
            if (string.IsNullOrEmpty(element.Name) || element.Name.Trim().Length == 0)
            {
                messages.Add(new Message(MessageLevel.Information, string.Format(NoName, describe(element)), diagram, subProcess, element));
            }
        }

        private static string describe(GraphicalElement element)
        {
            string kind;
            // The first matching test wins, and any type not listed falls back to its class name.
            if (element is StartEvent) kind = "Start event";
            else if (element is EndEvent) kind = "End event";
            else if (element is IntermediateEvent) kind = "Intermediate event";
            else if (element is Gateway) kind = "Gateway";
            else if (element is SubProcess) kind = "Sub-process";
            else if (element is Task) kind = "Task";
            else if (element is Pool) kind = "Pool";
            else if (element is Lane) kind = "Lane";
            else kind = element.GetType().Name;

            if (string.IsNullOrEmpty(element.Name) || element.Name.Trim().Length == 0)
            {
                // The kind is lowercased after "Unnamed", giving for example Unnamed start event.
                return "Unnamed " + kind.ToLowerInvariant();
            }
            return kind + " " + quote(element.Name);
        }

        private static string quote(string name)
        {
            // The name is trimmed, and a null name gives a pair of empty quotes.
            return "\"" + (name ?? string.Empty).Trim() + "\"";
        }

        #endregion

        #region List

        private void show(List<Message> messages)
        {
            this.errorsCount = 0;
            this.warningsCount = 0;
            // BeginUpdate and EndUpdate keep the list from redrawing for every added item.
            this.listMessages.BeginUpdate();
            this.listMessages.Items.Clear();
            foreach (Message message in messages)
            {
                if (message.Level == MessageLevel.Error)
                {
                    this.errorsCount++;
                }
                else if (message.Level == MessageLevel.Warning)
                {
                    this.warningsCount++;
                }
                ListViewItem item = new ListViewItem(message.Level.ToString());
                item.SubItems.Add(message.Text);
                item.SubItems.Add(message.Diagram != null ? message.Diagram.Name : string.Empty);
                item.SubItems.Add(message.SubProcess != null ? message.SubProcess.Name : string.Empty);
                // The Tag keeps the Message so the double-click handler can pass it on.
                item.Tag = message;
                this.listMessages.Items.Add(item);
            }
            this.listMessages.EndUpdate();
        }

        private void onListMessagesMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click on empty space finds no item, so nothing is raised.
            ListViewItem item = this.listMessages.GetItemAt(e.X, e.Y);
            if (item != null && item.Tag is Message)
            {
                OnMessageDoubleClick(new MessageEventArgs((Message)item.Tag));
            }
        }

        #endregion
    }
}
