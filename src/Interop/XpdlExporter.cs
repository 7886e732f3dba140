/*
 * Turns a project's diagrams into one XPDL 2.1 XDocument. Export walks each diagram and hands each
 * pool to exportPool, which writes the pool and its lanes, then a workflow process whose
 * activities and transitions come from exportElements. Embedded sub-processes recurse through
 * flowObjectContent into activity sets and extra pages. The six section elements are instance
 * fields shared by all these methods and filled during the walk, so an instance should export
 * once; a second call appends to what the first wrote. Package-level artifacts, message flows and
 * associations carry a page id in their graphics, so a reader can tell which diagram or
 * sub-process they belong to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;

namespace PrireNor.PM.Interop
{
    /// <summary>
    /// Writes a project as an XPDL 2.1 package: one page per diagram and per embedded
    /// sub-process, pools with lanes, one workflow process per pool (embedded sub-processes as
    /// activity sets), message flows, associations and artifacts. Milestones, group members,
    /// loose lines and lines ending on lines have no place in XPDL and are left out.
    /// </summary>
    internal class XpdlExporter
    {
        #region XPDL names

        /// <summary>The XPDL 2.1 namespace.</summary>
        internal static readonly XNamespace Ns = "http://www.wfmc.org/2008/XPDL2.1";

        /// <summary>Tool id written on the graphics infos.</summary>
        internal const string ToolId = "PrireNor";

        /// <summary>Trigger/Result attribute values, by <see cref="EventDetailType"/>.</summary>
        internal static readonly string[] DetailNames =
        {
            "None", "Message", "Timer", "Error", "Cancel", "Compensation", "Conditional", "Link", "Signal", "Terminate", "Multiple"
        };

        /// <summary>Elements of one trigger or result, by <see cref="EventDetailType"/>; null when it has none.</summary>
        internal static readonly string[] DetailElements =
        {
            null, "TriggerResultMessage", "TriggerTimer", "ResultError", "TriggerResultCancel", "TriggerResultCompensation",
            "TriggerConditional", "TriggerResultLink", "TriggerResultSignal", null, null
        };

        /// <summary>Implementation/Task elements, by <see cref="TaskType"/>; null for a task without one.</summary>
        internal static readonly string[] TaskElements =
        {
            null, "TaskService", "TaskReceive", "TaskSend", "TaskUser", "TaskScript", "TaskManual", "TaskReference", null
        };

        #endregion

        #region Fields

        /// <summary>
        /// Package sections, filled while the diagrams are walked and added to the package at the
        /// end only if they got children. Pages also gets one entry per embedded sub-process,
        /// written from flowObjectContent.
        /// </summary>
        private readonly XElement pages = new XElement(Ns + "Pages");
        private readonly XElement pools = new XElement(Ns + "Pools");
        /// <summary>
        /// Message flows and associations sit at package level in XPDL, so exportLine adds them
        /// here even when the line is inside a process or sub-process.
        /// </summary>
        private readonly XElement messageFlows = new XElement(Ns + "MessageFlows");
        private readonly XElement associations = new XElement(Ns + "Associations");
        /// <summary>
        /// Every artifact of every process and sub-process lands here; its NodeGraphicsInfo page id
        /// records which diagram or sub-process it came from.
        /// </summary>
        private readonly XElement artifacts = new XElement(Ns + "Artifacts");
        /// <summary>
        /// One WorkflowProcess per pool, in the order the pools are visited.
        /// </summary>
        private readonly XElement processes = new XElement(Ns + "WorkflowProcesses");

        #endregion

        #region Export

        /// <summary>
        /// Builds the package of the project.
        /// </summary>
        public XDocument Export(Project project)
        {
            // Each diagram's id doubles as its page id, and every node and connector written for
            // that diagram carries it as PageId.
            foreach (BusinessProcessDiagram diagram in project.Diagrams)
            {
                string page = diagram.Id.ToString();
                pages.Add(new XElement(Ns + "Page", new XAttribute("Id", page), attribute("Name", diagram.Name)));
                // Pools are written before the diagram's groups, so their processes, activity sets
                // and sub-process pages come first.
                foreach (Pool pool in diagram.Pools)
                {
                    exportPool(pool, page);
                }
                // Groups belong to the diagram rather than to a process, so they go through
                // exportElements with no lane map and no activity or transition holders and are
                // written as artifacts.
                exportElements(new List<GraphicalElement>(diagram.Groups), page, null, null, null);
            }

            // The package id is a fresh GUID, so exporting the same project twice gives different
            // ids; Created is the local time written with its offset.
            XElement package = new XElement(Ns + "Package",
                new XAttribute("Id", Guid.NewGuid().ToString()),
                attribute("Name", project.Name),
                new XElement(Ns + "PackageHeader",
                    new XElement(Ns + "XPDLVersion", "2.1"),
                    new XElement(Ns + "Vendor", ToolId),
                    new XElement(Ns + "Created", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local))));
            // Sections are appended in the order the XPDL 2.1 package schema lists them; empty
            // ones are left out rather than written as empty elements.
            foreach (XElement part in new XElement[] { pages, pools, messageFlows, associations, artifacts, processes })
            {
                if (part.HasElements)
                {
                    package.Add(part);
                }
            }
            // The declaration asks for UTF-8 when the document is saved.
            return new XDocument(new XDeclaration("1.0", "utf-8", null), package);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Writes one pool and its lanes into pools and its process into processes. Lane
        /// coordinates are relative to the pool, but XPDL wants page coordinates, so each lane is
        /// shifted by the pool's position: a lane at (0, 100) in a pool at (50, 20) is written at
        /// (50, 120). The importer subtracts the pool's position again.
        /// </summary>
        private void exportPool(Pool pool, string page)
        {
            // Maps each element held by a lane to that lane's id, so the pool's top-level nodes
            // can be written with a LaneId. An element listed by two lanes keeps the later lane.
            Dictionary<GraphicalElement, string> laneOf = new Dictionary<GraphicalElement, string>();
            XElement lanes = new XElement(Ns + "Lanes");
            foreach (Lane lane in pool.Lanes)
            {
                GraphicalProperties relative = lane.GraphicalProperties;
                // A copy, so shifting it leaves the lane's own properties untouched.
                GraphicalProperties absolute = new GraphicalProperties();
                absolute.CopyValues(relative);
                absolute.X += pool.GraphicalProperties.X;
                absolute.Y += pool.GraphicalProperties.Y;
                lanes.Add(new XElement(Ns + "Lane", new XAttribute("Id", lane.Id), attribute("Name", lane.Name),
                    new XAttribute("ParentPool", pool.Id), nodeGraphics(absolute, page, null)));
                foreach (GraphicalElement element in lane.GetElements())
                {
                    laneOf[element] = lane.Id.ToString();
                }
            }

            // A pool without a process still gets a WorkflowProcess under the id of a new Process,
            // so its Process attribute always names a process in the package.
            Process process = pool.ProcessRef ?? new Process();
            // BoundaryVisible is written as the inverse of MainPool; the importer falls back on it
            // when MainPool is missing. A pool without lanes gets no Lanes element, because null
            // content is ignored.
            pools.Add(new XElement(Ns + "Pool",
                new XAttribute("Id", pool.Id), attribute("Name", pool.Name), new XAttribute("Process", process.Id),
                new XAttribute("Orientation", "HORIZONTAL"), new XAttribute("BoundaryVisible", !pool.MainPool),
                new XAttribute("MainPool", pool.MainPool),
                lanes.HasElements ? lanes : null,
                nodeGraphics(pool.GraphicalProperties, page, null)));

            // The process name falls back on the pool name when the process has none.
            XElement workflow = new XElement(Ns + "WorkflowProcess", new XAttribute("Id", process.Id),
                attribute("Name", process.Name ?? pool.Name), new XElement(Ns + "ProcessHeader"));
            // This holder is passed down through flowObjectContent to every nested embedded
            // sub-process, so the activity sets of sub-processes inside sub-processes all end up
            // flat in this one ActivitySets element.
            XElement sets = new XElement(Ns + "ActivitySets");
            XElement activities = new XElement(Ns + "Activities");
            XElement transitions = new XElement(Ns + "Transitions");
            // Sequence flows of the process become Transitions here; its message flows,
            // associations and artifacts go to the package sections instead.
            exportElements(process.GraphicalElements, page, laneOf, activities, transitions, sets);
            // Children go in the order ActivitySets, Activities, Transitions, each only when
            // non-empty.
            workflow.Add(sets.HasElements ? sets : null, activities.HasElements ? activities : null,
                transitions.HasElements ? transitions : null);
            processes.Add(workflow);
        }

        /// <summary>
        /// Writes a list of elements: flow objects as Activities, artifacts into the package
        /// Artifacts, and lines through exportLine. For groups, activities and transitions are
        /// null, so the flow object and line branches are not meant to be reached from that call.
        /// </summary>
        private void exportElements(List<GraphicalElement> elements, string page, Dictionary<GraphicalElement, string> laneOf,
            XElement activities, XElement transitions, XElement sets = null)
        {
            foreach (GraphicalElement element in elements)
            {
                string lane = null;
                // The map is null for groups and sub-process contents, and a missing key leaves
                // lane null; either way LaneId is omitted.
                if (laneOf != null)
                {
                    laneOf.TryGetValue(element, out lane);
                }

                if (element is FlowObject)
                {
                    // The Activity keeps the model element's id, which transitions, targets and
                    // references written elsewhere point to.
                    XElement activity = new XElement(Ns + "Activity", new XAttribute("Id", element.Id), attribute("Name", element.Name));
                    activity.Add(flowObjectContent((FlowObject)element, sets));
                    SubProcess subProcess = element as SubProcess;
                    if (subProcess != null && subProcess.IsATransaction)
                    {
                        activity.Add(new XAttribute("IsATransaction", true));
                    }
                    Activity work = element as Activity;
                    // Only the loop kind comes from the model; the Standard branch always writes
                    // TestTime After and the multi-instance branch always writes sequential
                    // ordering.
                    if (work != null && work.LoopType != LoopType.None)
                    {
                        activity.Add(new XElement(Ns + "Loop", new XAttribute("LoopType", work.LoopType.ToString()),
                            work.LoopType == LoopType.Standard
                                ? new XElement(Ns + "LoopStandard", new XAttribute("TestTime", "After"))
                                : new XElement(Ns + "LoopMultiInstance", new XAttribute("MI_Ordering", "Sequential"))));
                    }
                    activity.Add(nodeGraphics(element.GraphicalProperties, page, lane));
                    activities.Add(activity);
                }
                else if (element is Artifact)
                {
                    XElement artifact = new XElement(Ns + "Artifact", new XAttribute("Id", element.Id), attribute("Name", element.Name));
                    // Data objects and groups repeat their id and name on an inner element of
                    // their own type; annotations put their text on the Artifact itself.
                    if (element is DataObject)
                    {
                        artifact.Add(new XAttribute("ArtifactType", "DataObject"),
                            new XElement(Ns + "DataObject", new XAttribute("Id", element.Id), attribute("Name", element.Name),
                                attribute("State", ((DataObject)element).State)));
                    }
                    else if (element is Group)
                    {
                        artifact.Add(new XAttribute("ArtifactType", "Group"),
                            new XElement(Ns + "Group", new XAttribute("Id", element.Id), attribute("Name", element.Name)));
                    }
                    else
                    {
                        // Any artifact that is neither a data object nor a group is cast to
                        // Annotation.
                        artifact.Add(new XAttribute("ArtifactType", "Annotation"), attribute("TextAnnotation", ((Annotation)element).Text));
                    }
                    artifact.Add(nodeGraphics(element.GraphicalProperties, page, lane));
                    artifacts.Add(artifact);
                }
                else if (element is ConnectingObject)
                {
                    // The transitions holder is the pool's for process lines and the activity
                    // set's for lines inside an embedded sub-process.
                    exportLine((ConnectingObject)element, page, transitions);
                }
            }
        }

        /// <summary>
        /// Returns the child that gives the XPDL activity its kind: Route for gateways, Event for
        /// events, BlockActivity for embedded sub-processes and Implementation for everything else.
        /// The checks run in that order, and whatever reaches the end without being a reusable or
        /// reference sub-process is cast to Task.
        /// </summary>
        private object flowObjectContent(FlowObject element, XElement sets)
        {
            if (element is Gateway)
            {
                Gateway gateway = (Gateway)element;
                // GatewayType is written as the enum name; the importer also accepts the XPDL
                // spellings AND, OR and XOR.
                XElement route = new XElement(Ns + "Route", new XAttribute("GatewayType", gateway.GatewayType.ToString()));
                if (gateway is ExclusiveGateway)
                {
                    // Event is written only for a gateway that is both exclusive and event-based;
                    // other exclusive gateways get Data.
                    route.Add(new XAttribute("ExclusiveType", gateway is EventBasedGateway ? "Event" : "Data"));
                }
                if (gateway is DataBasedGateway)
                {
                    route.Add(new XAttribute("MarkerVisible", ((DataBasedGateway)gateway).MarkerVisible));
                }
                return route;
            }
            if (element is StartEvent)
            {
                // Start events name their kind in Trigger and wrap multiple triggers in
                // TriggerMultiple; intermediate events use TriggerIntermediateMultiple, and end
                // events use Result and ResultMultiple.
                return eventContent("StartEvent", "Trigger", "TriggerMultiple", ((StartEvent)element).Trigger, null);
            }
            if (element is IntermediateEvent)
            {
                IntermediateEvent intermediate = (IntermediateEvent)element;
                // Target holds the id of the event's Target element and is left out when there is
                // none.
                return eventContent("IntermediateEvent", "Trigger", "TriggerIntermediateMultiple", intermediate.Trigger,
                    intermediate.Target != null ? new XAttribute("Target", intermediate.Target.Id) : null);
            }
            if (element is EndEvent)
            {
                return eventContent("EndEvent", "Result", "ResultMultiple", ((EndEvent)element).Result, null);
            }
            if (element is EmbeddedSubProcess)
            {
                EmbeddedSubProcess embedded = (EmbeddedSubProcess)element;
                // The sub-process id serves as both its page id and its activity set id; the
                // importer relies on this match to put artifacts of that page into the
                // sub-process.
                string setPage = embedded.Id.ToString();
                pages.Add(new XElement(Ns + "Page", new XAttribute("Id", setPage), attribute("Name", embedded.Name)));
                XElement activities = new XElement(Ns + "Activities");
                XElement transitions = new XElement(Ns + "Transitions");
                // Contents are written on the sub-process page with no lanes, and their own nested
                // sets go into the same shared sets holder. The sub-process's groups follow as
                // artifacts on that page.
                exportElements(embedded.GraphicalElements, setPage, null, activities, transitions, sets);
                exportElements(new List<GraphicalElement>(embedded.Groups), setPage, null, null, null);
                // AdHoc is written only when true.
                sets.Add(new XElement(Ns + "ActivitySet", new XAttribute("Id", setPage), attribute("Name", embedded.Name),
                    embedded.AdHoc ? new XAttribute("AdHoc", true) : null,
                    activities.HasElements ? activities : null, transitions.HasElements ? transitions : null));
                // View records whether the sub-process is drawn expanded.
                return new XElement(Ns + "BlockActivity", new XAttribute("ActivitySetId", setPage),
                    new XAttribute("View", embedded.GraphicalProperties.Expanded ? "EXPANDED" : "COLLAPSED"));
            }

            XElement implementation;
            if (element is ReusableSubProcess)
            {
                ReusableSubProcess reusable = (ReusableSubProcess)element;
                Process called = reusable.ProcessRef;
                // With no process set, the called process is the first pool's process of the
                // referenced diagram; with neither, SubFlow has no Id.
                if (called == null && reusable.DiagramRef != null && reusable.DiagramRef.Pools.Count > 0)
                {
                    called = reusable.DiagramRef.Pools[0].ProcessRef;
                }
                implementation = new XElement(Ns + "SubFlow", called != null ? new XAttribute("Id", called.Id) : null);
            }
            else if (element is ReferenceSubProcess)
            {
                SubProcess referred = ((ReferenceSubProcess)element).SubProcessRef;
                implementation = new XElement(Ns + "Reference", referred != null ? new XAttribute("ActivityId", referred.Id) : null);
            }
            else
            {
                // TaskType indexes TaskElements, so that table's order has to match the enum. A
                // null entry, such as index 0, gives the No element; a task whose type maps to
                // entry 4 is written as Task with a TaskUser child.
                Task task = (Task)element;
                string name = TaskElements[(int)task.TaskType];
                ReferenceTask reference = task as ReferenceTask;
                // TaskRef is written only for a reference task whose TaskRef is set.
                implementation = name == null
                    ? new XElement(Ns + "No")
                    : new XElement(Ns + "Task", new XElement(Ns + name,
                        reference != null && reference.TaskRef != null ? new XAttribute("TaskRef", reference.TaskRef.Id) : null));
            }
            return new XElement(Ns + "Implementation", implementation);
        }

        /// <summary>
        /// Builds an Event element wrapping a StartEvent, IntermediateEvent or EndEvent named by
        /// kind. The collection's own type picks the Trigger or Result value from DetailNames; each
        /// detail is then written as the element DetailElements gives its type. For a collection of
        /// type Multiple the details go inside an extra element, so a multiple start event with a
        /// message and a timer becomes StartEvent/TriggerMultiple holding TriggerResultMessage and
        /// TriggerTimer.
        /// </summary>
        private static XElement eventContent(string kind, string detailAttribute, string multiple, EventDetailCollection details, XAttribute target)
        {
            EventDetailType type = details.EventDetailType;
            XElement evt = new XElement(Ns + kind, new XAttribute(detailAttribute, DetailNames[(int)type]), target);
            XElement holder = evt;
            if (type == EventDetailType.Multiple)
            {
                holder = new XElement(Ns + multiple);
                evt.Add(holder);
            }
            foreach (EventDetail detail in details)
            {
                string name = DetailElements[(int)detail.EventDetailType];
                // None, Terminate and Multiple details have no element and are dropped; a
                // Terminate result shows only in the Result value.
                if (name != null)
                {
                    XElement element = new XElement(Ns + name);
                    if (detail is LinkEventDetail)
                    {
                        element.Add(attribute("Name", ((LinkEventDetail)detail).Name));
                    }
                    // Message and signal details record their direction as CatchThrow THROW or
                    // CATCH.
                    if (detail is MessageEventDetail || detail is SignalEventDetail)
                    {
                        bool isThrow = detail is MessageEventDetail ? ((MessageEventDetail)detail).IsThrow : ((SignalEventDetail)detail).IsThrow;
                        element.Add(new XAttribute("CatchThrow", isThrow ? "THROW" : "CATCH"));
                    }
                    holder.Add(element);
                }
            }
            return new XElement(Ns + "Event", evt);
        }

        /// <summary>
        /// Writes one line as a Transition into the given holder, or as a package-level MessageFlow
        /// or Association. A line with a missing end, or with an end that is itself a line, is not
        /// written, since XPDL connects only nodes.
        /// </summary>
        private void exportLine(ConnectingObject line, string page, XElement transitions)
        {
            if (line.SourceRef == null || line.TargetRef == null || line.SourceRef is ConnectingObject || line.TargetRef is ConnectingObject)
            {
                return;
            }
            // Each bend point becomes a Coordinates element, in the line's point order.
            XElement graphics = new XElement(Ns + "ConnectorGraphicsInfos",
                new XElement(Ns + "ConnectorGraphicsInfo", new XAttribute("ToolId", ToolId), new XAttribute("PageId", page),
                    colors(line.GraphicalProperties), line.Points.ConvertAll(p => (object)coordinates(p.X, p.Y))));

            if (line is SequenceFlow)
            {
                // A sequence flow whose ends are not both flow objects is dropped.
                if (line.SourceRef is FlowObject && line.TargetRef is FlowObject)
                {
                    ConditionType condition = ((SequenceFlow)line).ConditionType;
                    // Default becomes OTHERWISE and any other condition CONDITION; a None
                    // condition writes no Condition element.
                    transitions.Add(new XElement(Ns + "Transition", new XAttribute("Id", line.Id), attribute("Name", line.Name),
                        new XAttribute("From", line.SourceRef.Id), new XAttribute("To", line.TargetRef.Id),
                        condition == ConditionType.None ? null
                            : new XElement(Ns + "Condition", new XAttribute("Type", condition == ConditionType.Default ? "OTHERWISE" : "CONDITION")),
                        graphics));
                }
            }
            else
            {
                // Any line that is not a sequence or message flow is written as an association,
                // always with AssociationDirection None.
                bool message = line is MessageFlow;
                XElement flow = new XElement(Ns + (message ? "MessageFlow" : "Association"), new XAttribute("Id", line.Id),
                    attribute("Name", line.Name), new XAttribute("Source", line.SourceRef.Id), new XAttribute("Target", line.TargetRef.Id),
                    message ? null : new XAttribute("AssociationDirection", "None"), graphics);
                (message ? messageFlows : associations).Add(flow);
            }
        }

        /// <summary>
        /// Builds the NodeGraphicsInfos block for a node on the given page; LaneId is left out when
        /// lane is null.
        /// </summary>
        private static XElement nodeGraphics(GraphicalProperties properties, string page, string lane)
        {
            return new XElement(Ns + "NodeGraphicsInfos",
                new XElement(Ns + "NodeGraphicsInfo", new XAttribute("ToolId", ToolId), new XAttribute("PageId", page),
                    attribute("LaneId", lane), new XAttribute("Width", properties.Width), new XAttribute("Height", properties.Height),
                    colors(properties), coordinates(properties.X, properties.Y)));
        }

        /// <summary>
        /// Color.FromArgb(ToArgb()) turns named colors into plain ARGB values, so
        /// ColorTranslator.ToHtml writes #RRGGBB rather than a color name; alpha has no place in
        /// that form and is not written.
        /// </summary>
        private static object[] colors(GraphicalProperties properties)
        {
            return new object[]
            {
                new XAttribute("BorderColor", ColorTranslator.ToHtml(Color.FromArgb(properties.BorderColor.ToArgb()))),
                new XAttribute("FillColor", ColorTranslator.ToHtml(Color.FromArgb(properties.BackgroundColor.ToArgb())))
            };
        }

        /// <summary>
        /// LINQ to XML formats the floats with XmlConvert, independent of the current culture,
        /// which matches the XmlConvert.ToSingle used on import.
        /// </summary>
        private static XElement coordinates(float x, float y)
        {
            return new XElement(Ns + "Coordinates", new XAttribute("XCoordinate", x), new XAttribute("YCoordinate", y));
        }

        /// <summary>
        /// Returns null for a null value, and LINQ to XML ignores null content, so optional
        /// attributes can be passed inline without checks.
        /// </summary>
        private static XAttribute attribute(string name, string value)
        {
            return value != null ? new XAttribute(name, value) : null;
        }

        #endregion
    }
}
