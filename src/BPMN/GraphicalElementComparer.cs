using System.Collections.Generic;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Orders elements so that each comes after what it depends on: swimlanes first, then the
    /// other shapes, then connecting objects between shapes, then connecting objects docked on
    /// another connecting object.
    /// </summary>
    public class GraphicalElementComparer : IComparer<GraphicalElement>
    {
        /// <summary>
        /// Compares the ranks of x and y.
        /// </summary>
        public int Compare(GraphicalElement x, GraphicalElement y)
        {
            return rank(x).CompareTo(rank(y));
        }

        private static int rank(GraphicalElement element)
        {
            if (element is Swimlane)
            {
                return 0;
            }
            ConnectingObject connector = element as ConnectingObject;
            if (connector == null)
            {
                return 1;
            }
            if (connector.SourceRef is ConnectingObject || connector.TargetRef is ConnectingObject)
            {
                return 3;
            }
            return 2;
        }
    }
}
