/*
 * Runs shape context-menu commands through ProcessOnCanvas.ContextCommand on a freshly drawn
 * process, with a new host for each test. Each test checks the BPMN element the command changes,
 * together with the markers or connectors of the shape shown for it. After a command, most tests
 * fetch the shape again from the diagram by the element's id, so the checks read whatever shape
 * the diagram then holds. Tests that keep their old reference read only state the command changed
 * on that same shape.
 */
using System.Linq;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.Resources.UI;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.UI.Shapes.Markers;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    /// <summary>
    /// The commands of the shapes' context menus, clicked on a drawn process.
    /// </summary>
    [Collection("Preferences")]
    public class ContextMenuCommandTests
    {
        [Fact]
        public void LoopTypeShowsTheLoopMarker()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);

                process.ContextCommand(process.Task1, "StandardLoop");

                // Task1 is read directly here, without a fresh lookup by id.
                Assert.Equal(LoopType.Standard, ((Activity)process.Task1.BpmnElement).LoopType);
                // The loop marker must be present and also visible.
                Assert.Contains(process.Task1.Markers, m => m is LoopMarker && m.Visible);
            }
        }

        [Fact]
        public void TaskTypeChangesTheTaskAndItsMarker()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);

                process.ContextCommand(process.Task1, "TaskUser");

                // Fetched again by id after the type change.
                TaskShape task = (TaskShape)process.Diagram[process.Task1.BpmnElement.Id];
                Assert.Equal(TaskType.User, ((Task)task.BpmnElement).TaskType);
                Assert.Contains(task.Markers, m => m is TaskTypeMarker && ((TaskTypeMarker)m).TaskType == TaskType.User);
                // Task1 has one incoming and one outgoing flow in the drawn process. The total of
                // 2 shows that both survive the change.
                Assert.Equal(2, task.InConnectors.Count + task.OutConnectors.Count);
            }
        }

        [Fact]
        public void GatewayTypeChangesTheGatewayMarker()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);

                process.ContextCommand(process.Gateway, "GatewayParallel");

                GatewayShape gateway = (GatewayShape)process.Diagram[process.Gateway.BpmnElement.Id];
                Assert.Equal(GatewayType.Parallel, ((Gateway)gateway.BpmnElement).GatewayType);
                // The marker's type is read through the gateway element it holds.
                Assert.Contains(gateway.Markers, m => m is GatewayMarker && ((GatewayMarker)m).BpmnGateway.GatewayType == GatewayType.Parallel);
            }
        }

        [Fact]
        public void GatewayMarkerIsShownOrHidden()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                // The state before the command is noted, so the toggle is checked whichever way it
                // starts.
                bool shown = ((DataBasedGateway)process.Gateway.BpmnElement).MarkerVisible;

                process.ContextCommand(process.Gateway, "ShowMarker");

                // ShowMarker flips the flag on the element of the shape the diagram holds now.
                Assert.Equal(!shown, ((DataBasedGateway)process.Diagram[process.Gateway.BpmnElement.Id].BpmnElement).MarkerVisible);
            }
        }

        [Fact]
        public void TaskTurnedIntoASubProcessKeepsItsFlows()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);

                // The id that named the task now maps to a sub-process shape.
                process.ContextCommand(process.Task1, "SubProcessEmbedded");

                SubProcessShape sub = Assert.IsType<SubProcessShape>(process.Diagram[process.Task1.BpmnElement.Id]);
                // One flow in and one out, as the task had.
                Assert.Single(sub.InConnectors);
                Assert.Single(sub.OutConnectors);
            }
        }

        [Fact]
        public void SubProcessTypeChangesToReference()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                // Add places a new embedded sub-process at (200, 200).
                SubProcessShape sub = (SubProcessShape)process.Add(new EmbeddedSubProcess(), 200, 200);

                process.ContextCommand(sub, "SubProcessReference");

                Assert.Equal(SubProcessType.Reference, ((SubProcess)process.Diagram[sub.BpmnElement.Id].BpmnElement).SubProcessType);
            }
        }

        [Fact]
        public void EmbeddedSubProcessIsRefactoredIntoAReusableProcess()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                SubProcessShape sub = (SubProcessShape)process.Add(new EmbeddedSubProcess(), 200, 200);
                // Kept so the test can return to it. After EditSubProcess, process.Diagram is the
                // sub-process's own diagram, and a task is added there.
                DiagramFlowChart main = process.Diagram;
                process.ContextCommand(sub, "EditSubProcess");
                process.Add(new Task(), 50, 50);
                process.Show(main);
                // The number of diagrams in the project before refactoring.
                int diagrams = process.Diagram.Project.Diagrams.Count;
                // Every dialog the host shows now answers Yes, so the command goes ahead.
                host.Answer = form => DialogResult.Yes;

                process.ContextCommand(sub, "SubProcessReusable");

                // The element behind the sub-process's id on the main diagram is now reusable.
                ReusableSubProcess reusable = Assert.IsType<ReusableSubProcess>(main[sub.BpmnElement.Id].BpmnElement);
                // Refactoring adds exactly one diagram to the project, and DiagramRef is set.
                Assert.Equal(diagrams + 1, main.Project.Diagrams.Count);
                Assert.NotNull(reusable.DiagramRef);
            }
        }

        [Fact]
        public void TransactionAndAdHocMarkTheSubProcess()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                SubProcessShape sub = (SubProcessShape)process.Add(new EmbeddedSubProcess(), 200, 200);

                process.ContextCommand(sub, "IsATransaction");
                // IsAdHoc is sent to the shape looked up after IsATransaction, not to the earlier
                // reference.
                process.ContextCommand(process.Diagram[sub.BpmnElement.Id], "IsAdHoc");

                // Looked up again so the checks see the shape after both commands.
                sub = (SubProcessShape)process.Diagram[sub.BpmnElement.Id];
                Assert.True(((SubProcess)sub.BpmnElement).IsATransaction);
                Assert.True(((EmbeddedSubProcess)sub.BpmnElement).AdHoc);
                Assert.Contains(sub.Markers, m => m is AdHocMarker && m.Visible);
            }
        }

        [Fact]
        public void ExpandShowsTheSubProcessOpenAndCollapseCloses()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                SubProcessShape sub = (SubProcessShape)process.Add(new EmbeddedSubProcess(), 200, 200);
                // SizeF is a struct, so this keeps the collapsed size after the shape changes.
                System.Drawing.SizeF contracted = sub.Size;

                // One command toggles: the first call expands the sub-process and the second
                // collapses it.
                process.ContextCommand(sub, "ExpandCollapse");
                Assert.True(sub.Expanded);
                Assert.True(sub.Width > contracted.Width);
                Assert.True(sub.BpmnElement.GraphicalProperties.Expanded);

                process.ContextCommand(sub, "ExpandCollapse");
                Assert.False(sub.Expanded);
                // Collapsing restores exactly the earlier size.
                Assert.Equal(contracted, sub.Size);
                // The menu item's tooltip then offers Expand again.
                Assert.Equal(TooltipInformation.Tooltip_Expand, process.ContextMenuItem(sub, "ExpandCollapse").ToolTipText);
            }
        }

        [Fact]
        public void EventTriggerChangesTheEventMarker()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);

                process.ContextCommand(process.Start, "TimerEventDetail");
                // The start event gets a timer trigger and the end event an error result.
                process.ContextCommand(process.End, "ErrorEventDetail");

                EventShape start = (EventShape)process.Diagram[process.Start.BpmnElement.Id];
                EventShape end = (EventShape)process.Diagram[process.End.BpmnElement.Id];
                // A start event's detail sits in Trigger, an end event's in Result.
                Assert.Equal(EventDetailType.Timer, ((StartEvent)start.BpmnElement).Trigger.EventDetailType);
                Assert.Equal(EventDetailType.Timer, start.EventDetailMarker.EventDetailType);
                Assert.Equal(EventDetailType.Error, ((EndEvent)end.BpmnElement).Result.EventDetailType);
                // The end event's marker is drawn as throwing.
                Assert.True(end.EventDetailMarker.IsThrow);
            }
        }

        [Fact]
        public void ThrowTurnsAMessageEventIntoASender()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                // A new intermediate event is placed at (500, 100).
                EventShape shape = (EventShape)process.Add(new IntermediateEvent(), 500, 100);
                process.ContextCommand(shape, "MessageEventDetail");
                shape = (EventShape)process.Diagram[shape.BpmnElement.Id];
                // As a message event it starts out catching.
                Assert.False(shape.EventDetailMarker.IsThrow);

                process.ContextCommand(shape, "IsThrow");

                shape = (EventShape)process.Diagram[shape.BpmnElement.Id];
                // The message detail is the first entry of Trigger.
                Assert.True(((MessageEventDetail)((IntermediateEvent)shape.BpmnElement).Trigger[0]).IsThrow);
                Assert.True(shape.EventDetailMarker.IsThrow);

                // A multiple event throws with each of its message and signal details.
                process.ContextCommand(shape, "MultipleEventDetail");
                // Each command goes to the shape the diagram currently holds for the id.
                process.ContextCommand((EventShape)process.Diagram[shape.BpmnElement.Id], "IsThrow");

                IntermediateEvent multiple = (IntermediateEvent)((EventShape)process.Diagram[shape.BpmnElement.Id]).BpmnElement;
                Assert.True(multiple.IsThrow);
                // Index 0 holds the message detail and index 1 the signal detail, and both throw.
                Assert.True(((MessageEventDetail)multiple.Trigger[0]).IsThrow);
                Assert.True(((SignalEventDetail)multiple.Trigger[1]).IsThrow);
            }
        }

        [Fact]
        public void AttachedEventSitsOnTheTaskWithItsFlow()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                // The end event's menu titles the same sub-menu "Result".
                process.ContextMenuItem(process.End, "EventDetail");

                // The same menu lookup is then used on an attached event.
                process.ContextCommand(process.Task1, "AttachTimerEvent");

                ConnectingEventShape attached = process.Diagram.Lines.Values.OfType<ConnectingEventShape>().Single();
                Assert.Same(process.Task1, attached.Start.DockedElement);
                Assert.Equal(EventDetailType.Timer, attached.BpmnEvent.Trigger.EventDetailType);
                Assert.True(attached.BpmnEvent.IsAttached);
                // On an attached event the EventDetail item reads Trigger, not Result.
                Assert.Equal(MenuStrings.Trigger, process.ContextMenuItem(attached, "EventDetail").Text);
            }
        }

        [Fact]
        public void ReverseConnectorSwapsItsEnds()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                // In the drawn process, Flows[1] runs from Task1 to the gateway, as the reversed
                // ends below show.
                ConnectingShape flow = process.Flows[1];

                process.ContextCommand(flow, "ReverseConnector");

                ConnectingObject element = flow.BpmnConnectingObject;
                Assert.Same(process.Gateway.BpmnElement, element.SourceRef);
                Assert.Same(process.Task1.BpmnElement, element.TargetRef);
                // The shape follows the model, and the gateway now docks the start.
                Assert.Same(process.Gateway, flow.Start.DockedElement);
            }
        }

        [Fact]
        public void GoToReferenceSelectsTheLinkPartner()
        {
            using (ModelerHost host = ModelerHost.Start())
            {
                ProcessOnCanvas process = ProcessOnCanvas.Draw(host);
                EventShape thrower = (EventShape)process.Add(new IntermediateEvent(), 500, 100);
                EventShape catcher = (EventShape)process.Add(new IntermediateEvent(), 250, 230);
                // Only the catcher gets a flow, going out to Task2. The thrower has none.
                process.Connect(catcher, process.Task2);
                process.ContextCommand(thrower, "LinkEventDetail");
                process.ContextCommand(catcher, "LinkEventDetail");
                thrower = (EventShape)process.Diagram[thrower.BpmnElement.Id];
                catcher = (EventShape)process.Diagram[catcher.BpmnElement.Id];
                ((LinkEventDetail)((IntermediateEvent)thrower.BpmnElement).Trigger[0]).Name = "A";
                ((LinkEventDetail)((IntermediateEvent)catcher.BpmnElement).Trigger[0]).Name = "A";
                // The checks confirm which link event throws and which catches.
                Assert.True(thrower.EventDetailMarker.IsThrow);
                Assert.False(catcher.EventDetailMarker.IsThrow);

                // With both link details named alike, GoToReference moves the selection from the
                // thrower to the catcher.
                process.ContextCommand(thrower, "GoToReference");

                Assert.True(catcher.Selected);
                Assert.False(thrower.Selected);
            }
        }
    }
}
