/*
 * Orders ports by Percent, smallest first. GetFreePort uses it to sort a shape's ports before
 * choosing one, which decides how ties are broken there.
 */
using System.Collections.Generic;
using Crainiate.ERM4;

namespace PrireNor.PM.UI.Shapes
{
    public class PortComparer : IComparer<Port>, System.Collections.IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            Port px = x as Port;
            Port py = y as Port;

            // In the untyped overload, any argument that is null or not a Port compares equal to
            // everything, returning 0.
            if (px == null || py == null)
            {
                return 0;
            }
            else
            {
                if (px.Percent < py.Percent)
                {
                    return -1;
                }
                else if (px.Percent > py.Percent)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion

        #region IComparer<Port> Members

        /// <summary>
        /// Gives the same ordering without a type check. Equal percents return 0, leaving their
        /// relative order to the sort.
        /// </summary>
        public int Compare(Port x, Port y)
        {
            if (x.Percent < y.Percent)
            {
                return -1;
            }
            else if (x.Percent > y.Percent)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        #endregion
    }
}
