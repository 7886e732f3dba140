using System.Collections.Generic;
using System.Collections;

using Crainiate.ERM4;
using PrireNor.PM.UI.Shapes;

namespace PrireNor.PM.UI.Logic
{
    /// <summary>
    /// Orders shapes for drawing. Pools, then groups, sort first so they are drawn underneath, and
    /// connectors sort last so they are drawn on top. Within a category, higher ZOrder comes first.
    /// </summary>
    public class RenderListComparer : IComparer
    {
        #region IComparer Members

        ///<summary>
        ///Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        ///</summary>
        ///<returns>
        ///Value Condition Less than zero <paramref name="x"/> is less than <paramref name="y"/>. Zero <paramref name="x"/> equals <paramref name="y"/>. Greater than zero <paramref name="x"/> is greater than <paramref name="y"/>.
        ///</returns>
        ///<param name="x">The first object to compare.</param>
        ///<param name="y">The second object to compare.</param>
        public int Compare(object x, object y)
        {
            if (x is ConnectingShape && !(y is ConnectingShape))
                return 1;
            else if (y is ConnectingShape && !(x is ConnectingShape))
                return -1;

            if (x is PoolShape && !(y is PoolShape))
                return -1;
            else if (y is PoolShape && !(x is PoolShape))
                return 1;

            if (x is GroupShape && !(y is GroupShape))
                return -1;
            else if (y is GroupShape && !(x is GroupShape))
                return 1;

            // Every other object is assumed to be an Element, and the cast throws otherwise.
            Element yElement = ((Element)y);
            Element xElement = ((Element)x);

            //Check for selected items
            if (x is ISelectable && y is ISelectable)
            {
                ISelectable ySelectable = (ISelectable)y;
                ISelectable xSelectable = (ISelectable)x;

                // A selected shape sorts after an unselected one of the same ZOrder, which draws
                // it later and so above; two of the same state are equal.
                if (yElement.ZOrder == xElement.ZOrder)
                {
                    if (xSelectable.Selected && !ySelectable.Selected)
                        return 1;
                    if (ySelectable.Selected && !xSelectable.Selected)
                        return -1;
                    return 0;
                }
            }

            //Check for Z-Order
            return yElement.ZOrder - xElement.ZOrder;
        }

        #endregion
    }

    /// <summary>
    /// Reverses the render order, so the topmost shape comes first, which suits hit-testing.
    /// </summary>
    public class InvertedRenderListComparer : IComparer
    {
        #region Instance Variables

        private RenderListComparer comparer = new RenderListComparer();

        #endregion

        #region IComparer Members

        ///<summary>
        ///Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        ///</summary>
        ///<returns>
        ///Value Condition Less than zero <paramref name="x"/> is less than <paramref name="y"/>. Zero <paramref name="x"/> equals <paramref name="y"/>. Greater than zero <paramref name="x"/> is greater than <paramref name="y"/>.
        ///</returns>
        ///<param name="x">The first object to compare.</param>
        ///<param name="y">The second object to compare.</param>
        public int Compare(object x, object y)
        {
            return comparer.Compare(y, x);
        }

        #endregion
    }
}
