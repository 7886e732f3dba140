/*
 * Connects Check to End as the aura does, then drags the connector's end onto a start event and
 * onto a gateway. The end docks and the sequence flow gets a target only for the gateway.
 * LastPoint gives the final point of a line.
 */
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using Xunit;

namespace PrireNor.Tests.Canvas
{
    [Collection("Preferences")]
    public class ConnectTests
    {
        [Fact]
        public void AConnectorEndDocksOnAGatewayButNotOnAStartEvent()
        {
            using (CanvasProcess p = CanvasProcess.Draw())
            {
                // Connect returns the connector from Check whose end docks on End.
                ConnectingShape flow = p.Connect(p.Check, p.End);
                SequenceFlow model = (SequenceFlow)flow.BpmnConnectingObject;
                p.Chart.SelectElements(false);
                // Selecting the flow alone lets a press on its last point take hold of its end.
                flow.Selected = true;

                // A sequence flow may not end on a start event: the end stays where it was let go.
                p.Drag(flow.LastPoint().X, flow.LastPoint().Y, p.Start.Center.X, p.Start.Center.Y);
                // The model follows the shape: the end stays undocked and TargetRef stays null.
                Assert.False(flow.End.Docked);
                Assert.Null(model.TargetRef);

                p.Drag(flow.LastPoint().X, flow.LastPoint().Y, p.Gateway.Center.X, p.Gateway.Center.Y);
                // On the gateway both the shape end and the model target are set.
                Assert.Same(p.Gateway, flow.End.DockedElement);
                Assert.Same(p.Gateway.BpmnElement, model.TargetRef);
            }
        }
    }

    internal static class LineExtensions
    {
        public static System.Drawing.PointF LastPoint(this Crainiate.ERM4.Line line)
        {
            // Points holds untyped entries, hence the cast. An empty list gives an index of -1.
            return (System.Drawing.PointF)line.Points[line.Points.Count - 1];
        }
    }
}
