using System;
using System.Collections;
using System.Drawing;
using Crainiate.ERM4;

namespace PrireNor.PM.Routing
{
    /// <summary>
    /// Base of the routers: holds the container and the solution, and tidies routes.
    /// </summary>
    public abstract class BaseRouter : IRouter
    {
        #region Fields
        private IContainer container;
        private ArrayList solutionArray = new ArrayList();
        #endregion

        #region IRouter Members
        /// <summary>The container (diagram) holding the routed line.</summary>
        public IContainer Container
        {
            set { container = value; }
        }

        /// <summary>The last route, as absolute PointF values from the start to the end.</summary>
        public ArrayList SolutionArray
        {
            get { return solutionArray; }
            protected set { solutionArray = value ?? new ArrayList(); }
        }

        /// <summary>Computes the route into <see cref="SolutionArray"/>.</summary>
        public abstract void CalculateRoute();
        #endregion

        /// <summary>The container set by the caller, or null.</summary>
        protected IContainer RouteContainer
        {
            get { return container; }
        }

        #region Static methods
        /// <summary>
        /// Tidies a route in place: drops repeated points and middle points of straight runs
        /// (three points in a row on one horizontal or vertical line). The ends are kept.
        /// </summary>
        public static void RefinePoints(ArrayList points)
        {
            if (points == null)
            {
                return;
            }

            for (int i = points.Count - 1; i > 0; i--)
            {
                if (((PointF)points[i]).Equals((PointF)points[i - 1]))
                {
                    points.RemoveAt(i);
                }
            }

            for (int i = points.Count - 2; i > 0; i--)
            {
                PointF before = (PointF)points[i - 1];
                PointF current = (PointF)points[i];
                PointF after = (PointF)points[i + 1];
                bool vertical = before.X == current.X && current.X == after.X;
                bool horizontal = before.Y == current.Y && current.Y == after.Y;
                if (vertical || horizontal)
                {
                    points.RemoveAt(i);
                }
            }
        }
        #endregion
    }
}
