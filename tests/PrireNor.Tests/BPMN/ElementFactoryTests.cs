/*
 * Checks the BPMN element factory against a table of descriptors. Each descriptor is built into an
 * element, and the test compares the element's class and default size. The factory's reverse
 * lookup must then give back a descriptor that prints the same. The helpers fill only the fields
 * one kind uses, so every other field keeps its default value and the round trip compares those
 * too. Two smaller tests cover replacing an event's trigger details and refusing to build a
 * connecting object of kind None.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessLogic;
using Xunit;

namespace PrireNor.Tests.BPMN
{
    public class ElementFactoryTests
    {
        /// <summary>
        /// Writes into FlowObjectDescription without creating it, so a new descriptor must already
        /// hold one. The same holds for the nested activity, event and gateway descriptions that
        /// the helpers below write into.
        /// </summary>
        private static GraphicalElementDescriptor flowObject(FlowObjectType type)
        {
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor();
            descriptor.Type = GraphicalElementType.FlowObject;
            descriptor.FlowObjectDescription.Type = type;
            return descriptor;
        }

        private static GraphicalElementDescriptor task(TaskType type)
        {
            GraphicalElementDescriptor d = flowObject(FlowObjectType.Activity);
            d.FlowObjectDescription.ActivityDescription.Type = ActivityType.Task;
            d.FlowObjectDescription.ActivityDescription.TaskType = type;
            return d;
        }

        private static GraphicalElementDescriptor subProcess(SubProcessType type)
        {
            GraphicalElementDescriptor d = flowObject(FlowObjectType.Activity);
            d.FlowObjectDescription.ActivityDescription.Type = ActivityType.SubProcess;
            d.FlowObjectDescription.ActivityDescription.SubProcessType = type;
            return d;
        }

        /// <summary>
        /// Sets both the event position (start, intermediate, end) and its trigger detail. The
        /// detail is part of the round trip, so the factory has to report it back from the built
        /// element.
        /// </summary>
        private static GraphicalElementDescriptor evt(EventType type, EventDetailType detail)
        {
            GraphicalElementDescriptor d = flowObject(FlowObjectType.Event);
            d.FlowObjectDescription.EventDescription.Type = type;
            d.FlowObjectDescription.EventDescription.EventDetailType = detail;
            return d;
        }

        /// <summary>
        /// The table also passes DataBased for a parallel gateway, so the round trip expects that
        /// exclusive value back from a plain Gateway too.
        /// </summary>
        private static GraphicalElementDescriptor gateway(GatewayType type, ExclusiveType exclusive)
        {
            GraphicalElementDescriptor d = flowObject(FlowObjectType.Gateway);
            d.FlowObjectDescription.GatewayDescription.Type = type;
            d.FlowObjectDescription.GatewayDescription.ExclusiveType = exclusive;
            return d;
        }

        /// <summary>
        /// Serves artifacts, swimlanes and connectors. Callers pass 0, the zero value of each enum,
        /// for the two descriptions a kind does not use, and the round trip then expects those
        /// zeros back.
        /// </summary>
        private static GraphicalElementDescriptor other(GraphicalElementType type, ArtifactType artifact, SwimlaneType swimlane, ConnectingObjectType connector)
        {
            GraphicalElementDescriptor d = new GraphicalElementDescriptor();
            d.Type = type;
            d.ArtifactDescription = artifact;
            d.SwimlaneDescription = swimlane;
            d.ConnectingObjectDescription = connector;
            return d;
        }

        /// <summary>
        /// Joins every descriptor field with '/' so two descriptors compare as one string.
        /// string.Join calls ToString on each enum, so a user task starts as
        /// FlowObject/Activity/Task/User, and the fields it never set follow with their defaults.
        /// </summary>
        private static string describe(GraphicalElementDescriptor d)
        {
            FlowObjectDescriptor f = d.FlowObjectDescription;
            return string.Join("/", d.Type, f.Type, f.ActivityDescription.Type, f.ActivityDescription.TaskType,
                f.ActivityDescription.SubProcessType, f.EventDescription.Type, f.EventDescription.EventDetailType,
                f.GatewayDescription.Type, f.GatewayDescription.ExclusiveType, d.ArtifactDescription,
                d.SwimlaneDescription, d.ConnectingObjectDescription);
        }

        [Fact]
        public void CreatesEachKindWithItsDefaultsAndDescribesItBack()
        {
            GraphicalElementType a = GraphicalElementType.Artifact;
            GraphicalElementType s = GraphicalElementType.Swimlane;
            GraphicalElementType c = GraphicalElementType.Connector;
            // Each row holds a descriptor, the class Create must return, and the size both
            // property sets must start with. Some kinds map to a shared class: a user task gives
            // Task but a reference task ReferenceTask, both end events give EndEvent, and a
            // parallel gateway gives the base Gateway. Connectors expect SizeF.Empty, that is 0 by
            // 0.
            var cases = new List<Tuple<GraphicalElementDescriptor, Type, SizeF>>
            {
                Tuple.Create(task(TaskType.User), typeof(Task), new SizeF(90, 60)),
                Tuple.Create(task(TaskType.Reference), typeof(ReferenceTask), new SizeF(90, 60)),
                Tuple.Create(subProcess(SubProcessType.Embedded), typeof(EmbeddedSubProcess), new SizeF(90, 60)),
                Tuple.Create(subProcess(SubProcessType.Reusable), typeof(ReusableSubProcess), new SizeF(90, 60)),
                Tuple.Create(subProcess(SubProcessType.Reference), typeof(ReferenceSubProcess), new SizeF(90, 60)),
                Tuple.Create(evt(EventType.Start, EventDetailType.Message), typeof(StartEvent), new SizeF(30, 30)),
                Tuple.Create(evt(EventType.Intermediate, EventDetailType.Multiple), typeof(IntermediateEvent), new SizeF(30, 30)),
                Tuple.Create(evt(EventType.End, EventDetailType.None), typeof(EndEvent), new SizeF(30, 30)),
                Tuple.Create(evt(EventType.End, EventDetailType.Terminate), typeof(EndEvent), new SizeF(30, 30)),
                Tuple.Create(gateway(GatewayType.Exclusive, ExclusiveType.DataBased), typeof(DataBasedGateway), new SizeF(40, 40)),
                Tuple.Create(gateway(GatewayType.Exclusive, ExclusiveType.EventBased), typeof(EventBasedGateway), new SizeF(40, 40)),
                Tuple.Create(gateway(GatewayType.Parallel, ExclusiveType.DataBased), typeof(Gateway), new SizeF(40, 40)),
                Tuple.Create(other(a, ArtifactType.DataObject, 0, 0), typeof(DataObject), new SizeF(40, 50)),
                Tuple.Create(other(a, ArtifactType.Group, 0, 0), typeof(Group), new SizeF(200, 150)),
                Tuple.Create(other(a, ArtifactType.Annotation, 0, 0), typeof(Annotation), new SizeF(100, 50)),
                Tuple.Create(other(s, 0, SwimlaneType.Pool, 0), typeof(Pool), new SizeF(600, 200)),
                Tuple.Create(other(s, 0, SwimlaneType.Lane, 0), typeof(Lane), new SizeF(600, 100)),
                Tuple.Create(other(s, 0, SwimlaneType.Milestone, 0), typeof(Milestone), new SizeF(150, 200)),
                Tuple.Create(other(c, 0, 0, ConnectingObjectType.SequenceFlow), typeof(SequenceFlow), SizeF.Empty),
                Tuple.Create(other(c, 0, 0, ConnectingObjectType.MessageFlow), typeof(MessageFlow), SizeF.Empty),
                Tuple.Create(other(c, 0, 0, ConnectingObjectType.Association), typeof(Association), SizeF.Empty),
            };

            // One factory object, taken from its static accessor, serves every row.
            ElementFactory factory = ElementFactory.GetElementFactory();
            foreach (var item in cases)
            {
                GraphicalElement element = factory.Create(item.Item1);

                Assert.IsType(item.Item2, element);
                // The size is checked on both the default and the current properties. NotSame
                // below requires them to be separate objects, so resizing an element leaves its
                // defaults untouched.
                Assert.Equal(item.Item3, element.DefaultGraphicalProperties.Size);
                Assert.Equal(item.Item3, element.GraphicalProperties.Size);
                Assert.NotSame(element.DefaultGraphicalProperties, element.GraphicalProperties);
                Assert.NotNull(element.GraphicalProperties.Formatting);
                // Rebuilds a descriptor from the element alone and compares it field by field
                // through describe.
                Assert.Equal(describe(item.Item1), describe(factory.GetElementType(element)));
            }
        }

        [Fact]
        public void EventDetailsAreReplacedAndReadBackAsOneKind()
        {
            ElementFactory factory = ElementFactory.GetElementFactory();
            IntermediateEvent intermediate = new IntermediateEvent();

            // Multiple is expected to produce two trigger details, and Trigger reports the kind
            // from its contents.
            factory.SetEventDetails(intermediate, EventDetailType.Multiple);
            Assert.Equal(2, intermediate.Trigger.Count);
            Assert.Equal(EventDetailType.Multiple, intermediate.Trigger.EventDetailType);

            // Setting another kind replaces the earlier details instead of adding to them, leaving
            // one SignalEventDetail.
            factory.SetEventDetails(intermediate, EventDetailType.Signal);
            Assert.IsType<SignalEventDetail>(Assert.Single(intermediate.Trigger));
            Assert.Equal(EventDetailType.Signal, intermediate.Trigger.EventDetailType);

            // None clears the list, and an empty trigger reads back as None.
            factory.SetEventDetails(intermediate, EventDetailType.None);
            Assert.Empty(intermediate.Trigger);
            Assert.Equal(EventDetailType.None, intermediate.Trigger.EventDetailType);
        }

        [Fact]
        public void NoConnectingObjectIsBuiltForNone()
        {
            // The overload that takes only a connecting object kind rejects None with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => ElementFactory.GetElementFactory().Create(ConnectingObjectType.None));
        }
    }
}
