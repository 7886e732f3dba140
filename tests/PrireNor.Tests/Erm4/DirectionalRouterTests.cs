using System.Collections;
using System.Drawing;
using Crainiate.ERM4;
using PrireNor.PM.Routing;
using Xunit;

namespace PrireNor.Tests.Erm4
{
    /// <summary>
    /// A connector docked to two shapes is routed by DirectionalRouter with orthogonal segments
    /// leaving each shape by the side that faces the other.
    /// </summary>
    public class DirectionalRouterTests
    {
        private class RoutedConnector : Connector
        {
            protected override ArrayList CalculatePoints()
            {
                DirectionalRouter router = new DirectionalRouter(this);
                router.CalculateRoute();
                return router.SolutionArray;
            }
        }

        [Fact]
        public void DockedConnectorGetsOrthogonalRouteBetweenFacingSides()
        {
            Shape source = new Shape();
            source.Location = new PointF(0, 0);
            source.Size = new SizeF(100, 60);
            Shape target = new Shape();
            target.Location = new PointF(300, 100);
            target.Size = new SizeF(100, 60);

            RoutedConnector connector = new RoutedConnector();
            connector.Start.Shape = source;
            connector.End.Shape = target;

            Assert.Equal(new object[] { new PointF(100, 30), new PointF(200, 30), new PointF(200, 130), new PointF(300, 130) },
                connector.Points.ToArray());

            // Moving the target below the source re-routes from the bottom side to the top side.
            target.Location = new PointF(0, 200);
            connector.Route();
            Assert.Equal(new object[] { new PointF(50, 60), new PointF(50, 200) }, connector.Points.ToArray());
        }
    }
}
