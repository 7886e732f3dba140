using System;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Identifier of a model element. Two identifiers are equal when they hold the same Guid.
    /// </summary>
    [Serializable]
    public class Object : IComparable<Object>, IComparable
    {
        #region Fields

        private Guid id;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new, unique identifier.
        /// </summary>
        public Object()
        {
            this.id = Guid.NewGuid();
        }

        /// <summary>
        /// Creates the identifier written by <see cref="ToString"/>.
        /// </summary>
        /// <param name="id">Guid text.</param>
        public Object(string id)
        {
            this.id = new Guid(id);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the raw key.
        /// </summary>
        public Guid Id
        {
            get { return this.id; }
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Compares the Guids; a null identifier comes first.
        /// </summary>
        public int CompareTo(Object other)
        {
            if (ReferenceEquals(other, null))
            {
                return 1;
            }
            return this.id.CompareTo(other.id);
        }

        /// <summary>
        /// Compares with another identifier.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo(obj as Object);
        }

        /// <summary>
        /// True when obj is an identifier with the same Guid.
        /// </summary>
        public override bool Equals(object obj)
        {
            Object other = obj as Object;
            return !ReferenceEquals(other, null) && other.id == this.id;
        }

        /// <summary>
        /// Hash of the Guid.
        /// </summary>
        public override int GetHashCode()
        {
            return this.id.GetHashCode();
        }

        /// <summary>
        /// True when both are null or hold the same Guid.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null))
            {
                return ReferenceEquals(b, null);
            }
            return a.Equals(b);
        }

        /// <summary>
        /// Negation of ==.
        /// </summary>
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The Guid text, which the string constructor reads back.
        /// </summary>
        public override string ToString()
        {
            return this.id.ToString();
        }

        #endregion
    }
}
