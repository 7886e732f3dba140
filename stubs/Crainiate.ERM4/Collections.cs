// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace Crainiate.ERM4
{
    /// <summary>
    /// Ordered collection of elements by key. Adding sets the element's key; a duplicate key throws.
    /// </summary>
    public class Elements : ICollection
    {
        #region Fields
        private readonly List<Element> items = new List<Element>();
        private readonly Dictionary<string, Element> byKey = new Dictionary<string, Element>();
        #endregion

        /// <summary>Runs after an element was added.</summary>
        internal Action<Element> Inserted;

        /// <summary>Runs after an element was removed.</summary>
        internal Action<Element> Removed;

        #region Members
        /// <summary>Adds an element under a key.</summary>
        public void Add(string key, Element element)
        {
            Insert(items.Count, key, element);
        }

        internal void Insert(int index, string key, Element element)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (byKey.ContainsKey(key))
            {
                throw new ArgumentException("An element with the key '" + key + "' already exists.", "key");
            }
            element.Key = key;
            byKey.Add(key, element);
            items.Insert(index, element);
            UpdateOrder();
            if (Inserted != null)
            {
                Inserted(element);
            }
        }

        /// <summary>Appends an element under its own key, for snapshots (the element is left unchanged).</summary>
        internal void Append(Element element)
        {
            items.Add(element);
            if (element.Key != null && !byKey.ContainsKey(element.Key))
            {
                byKey.Add(element.Key, element);
            }
        }

        /// <summary>Removes the element held under a key, if any.</summary>
        public void Remove(string key)
        {
            Element element;
            if (key != null && byKey.TryGetValue(key, out element))
            {
                byKey.Remove(key);
                items.Remove(element);
                UpdateOrder();
                if (Removed != null)
                {
                    Removed(element);
                }
            }
        }

        /// <summary>Whether an element is held under a key.</summary>
        public bool Contains(string key)
        {
            return key != null && byKey.ContainsKey(key);
        }

        /// <summary>The element held under a key, or null.</summary>
        public Element this[string key]
        {
            get
            {
                Element element;
                return key != null && byKey.TryGetValue(key, out element) ? element : null;
            }
        }

        /// <summary>The elements, in order (a snapshot).</summary>
        public ICollection Values
        {
            get { return items.ToArray(); }
        }

        /// <summary>Writes the keys and the elements, as an array of T, under the two names.</summary>
        internal void AddTo<T>(SerializationInfo info, string keysName, string valuesName) where T : Element
        {
            string[] keys = new string[items.Count];
            T[] values = new T[items.Count];
            Keys.CopyTo(keys, 0);
            Values.CopyTo(values, 0);
            info.AddValue(keysName, keys);
            info.AddValue(valuesName, values);
        }

        /// <summary>Adds the elements read back by serialization under their keys (none when null).</summary>
        internal void AddAll(string[] keys, Element[] values)
        {
            for (int i = 0; values != null && i < values.Length; i++)
            {
                Add(keys[i], values[i]);
            }
        }

        /// <summary>The keys, in order (a snapshot).</summary>
        public ICollection Keys
        {
            get
            {
                string[] keys = new string[items.Count];
                for (int i = 0; i < keys.Length; i++)
                {
                    keys[i] = items[i].Key;
                }
                return keys;
            }
        }

        /// <summary>Number of elements.</summary>
        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>Moves an element to a position; for a layer, position 0 is the top of the z-order.</summary>
        public void SetOrder(Element element, int index)
        {
            if (!items.Remove(element))
            {
                return;
            }
            index = Math.Max(0, Math.Min(index, items.Count));
            items.Insert(index, element);
            UpdateOrder();
        }

        /// <summary>Removes every element.</summary>
        internal void Clear()
        {
            Element[] old = items.ToArray();
            items.Clear();
            byKey.Clear();
            if (Removed != null)
            {
                foreach (Element element in old)
                {
                    Removed(element);
                }
            }
        }

        /// <summary>Whether the collection sets the z-order of its elements.</summary>
        internal bool OwnsOrder { get; set; }

        private void UpdateOrder()
        {
            if (OwnsOrder)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].ZOrder = i;
                }
            }
        }
        #endregion

        #region ICollection
        /// <summary>Copies the elements into an array.</summary>
        public void CopyTo(Array array, int index)
        {
            ((ICollection)items.ToArray()).CopyTo(array, index);
        }

        /// <summary>False.</summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>The collection itself.</summary>
        public object SyncRoot
        {
            get { return this; }
        }

        /// <summary>Enumerates a snapshot of the elements.</summary>
        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
        #endregion
    }

    /// <summary>
    /// The ports of a shape or line; adding a port makes the owner its parent.
    /// </summary>
    public class Ports : Elements
    {
        private readonly Element owner;

        internal Ports(Element owner)
        {
            this.owner = owner;
            Inserted = delegate (Element e) { ((Port)e).Parent = this.owner; e.SetContainerInternal(this.owner.Container, this.owner.Layer); };
        }

        /// <summary>Adds a port under a key.</summary>
        public void Add(string key, Port port)
        {
            base.Add(key, port);
        }

        /// <summary>The port held under a key, or null.</summary>
        public new Port this[string key]
        {
            get { return (Port)base[key]; }
        }
    }

    /// <summary>A drawing layer and the elements on it.</summary>
    public class Layer
    {
        private readonly Elements elements = new Elements();

        /// <summary>Creates a layer.</summary>
        public Layer(string name)
        {
            Name = name;
            elements.OwnsOrder = true;
        }

        /// <summary>Name of the layer.</summary>
        public string Name { get; private set; }

        /// <summary>The elements on the layer; index 0 is the top of the z-order.</summary>
        public Elements Elements
        {
            get { return elements; }
        }
    }

    /// <summary>The layers of a diagram.</summary>
    public class Layers : IEnumerable
    {
        private readonly List<Layer> layers = new List<Layer>();

        internal Layers()
        {
            layers.Add(new Layer("Default"));
            CurrentLayer = layers[0];
        }

        /// <summary>The layer new elements are added on.</summary>
        public Layer CurrentLayer { get; private set; }

        /// <summary>Enumerates the layers.</summary>
        public IEnumerator GetEnumerator()
        {
            return layers.GetEnumerator();
        }
    }

    /// <summary>
    /// The elements to draw, in drawing order: the first is drawn first (bottom).
    /// </summary>
    public class RenderList : ArrayList
    {
        /// <summary>Creates an empty list.</summary>
        public RenderList()
        {
        }

        /// <summary>Orders the list; null sorts by z-order (larger z-order drawn first).</summary>
        public IComparer Comparer { get; set; }

        /// <summary>Sorts with <see cref="Comparer"/>.</summary>
        public override void Sort()
        {
            Sort(Comparer ?? ZOrderComparer.Instance);
        }

        /// <summary>Union of the elements' rectangles; empty when there is none.</summary>
        public RectangleF GetBounds()
        {
            RectangleF bounds = RectangleF.Empty;
            bool first = true;
            foreach (object item in this)
            {
                Element element = item as Element;
                if (element == null || !element.Visible)
                {
                    continue;
                }
                RectangleF r = element.Rectangle;
                bounds = first ? r : RectangleF.Union(bounds, r);
                first = false;
            }
            return bounds;
        }

        private sealed class ZOrderComparer : IComparer
        {
            internal static readonly ZOrderComparer Instance = new ZOrderComparer();

            public int Compare(object x, object y)
            {
                return ((Element)y).ZOrder.CompareTo(((Element)x).ZOrder);
            }
        }
    }
}
