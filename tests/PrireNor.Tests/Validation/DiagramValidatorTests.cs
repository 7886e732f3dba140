/*
 * Builds BPMN elements from descriptors through the element factory, puts them in a diagram whose
 * main pool runs them, and runs the validator on it. Each message is read back from the Tag of an
 * item in the validator's list view, in list order. The tests pin each message's level, text,
 * element list, sub-process and diagram for missing start and end events, unconnected flow
 * objects, wrong flows on events, gateways that pass through, and unnamed elements. A last test
 * validates a whole project shown on a form and raises a double-click on a list item.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controls.Validation;
using Xunit;
using Message = PrireNor.PM.UI.Controls.Validation.Message;

namespace PrireNor.Tests.Validation
{
    public class DiagramValidatorTests
    {
        #region Building diagrams

        /// <summary>
        /// The descriptor's flow object type decides which concrete class the factory returns. The
        /// name is set afterwards because the descriptor carries none.
        /// </summary>
        internal static GraphicalElement Create(FlowObjectType type, string name)
        {
            GraphicalElementDescriptor d = new GraphicalElementDescriptor();
            d.Type = GraphicalElementType.FlowObject;
            d.FlowObjectDescription.Type = type;
            GraphicalElement element = ElementFactory.GetElementFactory().Create(d);
            element.Name = name;
            return element;
        }

        internal static GraphicalElement Task(string name)
        {
            return Create(FlowObjectType.Activity, name);
        }

        /// <summary>
        /// The factory result is cast to EmbeddedSubProcess, so all three descriptor levels
        /// (activity, sub-process, embedded) must be set or the cast throws. The content goes into
        /// the sub-process's own element list, not the pool's.
        /// </summary>
        internal static EmbeddedSubProcess SubProcess(string name, params GraphicalElement[] content)
        {
            GraphicalElementDescriptor d = new GraphicalElementDescriptor();
            d.Type = GraphicalElementType.FlowObject;
            d.FlowObjectDescription.Type = FlowObjectType.Activity;
            d.FlowObjectDescription.ActivityDescription.Type = ActivityType.SubProcess;
            d.FlowObjectDescription.ActivityDescription.SubProcessType = SubProcessType.Embedded;
            EmbeddedSubProcess sub = (EmbeddedSubProcess)ElementFactory.GetElementFactory().Create(d);
            sub.Name = name;
            sub.GraphicalElements.AddRange(content);
            return sub;
        }

        /// <summary>
        /// Events get no name, which is why the validator's texts call them "Unnamed … event".
        /// </summary>
        private static GraphicalElement evt(EventType type)
        {
            GraphicalElementDescriptor d = new GraphicalElementDescriptor();
            d.Type = GraphicalElementType.FlowObject;
            d.FlowObjectDescription.Type = FlowObjectType.Event;
            d.FlowObjectDescription.EventDescription.Type = type;
            return ElementFactory.GetElementFactory().Create(d);
        }

        private static GraphicalElement gateway()
        {
            return Create(FlowObjectType.Gateway, null);
        }

        private static SequenceFlow flow(GraphicalElement source, GraphicalElement target)
        {
            // Flows are added to the same element list as the nodes they join; only SourceRef and
            // TargetRef tie them together.
            SequenceFlow f = (SequenceFlow)ElementFactory.GetElementFactory().Create(ConnectingObjectType.SequenceFlow);
            f.SourceRef = source;
            f.TargetRef = target;
            return f;
        }

        /// <summary>A diagram whose main pool runs the given elements.</summary>
        internal static BusinessProcessDiagram Diagram(string name, params GraphicalElement[] elements)
        {
            BusinessProcessDiagram diagram = new BusinessProcessDiagram();
            diagram.Name = name;
            Pool pool = new Pool();
            // The diagram name shows up in the texts of process-level messages, for example "The
            // process of diagram \"Orders\"".
            pool.MainPool = true;
            pool.ProcessRef.GraphicalElements.AddRange(elements);
            diagram.Pools.Add(pool);
            return diagram;
        }

        /// <summary>
        /// The validator comes back through out so tests can read its counters alongside the
        /// messages.
        /// </summary>
        private static List<Message> validate(BusinessProcessDiagram diagram, out DiagramValidator validator)
        {
            validator = new DiagramValidator();
            validator.Validate(diagram);
            return messages(validator);
        }

        private static List<Message> messages(DiagramValidator validator)
        {
            List<Message> result = new List<Message>();
            // Find searches child controls recursively, and [0] assumes exactly one list called
            // listMessages exists.
            foreach (ListViewItem item in ((ListView)validator.Controls.Find("listMessages", true)[0]).Items)
            {
                result.Add((Message)item.Tag);
            }
            return result;
        }

        #endregion

        [Fact]
        public void MissingStartAndEndEventsWarnForTheProcessAndEachOrderedSubProcess()
        {
            EmbeddedSubProcess sub = SubProcess("Pack", Task("Box"));
            EmbeddedSubProcess adHoc = SubProcess("Tidy", Task("Sweep"));
            // Making Tidy ad hoc exempts it from the start/end rule. The 4 warnings are: no start
            // and no end for the process, and no start and no end for Pack. Sweep adds nothing,
            // and Check adds nothing because the process has neither event.
            adHoc.AdHoc = true;
            BusinessProcessDiagram diagram = Diagram("Orders", Task("Check"), sub, adHoc);

            DiagramValidator validator;
            List<Message> found = validate(diagram, out validator);

            Assert.Equal(4, validator.TotalMessages);
            Assert.Equal(4, validator.WarningsCount);
            Assert.Equal(0, validator.ErrorsCount);
            Assert.Equal("The process of diagram \"Orders\" has no start event.", found[0].Text);
            // A process-level message names no element, because the missing thing is the whole
            // process.
            Assert.Empty(found[0].Elements);
            Assert.Equal("The content of sub-process \"Pack\" has no end event.", found[3].Text);
            Assert.Same(sub, found[3].Elements[0]);
            // SubProcess stays null because Pack lies directly in the top-level process. The
            // message points at Pack itself through Elements.
            Assert.Null(found[3].SubProcess);
            Assert.Same(diagram, found[3].Diagram);
        }

        [Fact]
        public void FlowObjectWithoutFlowIsAnErrorOnceTheProcessHasStartAndEnd()
        {
            GraphicalElement start = evt(EventType.Start), end = evt(EventType.End), check = Task("Check"), lost = Task("Lost");
            IntermediateEvent timer = (IntermediateEvent)evt(EventType.Intermediate);
            // Check carries the attached intermediate event. Only two errors are expected, and
            // both are about Lost, so an attached event is not reported as lacking flows.
            timer.Target = (Activity)check;
            EmbeddedSubProcess sub = SubProcess("Pack", start, end, check, lost, timer, flow(start, check), flow(check, end));
            BusinessProcessDiagram diagram = Diagram("Orders", sub);

            DiagramValidator validator;
            List<Message> found = validate(diagram, out validator);

            // Lost has neither incoming nor outgoing flow. Because the sub-process has a start and
            // an end, each gap is an error: one for incoming, then one for outgoing.
            List<Message> errors = found.FindAll(m => m.Level == MessageLevel.Error);
            Assert.Equal(2, errors.Count);
            Assert.Equal("Task \"Lost\" has no incoming sequence flow, though the process has a start event.", errors[0].Text);
            Assert.Equal("Task \"Lost\" has no outgoing sequence flow, though the process has an end event.", errors[1].Text);
            Assert.Same(lost, errors[1].Elements[0]);
            // SubProcess names the sub-process that holds the element, so a double-click can open
            // it.
            Assert.Same(sub, errors[1].SubProcess);
        }

        [Fact]
        public void StartEventWithIncomingAndEndEventWithOutgoingAreErrors()
        {
            GraphicalElement start = evt(EventType.Start), end = evt(EventType.End), check = Task("Check");
            // A single flow back from end to start breaks two rules at once. It adds one incoming
            // flow to the start and one outgoing flow from the end, so there are exactly 2 errors
            // and nothing else.
            SequenceFlow back = flow(end, start);
            BusinessProcessDiagram diagram = Diagram("Orders", start, check, end, flow(start, check), flow(check, end), back);

            DiagramValidator validator;
            List<Message> found = validate(diagram, out validator);

            Assert.Equal(2, validator.ErrorsCount);
            Assert.Equal(2, validator.TotalMessages);
            // The start-event error lists the event first and then the offending flow, so both can
            // be selected.
            Assert.Equal(new GraphicalElement[] { start, back }, found[0].Elements);
            Assert.Equal("Unnamed end event has outgoing sequence flow; an end event cannot have any.", found[1].Text);
        }

        [Fact]
        public void GatewayThatNeitherSplitsNorJoinsWarns()
        {
            // pass has one incoming and one outgoing flow, so it neither splits nor joins. split
            // has one in and two out, so it is accepted. end joins two flows without complaint.
            GraphicalElement start = evt(EventType.Start), end = evt(EventType.End), pass = gateway(), split = gateway(), a = Task("A"), b = Task("B");
            BusinessProcessDiagram diagram = Diagram("Orders", start, pass, split, a, b, end,
                flow(start, pass), flow(pass, split), flow(split, a), flow(split, b), flow(a, end), flow(b, end));

            DiagramValidator validator;
            List<Message> found = validate(diagram, out validator);

            Message only = Assert.Single(found);
            Assert.Equal(MessageLevel.Warning, only.Level);
            Assert.Same(pass, only.Elements[0]);
        }

        [Fact]
        public void UnnamedActivityPoolAndLaneAreInformation()
        {
            // A name of only a space counts as no name.
            GraphicalElement start = evt(EventType.Start), end = evt(EventType.End), task = Task(" ");
            BusinessProcessDiagram diagram = new BusinessProcessDiagram();
            // The pool is not marked MainPool, so it is checked for a name. Its unnamed lane is
            // checked as well.
            Pool pool = new Pool();
            pool.Lanes.Add(new Lane());
            pool.ProcessRef.GraphicalElements.AddRange(new GraphicalElement[] { start, task, end, flow(start, task), flow(task, end) });
            diagram.Pools.Add(pool);

            DiagramValidator validator;
            List<Message> found = validate(diagram, out validator);

            Assert.Equal(3, validator.TotalMessages);
            Assert.True(found.TrueForAll(m => m.Level == MessageLevel.Information));
            // The order pins the traversal: the pool first, then its lanes, then the elements of
            // its process.
            Assert.Equal(new[] { "Unnamed pool has no name.", "Unnamed lane has no name.", "Unnamed task has no name." },
                found.ConvertAll(m => m.Text).ToArray());
        }

        [Fact]
        public void ValidatingTheProjectListsEveryDiagramAndDoubleClickRaisesTheMessage()
        {
            // Each diagram has only a task and no events, so each gives two start/end warnings:
            // One, One, Two, Two.
            Project project = new Project();
            project.Diagrams.Add(Diagram("One", Task("A")));
            project.Diagrams.Add(Diagram("Two", Task("B")));
            MessageEventArgs clicked = null;

            // The validator is placed on a form that is shown, so the list items get real bounds
            // for the hit test.
            using (Form form = new Form())
            {
                DiagramValidator validator = new DiagramValidator();
                validator.Dock = DockStyle.Fill;
                validator.MessageDoubleClick += delegate(object sender, MessageEventArgs e) { clicked = e; };
                form.Controls.Add(validator);
                form.Show();

                validator.Validate(project);
                List<Message> found = messages(validator);
                Assert.Equal(new[] { "One", "One", "Two", "Two" }, found.ConvertAll(m => m.Diagram.Name).ToArray());

                ListView list = (ListView)validator.Controls.Find("listMessages", true)[0];
                Rectangle bounds = list.Items[2].Bounds;
                // OnMouseDoubleClick is protected, so it is called through reflection at a point
                // halfway down the third item, just inside its left edge.
                typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 2, bounds.X + 5, bounds.Y + bounds.Height / 2, 0) });
                Assert.Same(found[2], clicked.Message);

                // Clear resets the counters as well as the list.
                validator.Clear();
                Assert.Equal(0, validator.TotalMessages);
            }
        }
    }
}
