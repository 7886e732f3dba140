// Stand-in for Microsoft Visio reached through its automation (Microsoft.Office.Interop.Visio): a small replacement written from this program's calls.

using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Visio
{
    /// <summary>
    /// The masters of a stencil, or of a drawing.
    /// </summary>
    public class Masters : IEnumerable<Master>
    {
        #region Fields

        private readonly List<Master> masters = new List<Master>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the master with the given name; throws when there is none.
        /// </summary>
        public Master this[string name]
        {
            get
            {
                Master master = Find(name);
                if (master == null)
                {
                    throw new ArgumentException("Object name not found: " + name + ".");
                }
                return master;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Enumerates the masters in stencil order.
        /// </summary>
        public IEnumerator<Master> GetEnumerator()
        {
            return this.masters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Add(Master master)
        {
            this.masters.Add(master);
        }

        internal Master Find(string name)
        {
            return this.masters.Find(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }

    /// <summary>
    /// A master: the model a shape is dropped from, with its default size in inches.
    /// </summary>
    public class Master
    {
        internal Master(string name, double width, double height)
        {
            this.Name = name;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Gets the master name.
        /// </summary>
        public string Name { get; private set; }

        internal double Width { get; private set; }

        internal double Height { get; private set; }
    }
}
