using System.Collections;
using Crainiate.ERM4;

namespace PrireNor.PM.Routing
{
    /// <summary>
    /// Computes the route of one line inside a container.
    /// </summary>
    public interface IRouter
    {
        /// <summary>The container (diagram) holding the routed line.</summary>
        IContainer Container { set; }

        /// <summary>Computes the route into <see cref="SolutionArray"/>.</summary>
        void CalculateRoute();

        /// <summary>The last route, as absolute PointF values from the start to the end.</summary>
        ArrayList SolutionArray { get; }
    }

    /// <summary>
    /// Marks a shape that groups other shapes (routes may cross it).
    /// </summary>
    public interface IRoutingGroup
    {
    }

    /// <summary>
    /// Marks a pool (routes may run inside it).
    /// </summary>
    public interface IRoutingPool
    {
    }
}
