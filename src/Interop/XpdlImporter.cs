/*
 * Rebuilds one diagram from an XPDL 2.1 package in three passes. Import first picks the page of
 * the first pool and creates that page's pools, each with lanes and a workflow process read
 * through readActivities and createFlowObject. It then adds the package-level artifacts, message
 * flows and associations. Last, it runs the deferred actions in references, which link
 * sub-processes, tasks and events to elements that may only exist once everything is built. All
 * passes share the elements map from XPDL id to new element and the containers map that createLine
 * uses to place lines; this state lives on the instance, so an importer serves one Import call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;

namespace PrireNor.PM.Interop
{
    /// <summary>
    /// Reads the first page (diagram) of an XPDL 2.1 package into a new diagram, building every
    /// element with the <see cref="ElementFactory"/> and giving it new ids. A package without pools
    /// gets one main pool per workflow process.
    /// </summary>
    internal class XpdlImporter
    {
        #region Fields

        /// <summary>
        /// The same namespace the exporter writes, so only elements in that namespace are read.
        /// </summary>
        private static readonly XNamespace Ns = XpdlExporter.Ns;

        private readonly Project project;
        private readonly ElementFactory factory = ElementFactory.GetElementFactory();
        /// <summary>
        /// Maps each XPDL Id to the element built for it, and a repeated id keeps the later
        /// element. File ids are only lookup keys; the built elements keep the ids the factory
        /// gives them.
        /// </summary>
        private readonly Dictionary<string, GraphicalElement> elements = new Dictionary<string, GraphicalElement>();
        /// <summary>
        /// The element list each registered node or line sits in, used to choose where a message
        /// flow or association goes.
        /// </summary>
        private readonly Dictionary<GraphicalElement, List<GraphicalElement>> containers = new Dictionary<GraphicalElement, List<GraphicalElement>>();
        /// <summary>
        /// Activity set id to the embedded sub-process built from it. The exporter writes that same
        /// id as the sub-process page id, so createArtifact uses this map to put artifacts of that
        /// page into the sub-process.
        /// </summary>
        private readonly Dictionary<string, EmbeddedSubProcess> setPages = new Dictionary<string, EmbeddedSubProcess>();
        /// <summary>
        /// WorkflowProcess id to the Process of the pool that read it, for resolveCall.
        /// </summary>
        private readonly Dictionary<string, Process> processes = new Dictionary<string, Process>();
        /// <summary>
        /// Actions run at the end of Import, after every node and line exists, to set
        /// cross-references that may point forward in the file or into another pool.
        /// </summary>
        private readonly List<System.Action> references = new List<System.Action>();
        private BusinessProcessDiagram diagram;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an importer for the project the diagram goes into.
        /// </summary>
        public XpdlImporter(Project project)
        {
            this.project = project;
        }

        #endregion

        #region Import

        /// <summary>
        /// Builds the diagram; null when the package holds no pool and no process.
        /// </summary>
        public BusinessProcessDiagram Import(XDocument document, string defaultName)
        {
            XElement package = document.Root;
            // A document whose root is not an XPDL 2.1 Package is rejected with FormatException.
            if (package == null || package.Name != Ns + "Package")
            {
                throw new FormatException("The file is not an XPDL 2.1 package.");
            }
            // Workflow processes by id; a repeated id keeps the last one.
            Dictionary<string, XElement> workflows = new Dictionary<string, XElement>();
            foreach (XElement workflow in package.Elements(Ns + "WorkflowProcesses").Elements(Ns + "WorkflowProcess"))
            {
                workflows[(string)workflow.Attribute("Id")] = workflow;
            }

            List<XElement> pools = package.Elements(Ns + "Pools").Elements(Ns + "Pool").ToList();
            // Only one page is read: the page of the first pool, taken from the graphics info this
            // tool wrote when there is one. Pools on other pages are skipped.
            string page = pools.Count > 0 ? pageOf(pools[0]) : null;
            XElement pageElement = package.Elements(Ns + "Pages").Elements(Ns + "Page").FirstOrDefault(p => (string)p.Attribute("Id") == page);
            diagram = new BusinessProcessDiagram();
            // The name comes from the page, else from the package, else from defaultName.
            diagram.Name = (string)pageElement?.Attribute("Name") ?? (string)package.Attribute("Name") ?? defaultName;

            // With no pools, each workflow process gets its own main pool without graphics. page
            // is null in this case, so the loop below does nothing.
            if (pools.Count == 0)
            {
                foreach (XElement workflow in workflows.Values)
                {
                    Pool pool = createPool(null, workflow);
                    pool.MainPool = true;
                }
            }
            foreach (XElement poolElement in pools.Where(p => pageOf(p) == page))
            {
                XElement workflow;
                // A missing Process attribute is looked up as the empty key, which finds no
                // workflow, so the pool is left with only its lanes and graphics.
                workflows.TryGetValue((string)poolElement.Attribute("Process") ?? "", out workflow);
                createPool(poolElement, workflow);
            }
            // Neither pools nor processes were found.
            if (diagram.Pools.Count == 0)
            {
                return null;
            }

            // Artifacts are read after all pools, so poolAt can place them and setPages already
            // knows every sub-process page.
            foreach (XElement artifact in package.Elements(Ns + "Artifacts").Elements(Ns + "Artifact"))
            {
                createArtifact(artifact, page);
            }
            // Message flows and associations come after the artifacts, so they can end on
            // artifacts as well as on pools and activities.
            foreach (XElement flow in package.Elements(Ns + "MessageFlows").Elements(Ns + "MessageFlow"))
            {
                createLine(flow, ConnectingObjectType.MessageFlow, "Source", "Target", null);
            }
            foreach (XElement association in package.Elements(Ns + "Associations").Elements(Ns + "Association"))
            {
                createLine(association, ConnectingObjectType.Association, "Source", "Target", null);
            }
            // The deferred lookups run last, in the order they were queued.
            foreach (System.Action resolve in references)
            {
                resolve();
            }
            return diagram;
        }

        #endregion

        #region Swimlanes and processes

        /// <summary>
        /// Builds a pool through the factory. When a Pool element is given, it also reads the name,
        /// main flag, graphics and lanes; when a workflow is given, it reads the process contents
        /// into the pool's process. The pool is added to the diagram last.
        /// </summary>
        private Pool createPool(XElement poolElement, XElement workflow)
        {
            Pool pool = (Pool)create(GraphicalElementType.Swimlane, d => d.SwimlaneDescription = SwimlaneType.Pool);
            if (poolElement != null)
            {
                pool.Name = (string)poolElement.Attribute("Name");
                // MainPool wins when present; otherwise a pool with BoundaryVisible false is main,
                // and a pool with neither attribute is not.
                pool.MainPool = (bool?)poolElement.Attribute("MainPool") ?? !((bool?)poolElement.Attribute("BoundaryVisible") ?? true);
                readGraphics(poolElement, pool.GraphicalProperties);
                // Registering the pool lets message flows end on it and places such lines in this
                // pool's process.
                register(poolElement, pool, pool.ProcessRef.GraphicalElements);
                foreach (XElement laneElement in poolElement.Elements(Ns + "Lanes").Elements(Ns + "Lane"))
                {
                    Lane lane = (Lane)create(GraphicalElementType.Swimlane, d => d.SwimlaneDescription = SwimlaneType.Lane);
                    lane.Name = (string)laneElement.Attribute("Name");
                    lane.ParentPool = pool;
                    readGraphics(laneElement, lane.GraphicalProperties);
                    // Lanes come in page coordinates and are made relative to the pool, which
                    // undoes the exporter's shift: a lane written at (50, 120) in a pool at (50,
                    // 20) becomes (0, 100). This depends on the pool's graphics having been read
                    // first.
                    lane.GraphicalProperties.X -= pool.GraphicalProperties.X;
                    lane.GraphicalProperties.Y -= pool.GraphicalProperties.Y;
                    // The lane is registered with the pool's process list as its container but is
                    // held in pool.Lanes, not in that list.
                    register(laneElement, lane, pool.ProcessRef.GraphicalElements);
                    pool.Lanes.Add(lane);
                }
            }
            if (workflow != null)
            {
                pool.ProcessRef.Name = (string)workflow.Attribute("Name");
                // Keyed by the workflow id, so a SubFlow in this package can be linked to this
                // process.
                processes[(string)workflow.Attribute("Id")] = pool.ProcessRef;
                readActivities(workflow, workflow, pool.ProcessRef.GraphicalElements);
            }
            diagram.Pools.Add(pool);
            return pool;
        }

        /// <summary>
        /// Reads a workflow process's or activity set's Activities, then its Transitions, into
        /// list. All activities of the scope come first, so each transition finds both of its ends.
        /// workflow is passed unchanged into nested calls, so every BlockActivity looks up its set
        /// at process level, where the exporter writes all of them.
        /// </summary>
        private void readActivities(XElement scope, XElement workflow, List<GraphicalElement> list)
        {
            foreach (XElement activity in scope.Elements(Ns + "Activities").Elements(Ns + "Activity"))
            {
                GraphicalElement element = createFlowObject(activity, workflow);
                element.Name = (string)activity.Attribute("Name");
                readGraphics(activity, element.GraphicalProperties);
                register(activity, element, list);
                list.Add(element);
            }
            foreach (XElement transition in scope.Elements(Ns + "Transitions").Elements(Ns + "Transition"))
            {
                // A transition with an unknown end yields null and gets no condition.
                SequenceFlow flow = (SequenceFlow)createLine(transition, ConnectingObjectType.SequenceFlow, "From", "To", list);
                string condition = (string)transition.Element(Ns + "Condition")?.Attribute("Type");
                if (flow != null && condition != null)
                {
                    // OTHERWISE and DEFAULTEXCEPTION become Default and any other Type becomes
                    // Conditional; without a Condition element the flow keeps the factory's
                    // condition type.
                    flow.ConditionType = condition == "OTHERWISE" || condition == "DEFAULTEXCEPTION" ? ConditionType.Default : ConditionType.Conditional;
                }
            }
        }

        #endregion

        #region Flow objects

        /// <summary>
        /// Chooses the model element from the first of Route, Event, BlockActivity, SubFlow or
        /// Reference found on the Activity, in that order; anything else becomes a task.
        /// Transaction and loop settings are then read for whatever activity came out.
        /// </summary>
        private GraphicalElement createFlowObject(XElement activity, XElement workflow)
        {
            XElement route = activity.Element(Ns + "Route");
            // The first child of Event names the event kind.
            XElement evt = activity.Element(Ns + "Event")?.Elements().FirstOrDefault();
            XElement block = activity.Element(Ns + "BlockActivity");
            XElement implementation = activity.Element(Ns + "Implementation")?.Elements().FirstOrDefault();
            GraphicalElement element;

            if (route != null)
            {
                string type = (string)route.Attribute("GatewayType") ?? "Exclusive";
                // XPDL's AND, OR and XOR map to Parallel, Inclusive and Exclusive, and a missing
                // attribute to Exclusive. Any other value must be a GatewayType name, as the
                // exporter writes, or Enum.Parse throws.
                GatewayType gatewayType = type == "AND" ? GatewayType.Parallel : type == "OR" ? GatewayType.Inclusive
                    : type == "XOR" ? GatewayType.Exclusive : (GatewayType)Enum.Parse(typeof(GatewayType), type);
                element = create(GraphicalElementType.FlowObject, d =>
                {
                    d.FlowObjectDescription.Type = FlowObjectType.Gateway;
                    d.FlowObjectDescription.GatewayDescription.Type = gatewayType;
                    d.FlowObjectDescription.GatewayDescription.ExclusiveType =
                        (string)route.Attribute("ExclusiveType") == "Event" ? ExclusiveType.EventBased : ExclusiveType.DataBased;
                });
                XAttribute marker = route.Attribute("MarkerVisible");
                if (element is DataBasedGateway && marker != null)
                {
                    ((DataBasedGateway)element).MarkerVisible = (bool)marker;
                }
            }
            else if (evt != null)
            {
                element = createEvent(evt);
            }
            else if (block != null)
            {
                EmbeddedSubProcess embedded = (EmbeddedSubProcess)createActivity(ActivityType.SubProcess, TaskType.None, SubProcessType.Embedded);
                embedded.GraphicalProperties.Expanded = (string)block.Attribute("View") == "EXPANDED";
                // The set is searched at process level; when it is missing, the embedded
                // sub-process stays empty.
                string setId = (string)block.Attribute("ActivitySetId");
                XElement set = workflow.Elements(Ns + "ActivitySets").Elements(Ns + "ActivitySet").FirstOrDefault(s => (string)s.Attribute("Id") == setId);
                if (set != null)
                {
                    setPages[setId] = embedded;
                    embedded.AdHoc = (bool?)set.Attribute("AdHoc") ?? false;
                    readActivities(set, workflow, embedded.GraphicalElements);
                }
                element = embedded;
            }
            else if (implementation != null && implementation.Name == Ns + "SubFlow")
            {
                ReusableSubProcess reusable = (ReusableSubProcess)createActivity(ActivityType.SubProcess, TaskType.None, SubProcessType.Reusable);
                string called = (string)implementation.Attribute("Id");
                // The call is resolved at the end, because the called process may belong to a pool
                // read later.
                references.Add(() => resolveCall(reusable, called));
                element = reusable;
            }
            else if (implementation != null && implementation.Name == Ns + "Reference")
            {
                ReferenceSubProcess reference = (ReferenceSubProcess)createActivity(ActivityType.SubProcess, TaskType.None, SubProcessType.Reference);
                string referred = (string)implementation.Attribute("ActivityId");
                // The reference stays null when the id is unknown or names something other than a
                // sub-process.
                references.Add(() => reference.SubProcessRef = find(referred) as SubProcess);
                element = reference;
            }
            else
            {
                // Only a Task implementation names a task kind; No or a missing implementation
                // gives TaskType.None. The child's name is looked up in TaskElements, so TaskSend
                // at position 3 becomes (TaskType)3, while an unknown name gives -1 and None.
                XElement taskKind = implementation != null && implementation.Name == Ns + "Task" ? implementation.Elements().FirstOrDefault() : null;
                int index = taskKind != null ? Array.IndexOf(XpdlExporter.TaskElements, taskKind.Name.LocalName) : -1;
                element = createActivity(ActivityType.Task, index > 0 ? (TaskType)index : TaskType.None, SubProcessType.Embedded);
                ReferenceTask referenceTask = element as ReferenceTask;
                // A ReferenceTask can only come from a task kind that was found, so taskKind is
                // set here.
                if (referenceTask != null)
                {
                    string referred = (string)taskKind.Attribute("TaskRef");
                    references.Add(() => referenceTask.TaskRef = find(referred) as Task);
                }
            }

            SubProcess subProcess = element as SubProcess;
            if (subProcess != null)
            {
                subProcess.IsATransaction = (bool?)activity.Attribute("IsATransaction") ?? false;
            }
            Activity work = element as Activity;
            XElement loop = activity.Element(Ns + "Loop");
            if (work != null && loop != null)
            {
                // Only MultiInstance gives a multi-instance loop; every other LoopType value is
                // read as standard. The new loop object keeps its defaults, because TestTime and
                // MI_Ordering are not read.
                work.LoopType = (string)loop.Attribute("LoopType") == "MultiInstance" ? LoopType.MultiInstance : LoopType.Standard;
                if (work.LoopType == LoopType.Standard)
                {
                    work.StandardLoop = new StandardLoop();
                }
                else
                {
                    work.MultiInstanceLoop = new MultiInstanceLoop();
                }
            }
            return element;
        }

        private GraphicalElement createActivity(ActivityType type, TaskType taskType, SubProcessType subProcessType)
        {
            return create(GraphicalElementType.FlowObject, d =>
            {
                d.FlowObjectDescription.Type = FlowObjectType.Activity;
                d.FlowObjectDescription.ActivityDescription.Type = type;
                d.FlowObjectDescription.ActivityDescription.TaskType = taskType;
                d.FlowObjectDescription.ActivityDescription.SubProcessType = subProcessType;
            });
        }

        /// <summary>
        /// The element name picks a start, intermediate or end event. The Trigger or Result value
        /// is looked up in DetailNames, and a missing or unknown value (index 0 or -1) gives None.
        /// </summary>
        private GraphicalElement createEvent(XElement evt)
        {
            EventType type = evt.Name.LocalName == "EndEvent" ? EventType.End
                : evt.Name.LocalName == "IntermediateEvent" ? EventType.Intermediate : EventType.Start;
            string detail = (string)evt.Attribute(type == EventType.End ? "Result" : "Trigger") ?? "None";
            int index = Array.IndexOf(XpdlExporter.DetailNames, detail);
            Event created = (Event)create(GraphicalElementType.FlowObject, d =>
            {
                d.FlowObjectDescription.Type = FlowObjectType.Event;
                d.FlowObjectDescription.EventDescription.Type = type;
                d.FlowObjectDescription.EventDescription.EventDetailType = index > 0 ? (EventDetailType)index : EventDetailType.None;
            });

            EventDetailCollection details = created is StartEvent ? ((StartEvent)created).Trigger
                : created is EndEvent ? ((EndEvent)created).Result : ((IntermediateEvent)created).Trigger;
            IEnumerable<XElement> parts = evt.Elements();
            // For Multiple the details sit one level deeper, inside the multiple wrapper element.
            if (index == (int)EventDetailType.Multiple)
            {
                parts = parts.Elements();
            }
            List<EventDetail> read = parts.Select(readDetail).Where(d => d != null).ToList();
            // The factory's details are replaced only when something was read and the type is
            // neither None nor Terminate; Terminate has no detail element, so its factory-made
            // details stay.
            if (read.Count > 0 && index > 0 && index != (int)EventDetailType.Terminate)
            {
                details.Clear();
                details.AddRange(read);
            }

            IntermediateEvent intermediate = created as IntermediateEvent;
            string target = (string)evt.Attribute("Target");
            if (intermediate != null && target != null)
            {
                // The target activity may be read later, so the link is deferred.
                references.Add(() => intermediate.Target = find(target) as Activity);
            }
            return created;
        }

        /// <summary>
        /// Maps a detail element back to its type by its position in DetailElements. None,
        /// Terminate and Multiple have no entry and unknown names give -1, so all of these return
        /// null. ResultError, for example, is at position 3 and becomes an Error detail.
        /// </summary>
        private static EventDetail readDetail(XElement element)
        {
            int index = Array.IndexOf(XpdlExporter.DetailElements, element.Name.LocalName);
            if (index <= 0)
            {
                return null;
            }
            // Anything other than THROW, including a missing attribute, is read as catching.
            bool isThrow = (string)element.Attribute("CatchThrow") == "THROW";
            switch ((EventDetailType)index)
            {
                case EventDetailType.Message:
                    return new MessageEventDetail() { IsThrow = isThrow };
                case EventDetailType.Signal:
                    return new SignalEventDetail() { IsThrow = isThrow };
                case EventDetailType.Link:
                    return new LinkEventDetail() { Name = (string)element.Attribute("Name") };
                default:
                    return new EventDetail((EventDetailType)index);
            }
        }

        /// <summary>
        /// Links a reusable sub-process to the process with that id. It looks first among the
        /// processes of this import, within the new diagram, and then among the pools of diagrams
        /// already in the project, comparing id strings. With no id or no match, the sub-process
        /// stays unlinked.
        /// </summary>
        private void resolveCall(ReusableSubProcess reusable, string processId)
        {
            Process called;
            if (processId == null)
            {
                return;
            }
            if (processes.TryGetValue(processId, out called))
            {
                reusable.DiagramRef = diagram;
                reusable.ProcessRef = called;
                return;
            }
            foreach (BusinessProcessDiagram candidate in project.Diagrams)
            {
                foreach (Pool pool in candidate.Pools)
                {
                    if (pool.ProcessRef != null && pool.ProcessRef.Id.ToString() == processId)
                    {
                        reusable.DiagramRef = candidate;
                        reusable.ProcessRef = pool.ProcessRef;
                        return;
                    }
                }
            }
        }

        #endregion

        #region Artifacts and lines

        private void createArtifact(XElement artifact, string page)
        {
            string artifactPage = pageOf(artifact);
            EmbeddedSubProcess embedded = null;
            // Keeps only artifacts on the imported page or on a sub-process page met while reading
            // activities; any others are skipped. An artifact with no page is kept only when the
            // imported page is null as well.
            if (artifactPage != page && (artifactPage == null || !setPages.TryGetValue(artifactPage, out embedded)))
            {
                return;
            }

            string kind = (string)artifact.Attribute("ArtifactType");
            // Group and Annotation are read by name; any other or missing ArtifactType becomes a
            // data object.
            ArtifactType type = kind == "Group" ? ArtifactType.Group : kind == "Annotation" ? ArtifactType.Annotation : ArtifactType.DataObject;
            GraphicalElement element = create(GraphicalElementType.Artifact, d => d.ArtifactDescription = type);
            element.Name = (string)artifact.Attribute("Name");
            readGraphics(artifact, element.GraphicalProperties);
            if (element is DataObject)
            {
                ((DataObject)element).State = (string)artifact.Element(Ns + "DataObject")?.Attribute("State");
            }
            else if (element is Annotation)
            {
                ((Annotation)element).Text = (string)artifact.Attribute("TextAnnotation");
            }

            // Groups belong to the diagram or the embedded sub-process rather than to a process
            // list, so they are registered without a container, and a line to a group takes its
            // other end's list.
            if (element is Group)
            {
                (embedded != null ? embedded.Groups : diagram.Groups).Add((Group)element);
                register(artifact, element, null);
                return;
            }
            // Other artifacts go into their embedded sub-process, or into the process of the pool
            // found by poolAt.
            List<GraphicalElement> list = embedded != null ? embedded.GraphicalElements : poolAt(element.GraphicalProperties).ProcessRef.GraphicalElements;
            register(artifact, element, list);
            list.Add(element);
        }

        /// <summary>
        /// Returns the first non-main pool whose rectangle holds the element's centre, else the
        /// main pool, else the first pool. A data object at (100, 50) sized 40 by 20 is placed by
        /// its centre (120, 60).
        /// </summary>
        private Pool poolAt(GraphicalProperties properties)
        {
            PointF centre = new PointF(properties.X + properties.Width / 2, properties.Y + properties.Height / 2);
            Pool pool = diagram.Pools.FirstOrDefault(p => !p.MainPool
                && new RectangleF(p.GraphicalProperties.Location, p.GraphicalProperties.Size).Contains(centre));
            return pool ?? diagram.GetMainPool() ?? diagram.Pools[0];
        }

        /// <summary>
        /// Builds a line between two registered elements, or returns null when either end is
        /// unknown. With no list given, the line goes into its source's container, or into its
        /// target's when the source has none; for an artifact source the target is tried first, so
        /// an association from a data object to a task in a sub-process lands in that sub-process.
        /// Failing both, the first pool's process takes it.
        /// </summary>
        private ConnectingObject createLine(XElement element, ConnectingObjectType type, string from, string to, List<GraphicalElement> list)
        {
            GraphicalElement source = find((string)element.Attribute(from));
            GraphicalElement target = find((string)element.Attribute(to));
            if (source == null || target == null)
            {
                return null;
            }
            if (list == null)
            {
                List<GraphicalElement> sourceList, targetList;
                containers.TryGetValue(source, out sourceList);
                containers.TryGetValue(target, out targetList);
                list = (source is Artifact ? targetList ?? sourceList : sourceList ?? targetList) ?? diagram.Pools[0].ProcessRef.GraphicalElements;
            }

            ConnectingObject line = factory.Create(type);
            line.Name = (string)element.Attribute("Name");
            line.SourceRef = source;
            line.TargetRef = target;
            // Only the first ConnectorGraphicsInfo is read, and a missing coordinate becomes 0.
            XElement graphics = element.Elements(Ns + "ConnectorGraphicsInfos").Elements(Ns + "ConnectorGraphicsInfo").FirstOrDefault();
            if (graphics != null)
            {
                readColors(graphics, line.GraphicalProperties);
                foreach (XElement point in graphics.Elements(Ns + "Coordinates"))
                {
                    line.Points.Add(new PointF(coordinate(point, "XCoordinate", 0), coordinate(point, "YCoordinate", 0)));
                }
            }
            // The line is registered under its id too, so find can return it.
            register(element, line, list);
            list.Add(line);
            return line;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Fills a fresh descriptor through the callback and lets the factory build the matching
        /// element class.
        /// </summary>
        private GraphicalElement create(GraphicalElementType type, System.Action<GraphicalElementDescriptor> describe)
        {
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor();
            descriptor.Type = type;
            describe(descriptor);
            return factory.Create(descriptor);
        }

        /// <summary>
        /// A source without an Id is not registered in elements, and a null container leaves the
        /// element out of containers.
        /// </summary>
        private void register(XElement source, GraphicalElement element, List<GraphicalElement> container)
        {
            string id = (string)source.Attribute("Id");
            if (id != null)
            {
                elements[id] = element;
            }
            if (container != null)
            {
                containers[element] = container;
            }
        }

        /// <summary>
        /// Returns null for a null or unknown id.
        /// </summary>
        private GraphicalElement find(string id)
        {
            GraphicalElement element = null;
            if (id != null)
            {
                elements.TryGetValue(id, out element);
            }
            return element;
        }

        private static string pageOf(XElement element)
        {
            return (string)nodeGraphics(element)?.Attribute("PageId");
        }

        /// <summary>
        /// Prefers the graphics info written with this tool's ToolId and otherwise takes the first
        /// one.
        /// </summary>
        private static XElement nodeGraphics(XElement element)
        {
            IEnumerable<XElement> infos = element.Elements(Ns + "NodeGraphicsInfos").Elements(Ns + "NodeGraphicsInfo");
            return infos.FirstOrDefault(i => (string)i.Attribute("ToolId") == XpdlExporter.ToolId) ?? infos.FirstOrDefault();
        }

        /// <summary>
        /// Missing attributes keep the current values, because each one is read with the current
        /// value as its fallback.
        /// </summary>
        private static void readGraphics(XElement element, GraphicalProperties properties)
        {
            XElement info = nodeGraphics(element);
            if (info != null)
            {
                properties.Width = coordinate(info, "Width", properties.Width);
                properties.Height = coordinate(info, "Height", properties.Height);
                XElement point = info.Element(Ns + "Coordinates");
                if (point != null)
                {
                    properties.X = coordinate(point, "XCoordinate", properties.X);
                    properties.Y = coordinate(point, "YCoordinate", properties.Y);
                }
                readColors(info, properties);
            }
        }

        /// <summary>
        /// An empty or missing color keeps the current value; ColorTranslator.FromHtml reads
        /// #RRGGBB as well as color names.
        /// </summary>
        private static void readColors(XElement info, GraphicalProperties properties)
        {
            string border = (string)info.Attribute("BorderColor");
            string fill = (string)info.Attribute("FillColor");
            if (!string.IsNullOrEmpty(border))
            {
                properties.BorderColor = ColorTranslator.FromHtml(border);
            }
            if (!string.IsNullOrEmpty(fill))
            {
                properties.BackgroundColor = ColorTranslator.FromHtml(fill);
            }
        }

        /// <summary>
        /// XmlConvert.ToSingle does not depend on the current culture and throws FormatException on
        /// text that is not a number.
        /// </summary>
        private static float coordinate(XElement element, string name, float fallback)
        {
            string value = (string)element.Attribute(name);
            return value != null ? XmlConvert.ToSingle(value) : fallback;
        }

        #endregion
    }
}
