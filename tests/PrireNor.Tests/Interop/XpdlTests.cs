/*
 * Builds one project in code with two pools, a lane, a milestone, events with several triggers, a
 * looping user task, a timer attached to that task, and an embedded subprocess holding its own
 * task, group and data object. It also adds a gateway, artifacts, and sequence, conditional,
 * association and message flows, then exports everything with InteropManager in XPDL mode. One
 * test counts nodes in the written package, one imports it back and compares a sorted text
 * description of every element with the original, and one imports hand-written packages.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.Interop;
using Xunit;

namespace PrireNor.Tests.Interop
{
    public class XpdlTests
    {
        /// <summary>
        /// Every element lookup below is qualified with this namespace; an unqualified name would
        /// match nothing in the package.
        /// </summary>
        private static readonly XNamespace Ns = "http://www.wfmc.org/2008/XPDL2.1";
        /// <summary>
        /// The factory builds each element from a descriptor, so the descriptor decides the runtime
        /// type. The cast in add throws InvalidCastException if it does not match T.
        /// </summary>
        private static readonly ElementFactory Factory = ElementFactory.GetElementFactory();

        /// <summary>
        /// Creates, names and places an element. With a null list the element is only returned,
        /// which is how pools, lanes, milestones and groups are made before being put in their own
        /// collections.
        /// </summary>
        private static T add<T>(List<GraphicalElement> list, GraphicalElementDescriptor descriptor, string name, float x, float y) where T : GraphicalElement
        {
            T element = (T)Factory.Create(descriptor);
            element.Name = name;
            element.GraphicalProperties.Location = new PointF(x, y);
            list?.Add(element);
            return element;
        }

        /// <summary>
        /// The callback fills in the sub-descriptor after the flow object type is set. For example,
        /// the timer sets both its event type and its trigger detail.
        /// </summary>
        private static GraphicalElementDescriptor flow(FlowObjectType type, System.Action<FlowObjectDescriptor> set)
        {
            GraphicalElementDescriptor d = new GraphicalElementDescriptor() { Type = GraphicalElementType.FlowObject };
            d.FlowObjectDescription.Type = type;
            set(d.FlowObjectDescription);
            return d;
        }

        /// <summary>
        /// Only the swimlane or the artifact part matters in each call, and the callers pass 0 for
        /// the other.
        /// </summary>
        private static GraphicalElementDescriptor other(GraphicalElementType type, ArtifactType artifact, SwimlaneType swimlane)
        {
            return new GraphicalElementDescriptor() { Type = type, ArtifactDescription = artifact, SwimlaneDescription = swimlane };
        }

        /// <summary>
        /// Each connector gets exactly two points, the source and target locations, and goes into
        /// the given list. The message flow from Check to Pay is therefore stored in the Shop list
        /// although Pay belongs to Bank.
        /// </summary>
        private static ConnectingObject line(List<GraphicalElement> list, ConnectingObjectType type, GraphicalElement from, GraphicalElement to)
        {
            ConnectingObject connector = Factory.Create(type);
            connector.SourceRef = from;
            connector.TargetRef = to;
            connector.Points.Add(from.GraphicalProperties.Location);
            connector.Points.Add(to.GraphicalProperties.Location);
            list.Add(connector);
            return connector;
        }

        /// <summary>
        /// Writes the package to a fresh folder under the temp path. The file is expected to be
        /// named after the project, Shop, not after the diagram, Orders.
        /// </summary>
        private static Project sample(out string file)
        {
            BusinessProcessDiagram diagram = new BusinessProcessDiagram() { Name = "Orders" };
            Pool shop = add<Pool>(null, other(GraphicalElementType.Swimlane, 0, SwimlaneType.Pool), "Shop", 10, 10);
            Pool bank = add<Pool>(null, other(GraphicalElementType.Swimlane, 0, SwimlaneType.Pool), "Bank", 10, 300);
            diagram.Pools.Add(shop);
            diagram.Pools.Add(bank);
            Lane lane = add<Lane>(null, other(GraphicalElementType.Swimlane, 0, SwimlaneType.Lane), "Sales", 30, 0);
            lane.ParentPool = shop;
            shop.Lanes.Add(lane);
            // The milestone is added so that leaving it out can be checked: the package must not
            // contain 'Week 1', and the import must give no milestones.
            shop.Milestones.Add(add<Milestone>(null, other(GraphicalElementType.Swimlane, 0, SwimlaneType.Milestone), "Week 1", 30, 0));
            List<GraphicalElement> main = shop.ProcessRef.GraphicalElements;

            StartEvent start = add<StartEvent>(main, flow(FlowObjectType.Event, f => f.EventDescription.EventDetailType = EventDetailType.Message), "Order", 60, 50);
            Task check = add<Task>(main, flow(FlowObjectType.Activity, f => f.ActivityDescription.TaskType = TaskType.User), "Check", 150, 40);
            check.LoopType = LoopType.Standard;
            IntermediateEvent timer = add<IntermediateEvent>(main, flow(FlowObjectType.Event, f =>
            {
                f.EventDescription.Type = EventType.Intermediate;
                f.EventDescription.EventDetailType = EventDetailType.Timer;
            }), "Late", 180, 85);
            // Target ties the timer to Check, and describe records it by name, so the link must
            // survive the round trip.
            timer.Target = check;
            EmbeddedSubProcess ship = add<EmbeddedSubProcess>(main, flow(FlowObjectType.Activity, f => f.ActivityDescription.Type = ActivityType.SubProcess), "Ship", 280, 40);
            // Pack, together with the subprocess's Parcel group and Label data object, sits inside
            // Ship, which should give the package its single ActivitySet.
            Task pack = add<Task>(ship.GraphicalElements, flow(FlowObjectType.Activity, f => { }), "Pack", 20, 20);
            ship.Groups.Add(add<Group>(null, other(GraphicalElementType.Artifact, ArtifactType.Group, 0), "Parcel", 5, 5));
            add<DataObject>(ship.GraphicalElements, other(GraphicalElementType.Artifact, ArtifactType.DataObject, 0), "Label", 150, 20);
            Gateway paid = add<Gateway>(main, flow(FlowObjectType.Gateway, f => f.GatewayDescription.Type = GatewayType.Exclusive), "Paid?", 400, 50);
            EndEvent end = add<EndEvent>(main, flow(FlowObjectType.Event, f =>
            {
                f.EventDescription.Type = EventType.End;
                f.EventDescription.EventDetailType = EventDetailType.Multiple;
            }), "Done", 500, 50);
            DataObject invoice = add<DataObject>(main, other(GraphicalElementType.Artifact, ArtifactType.DataObject, 0), "Invoice", 160, 200);
            // The data object's State and the annotation's Text are compared after import through
            // describe.
            invoice.State = "sent";
            ((Annotation)add<Annotation>(main, other(GraphicalElementType.Artifact, ArtifactType.Annotation, 0), null, 450, 150)).Text = "note";
            line(main, ConnectingObjectType.SequenceFlow, start, check);
            line(main, ConnectingObjectType.SequenceFlow, check, ship);
            line(main, ConnectingObjectType.SequenceFlow, ship, paid);
            ((SequenceFlow)line(main, ConnectingObjectType.SequenceFlow, paid, end)).ConditionType = ConditionType.Conditional;
            line(main, ConnectingObjectType.Association, invoice, check);
            Task pay = add<Task>(bank.ProcessRef.GraphicalElements, flow(FlowObjectType.Activity, f => f.ActivityDescription.TaskType = TaskType.Receive), "Pay", 150, 340);
            line(main, ConnectingObjectType.MessageFlow, check, pay);
            // A diagram-level group outside any pool. Together with Parcel, Label, Invoice and the
            // annotation it makes the five Artifacts the export test counts.
            diagram.Groups.Add(add<Group>(null, other(GraphicalElementType.Artifact, ArtifactType.Group, 0), "Front", 40, 20));

            Project project = new Project() { Name = "Shop" };
            project.Diagrams.Add(diagram);
            string folder = Path.Combine(Path.GetTempPath(), "xpdl-" + System.Guid.NewGuid());
            Directory.CreateDirectory(folder);
            new InteropManager(InteropMode.Xpdl).export(project, folder);
            file = Path.Combine(folder, "Shop.xpdl");
            return project;
        }

        /// <summary>
        /// Adds one line per element: container, type, name, location, size and background colour,
        /// then source and target names, points and condition for connectors. Type-specific fields
        /// follow through null-conditional casts, which add nothing when the element is not of that
        /// type. Subprocess contents and groups are described recursively with the subprocess name
        /// as container.
        /// </summary>
        private static void describe(string container, IEnumerable<GraphicalElement> elements, List<string> result)
        {
            foreach (GraphicalElement e in elements)
            {
                GraphicalProperties g = e.GraphicalProperties;
                string text = container + "/" + e.GetType().Name + " " + e.Name + " " + g.Location + g.Size + g.BackgroundColor.ToArgb();
                ConnectingObject c = e as ConnectingObject;
                if (c != null)
                {
                    text += c.SourceRef.Name + ">" + c.TargetRef.Name + string.Join(";", c.Points) + (c as SequenceFlow)?.ConditionType;
                }
                // For Check this part yields 'User Standard'. For an element that is not an
                // activity, it adds only the space.
                text += (e as Task)?.TaskType + " " + (e as Activity)?.LoopType + (e as Gateway)?.GatewayType + (e as DataObject)?.State
                    + (e as Annotation)?.Text + (e as IntermediateEvent)?.Target?.Name + (e as StartEvent)?.Trigger.EventDetailType
                    + (e as IntermediateEvent)?.Trigger.EventDetailType + (e as EndEvent)?.Result.EventDetailType;
                result.Add(text);
                EmbeddedSubProcess sub = e as EmbeddedSubProcess;
                if (sub != null)
                {
                    describe(sub.Name, sub.GraphicalElements.Concat(sub.Groups), result);
                }
            }
        }

        /// <summary>
        /// Covers diagram groups, each pool with its lanes, and each pool's elements under the pool
        /// name. Sorting makes the lists equal whatever order import produces. Milestones are not
        /// described.
        /// </summary>
        private static List<string> describe(BusinessProcessDiagram diagram)
        {
            List<string> result = new List<string>();
            describe("", diagram.Groups, result);
            foreach (Pool pool in diagram.Pools)
            {
                // Pools and lanes use an empty container, so their own names, positions and sizes
                // must round-trip as well.
                describe("", new GraphicalElement[] { pool }.Concat(pool.Lanes), result);
                describe(pool.Name, pool.ProcessRef.GraphicalElements, result);
            }
            result.Sort();
            return result;
        }

        [Fact]
        public void ExportWritesAnXpdl21PackageWithoutMilestones()
        {
            string file;
            sample(out file);
            XElement package = XDocument.Load(file).Root;

            Assert.Equal(Ns + "Package", package.Name);
            Assert.Equal("2.1", (string)package.Element(Ns + "PackageHeader").Element(Ns + "XPDLVersion"));
            Assert.Equal(2, package.Element(Ns + "Pools").Elements(Ns + "Pool").Count());
            Assert.Single(package.Descendants(Ns + "Lane"));
            Assert.Equal(2, package.Element(Ns + "WorkflowProcesses").Elements(Ns + "WorkflowProcess").Count());
            Assert.Single(package.Descendants(Ns + "ActivitySet"));
            // Order, Check, Late, Ship, Paid? and Done in the Shop process, Pack inside Ship and
            // Pay in Bank give the eight activities.
            Assert.Equal(8, package.Descendants(Ns + "Activity").Count());
            Assert.Equal("CONDITION", (string)package.Descendants(Ns + "Transition").Single(t => t.Element(Ns + "Condition") != null).Element(Ns + "Condition").Attribute("Type"));
            Assert.Single(package.Element(Ns + "MessageFlows").Elements());
            Assert.Single(package.Element(Ns + "Associations").Elements());
            Assert.Equal(5, package.Element(Ns + "Artifacts").Elements(Ns + "Artifact").Count());
            Assert.NotNull(package.Descendants(Ns + "TaskUser").SingleOrDefault());
            // Sixteen nodes with coordinates: eight activities, five artifacts, two pools and one
            // lane.
            Assert.Equal(16, package.Descendants(Ns + "NodeGraphicsInfo").Count(n => n.Element(Ns + "Coordinates") != null));
            Assert.DoesNotContain("Week 1", File.ReadAllText(file));
        }

        [Fact]
        public void ImportGivesTheSameElementsFlowsAndPositions()
        {
            string file;
            Project project = sample(out file);

            // Import returns the diagram read from the file, and its sorted description must equal
            // the original's line for line.
            BusinessProcessDiagram imported = new InteropManager(InteropMode.Xpdl).import(file, project);

            Assert.Equal("Orders", imported.Name);
            Assert.Equal(describe(project.Diagrams[0]), describe(imported));
            Assert.Empty(imported.Pools[0].Milestones);
        }

        [Fact]
        public void ImportPutsAPoollessProcessInAMainPoolAndAnEmptyPackageGivesNull()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xpdl-" + System.Guid.NewGuid());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "other.xpdl");
            // A process with no pool and two activities, the first a Route with GatewayType AND,
            // joined by one transition from a to b.
            File.WriteAllText(file, "<Package xmlns='http://www.wfmc.org/2008/XPDL2.1' Id='p'><WorkflowProcesses><WorkflowProcess Id='w'>"
                + "<Activities><Activity Id='a'><Route GatewayType='AND'/></Activity><Activity Id='b'/></Activities>"
                + "<Transitions><Transition Id='t' From='a' To='b'/></Transitions></WorkflowProcess></WorkflowProcesses></Package>");
            string empty = Path.Combine(folder, "empty.xpdl");
            File.WriteAllText(empty, "<Package xmlns='http://www.wfmc.org/2008/XPDL2.1' Id='p'/>");
            InteropManager manager = new InteropManager(InteropMode.Xpdl);

            Pool pool = manager.import(file, new Project()).Pools.Single();

            Assert.True(pool.MainPool);
            // The indexes expect import to keep document order, with both activities first and
            // then the transition. AND must map to a Parallel gateway.
            Assert.Equal(GatewayType.Parallel, ((Gateway)pool.ProcessRef.GraphicalElements[0]).GatewayType);
            Assert.Same(pool.ProcessRef.GraphicalElements[1], ((SequenceFlow)pool.ProcessRef.GraphicalElements[2]).TargetRef);
            // A package without processes is expected to import as null rather than as an empty
            // diagram.
            Assert.Null(manager.import(empty, new Project()));
        }
    }
}
