using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Base of every model element: an identifier, a name, and a deep clone.
    /// </summary>
    [Serializable]
    public abstract class BPMNElement : ICloneable
    {
        #region Fields

        private Object id = new Object();
        private string name;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the identifier; a new element gets a new one.
        /// </summary>
        public Object Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Deep copy with the same identifier: the element and everything it refers to are
        /// serialized and read back, so editing the copy never changes the original.
        /// </summary>
        public virtual object Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        #endregion
    }
}
