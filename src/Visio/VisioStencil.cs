using System;
using System.Collections.Generic;

namespace PrireNor.PM.Visio
{
    /// <summary>
    /// A Visio stencil: its masters and which master stands for each element kind.
    /// </summary>
    public class VisioStencil
    {
        #region Fields

        private readonly List<string> masters = new List<string>();
        private readonly List<VisioStencilMapping> mapping = new List<VisioStencilMapping>();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a stencil read from the given file (a path, or the file name of a stencil Visio
        /// ships).
        /// </summary>
        public VisioStencil(string name, string fileName)
        {
            this.Name = name;
            this.FileName = fileName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name shown to the user.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the stencil file.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the names of the stencil's masters.
        /// </summary>
        public List<string> Masters
        {
            get { return this.masters; }
        }

        /// <summary>
        /// Gets the master of each element kind, in the order an import tries them.
        /// </summary>
        public List<VisioStencilMapping> Mapping
        {
            get { return this.mapping; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the master the kind is mapped to; null when none is.
        /// </summary>
        public string GetMasterName(string elementKind)
        {
            VisioStencilMapping entry = this.mapping.Find(m => m.ElementKind == elementKind);
            return entry != null && !string.IsNullOrEmpty(entry.MasterName) ? entry.MasterName : null;
        }

        /// <summary>
        /// Gets the first kind mapped to the master; null when none is.
        /// </summary>
        public string GetElementKind(string masterName)
        {
            if (string.IsNullOrEmpty(masterName))
            {
                return null;
            }
            VisioStencilMapping entry = this.mapping.Find(m => string.Equals(m.MasterName, masterName, StringComparison.OrdinalIgnoreCase));
            return entry != null ? entry.ElementKind : null;
        }

        /// <summary>
        /// Returns the name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        #endregion
    }

    /// <summary>
    /// One row of a stencil's mapping: an element kind and the master that stands for it.
    /// </summary>
    public class VisioStencilMapping
    {
        /// <summary>
        /// Creates a row.
        /// </summary>
        public VisioStencilMapping(string elementKind, string masterName)
        {
            this.ElementKind = elementKind;
            this.MasterName = masterName;
        }

        /// <summary>
        /// Gets the element kind (Task, StartEvent, SequenceFlow, ...).
        /// </summary>
        public string ElementKind { get; private set; }

        /// <summary>
        /// Gets or sets the master name; empty when the kind has no master.
        /// </summary>
        public string MasterName { get; set; }
    }
}
