/*
 * Takes snapshots of the project's model that hold the live objects, puts a snapshot back into
 * those same objects, and raises the view events that turn one snapshot into another. capture
 * walks diagrams, groups, pools, lanes, milestones, process elements and nested embedded
 * sub-processes. For each one it records the contents of its container lists, its field values
 * read by reflection (with owned values copied), and where it is placed. apply writes a snapshot
 * back into the objects it was taken from. raiseChanges compares two snapshots in a fixed order:
 * removed diagrams, element removals, element additions, connector translations, then added or
 * changed diagrams. raiseFieldChanges sorts the field differences of each kept element into event
 * kinds. copyState and replace merge a changed copy into the live model or swap one object for
 * another in every list and field a snapshot knows, and all of these share a static per-type field
 * cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities.EventArgs;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessLogic
{
    public partial class ElementManager
    {
        #region Model state

        /// <summary>
        /// Where an element sits: its diagram, the embedded sub-process shown around it (null at
        /// the top level) and its container (pool or sub-process).
        /// </summary>
        private class Placement
        {
            public GraphicalElement Element;
            public BusinessProcessDiagram Diagram;
            /// <summary>
            /// Id of the enclosing embedded sub-process; walk passes that same id as ContainerId
            /// for everything inside it.
            /// </summary>
            public Object SubProcessId;
            /// <summary>
            /// Pool id for lanes, milestones and process elements, the sub-process id inside an
            /// embedded sub-process, and null for pools and diagram-level groups.
            /// </summary>
            public Object ContainerId;
        }

        /// <summary>
        /// A snapshot of the project's model that keeps the live objects: the diagrams in order,
        /// the content of every container list and the field values of every model object.
        /// </summary>
        private class ModelState
        {
            /// <summary>
            /// Kept in project order; apply restores this order, and raiseChanges uses membership
            /// here to tell added diagrams from removed ones.
            /// </summary>
            public readonly List<BusinessProcessDiagram> Diagrams = new List<BusinessProcessDiagram>();
            /// <summary>
            /// Keyed by the list instance itself, since List&lt;T&gt; compares by reference, so
            /// apply refills exactly the lists that were read.
            /// </summary>
            public readonly Dictionary<IList, object[]> Lists = new Dictionary<IList, object[]>();
            /// <summary>
            /// Value i belongs to fieldsOf(runtime type)[i]; apply, raiseFieldChanges and the
            /// diagram comparison all rely on that index match.
            /// </summary>
            public readonly Dictionary<BPMNElement, object[]> Fields = new Dictionary<BPMNElement, object[]>();
            /// <summary>
            /// A later place call for the same id overwrites the earlier entry, so the last
            /// placement found by capture wins.
            /// </summary>
            public readonly Dictionary<Object, Placement> Placed = new Dictionary<Object, Placement>();
            /// <summary>
            /// Filled only the first time keep sees an object; if two distinct objects share an id,
            /// the later one replaces the earlier here.
            /// </summary>
            public readonly Dictionary<Object, BPMNElement> ById = new Dictionary<Object, BPMNElement>();

            public BPMNElement Find(Object id)
            {
                BPMNElement element;
                // A null id or an id that is not in the snapshot gives null instead of throwing.
                return id != null && ById.TryGetValue(id, out element) ? element : null;
            }

            public BusinessProcessDiagram Diagram(Object id)
            {
                return Find(id) as BusinessProcessDiagram;
            }
        }

        /// <summary>
        /// Shared by every instance and filled lazily; fieldsOf locks it on every access.
        /// </summary>
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// With no project loaded the result is an empty snapshot, and comparing against it reports
        /// everything as added or removed.
        /// </summary>
        private ModelState capture()
        {
            ModelState state = new ModelState();
            if (project == null)
            {
                return state;
            }
            foreach (BusinessProcessDiagram diagram in project.Diagrams)
            {
                state.Diagrams.Add(diagram);
                keep(state, diagram);
                keepList(state, diagram.Pools);
                keepList(state, diagram.Groups);
                // Diagram-level groups are placed before the pools, with no sub-process and no
                // container.
                foreach (Group group in diagram.Groups)
                {
                    place(state, diagram, null, null, group);
                }
                foreach (Pool pool in diagram.Pools)
                {
                    place(state, diagram, null, null, pool);
                    keepList(state, pool.Lanes);
                    keepList(state, pool.Milestones);
                    foreach (Lane lane in pool.Lanes)
                    {
                        // Lanes and milestones get their pool's id as container, which
                        // raiseChanges passes on as NewContainerId.
                        place(state, diagram, null, pool.Id, lane);
                    }
                    foreach (Milestone milestone in pool.Milestones)
                    {
                        place(state, diagram, null, pool.Id, milestone);
                    }
                    // Only a pool with a ProcessRef adds flow elements; the process object's own
                    // fields are kept, and its elements are placed with the pool as container.
                    if (pool.ProcessRef != null)
                    {
                        keep(state, pool.ProcessRef);
                        walk(state, diagram, null, pool.Id, pool.ProcessRef.GraphicalElements);
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// Recursive: every embedded sub-process found becomes both the sub-process id and the
        /// container for its groups and children, so the depth of recursion follows the depth of
        /// nesting.
        /// </summary>
        private void walk(ModelState state, BusinessProcessDiagram diagram, Object subProcessId, Object containerId, List<GraphicalElement> elements)
        {
            keepList(state, elements);
            foreach (GraphicalElement element in elements)
            {
                place(state, diagram, subProcessId, containerId, element);
                EmbeddedSubProcess embedded = element as EmbeddedSubProcess;
                if (embedded != null)
                {
                    keepList(state, embedded.Groups);
                    foreach (Group group in embedded.Groups)
                    {
                        place(state, diagram, embedded.Id, embedded.Id, group);
                    }
                    walk(state, diagram, embedded.Id, embedded.Id, embedded.GraphicalElements);
                }
            }
        }

        private void place(ModelState state, BusinessProcessDiagram diagram, Object subProcessId, Object containerId, GraphicalElement element)
        {
            state.Placed[element.Id] = new Placement { Element = element, Diagram = diagram, SubProcessId = subProcessId, ContainerId = containerId };
            keep(state, element);
            // A group's member list is kept so apply restores its membership, but the members are
            // not placed through the group; they show up in Placed only where another walk reaches
            // them.
            if (element is Group)
            {
                keepList(state, ((Group)element).GraphicalElements);
            }
        }

        private static void keep(ModelState state, BPMNElement element)
        {
            // Values are read once per object, so an object reached twice keeps the values from
            // its first visit.
            if (!state.Fields.ContainsKey(element))
            {
                // Each value passes through copy, so later edits to owned values such as geometry
                // do not reach into the snapshot.
                state.Fields[element] = fieldsOf(element.GetType()).Select(f => copy(f.GetValue(element))).ToArray();
                state.ById[element.Id] = element;
            }
        }

        /// <summary>
        /// Copies the items as they are now; keeping the same list again overwrites the earlier
        /// copy.
        /// </summary>
        private static void keepList(ModelState state, IList list)
        {
            object[] items = new object[list.Count];
            list.CopyTo(items, 0);
            state.Lists[list] = items;
        }

        /// <summary>
        /// Puts the live objects back into the given state.
        /// </summary>
        private void apply(ModelState state)
        {
            // Order matters: diagrams first, then every kept list is refilled, then fields are
            // overwritten, so references and list contents end up as they were at capture time.
            project.Diagrams.Clear();
            project.Diagrams.AddRange(state.Diagrams);
            foreach (KeyValuePair<IList, object[]> list in state.Lists)
            {
                list.Key.Clear();
                foreach (object item in list.Value)
                {
                    list.Key.Add(item);
                }
            }
            foreach (KeyValuePair<BPMNElement, object[]> element in state.Fields)
            {
                FieldInfo[] fields = fieldsOf(element.Key.GetType());
                for (int i = 0; i < fields.Length; i++)
                {
                    // Copied again on the way out, so the snapshot's own values are never handed
                    // to the live model and the same state can be applied more than once.
                    fields[i].SetValue(element.Key, copy(element.Value[i]));
                }
            }
        }

        #endregion

        #region Field helpers

        /// <summary>
        /// Collects instance fields of every level from the runtime type up to, but not including,
        /// object, with derived-type fields first; the order is fixed per type, and index alignment
        /// depends on that.
        /// </summary>
        private static FieldInfo[] fieldsOf(Type type)
        {
            FieldInfo[] fields;
            lock (fieldCache)
            {
                if (!fieldCache.TryGetValue(type, out fields))
                {
                    List<FieldInfo> list = new List<FieldInfo>();
                    // DeclaredOnly on each base type is what picks up private fields of base
                    // classes, which GetFields on the derived type alone would not return.
                    for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    {
                        list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                    }
                    fields = list.ToArray();
                    fieldCache[type] = fields;
                }
            }
            return fields;
        }

        private static bool isElementList(object value)
        {
            Type type = value == null ? null : value.GetType();
            // True for a generic IList whose first type argument is BPMNElement or derived from
            // it, such as List<GraphicalElement>; false for null and for List<PointF>.
            return value is IList && type.IsGenericType && typeof(BPMNElement).IsAssignableFrom(type.GetGenericArguments()[0]);
        }

        /// <summary>
        /// Copies a field value: references to model objects and their lists stay shared, values
        /// owned by the object (geometry, details, loops) are copied.
        /// </summary>
        private static object copy(object value)
        {
            // Shared, not copied: null, strings, value types, ids, model objects and lists of
            // model objects.
            if (value == null || value is string || value.GetType().IsValueType || value is Object || value is BPMNElement || isElementList(value))
            {
                return value;
            }
            GraphicalProperties properties = value as GraphicalProperties;
            if (properties != null)
            {
                GraphicalProperties result = new GraphicalProperties();
                result.CopyValues(properties);
                return result;
            }
            if (value is List<PointF>)
            {
                // A shallow list copy is enough here because PointF is a struct.
                return new List<PointF>((List<PointF>)value);
            }
            // Every other value is cloned by serializing it; a type that is not serializable makes
            // BinaryFormatter throw a SerializationException.
            return deepClone(value);
        }

        private static object deepClone(object value)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Decides whether a field changed between snapshots; different instances of model objects
        /// and element lists always count as different.
        /// </summary>
        private static bool same(object a, object b)
        {
            // Strings, value types and ids are compared by Equals, so an id copied between
            // snapshots still counts as the same.
            if (ReferenceEquals(a, b) || (a != null && (a is string || a.GetType().IsValueType || a is Object) && a.Equals(b)))
            {
                return true;
            }
            if (a == null || b == null || a is BPMNElement || isElementList(a))
            {
                return false;
            }
            if (a is List<PointF>)
            {
                return ((List<PointF>)a).SequenceEqual((List<PointF>)b);
            }
            // Other values are equal when their serialized bytes match. For example, two
            // GraphicalProperties-free detail objects with equal fields serialize to the same
            // bytes.
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream x = new MemoryStream())
            using (MemoryStream y = new MemoryStream())
            {
                formatter.Serialize(x, a);
                formatter.Serialize(y, b);
                return x.ToArray().SequenceEqual(y.ToArray());
            }
        }

        /// <summary>
        /// Copies the state of a changed copy into the live object: lists stay, references to
        /// model objects are taken to the live objects with the same id.
        /// </summary>
        private static void copyState(BPMNElement source, BPMNElement target, ModelState state)
        {
            // Nothing is copied when the runtime types differ, because the field lists would not
            // line up.
            if (source.GetType() != target.GetType())
            {
                return;
            }
            foreach (FieldInfo field in fieldsOf(target.GetType()))
            {
                object value = field.GetValue(source);
                // Ids and element lists are left as they are, so the target keeps its identity and
                // its place in the model.
                if (value is Object || isElementList(value))
                {
                    continue;
                }
                BPMNElement element = value as BPMNElement;
                // A reference to a model object is redirected to the live object with the same id
                // from the snapshot, falling back to the source's own reference when the id is not
                // known there.
                field.SetValue(target, element != null ? (state.Find(element.Id) ?? element) : copy(value));
            }
        }

        /// <summary>
        /// Puts a new object in place of an old one in every list and reference of the model.
        /// </summary>
        private static void replace(ModelState state, GraphicalElement old, GraphicalElement element)
        {
            foreach (IList list in state.Lists.Keys)
            {
                // IndexOf finds only the first occurrence, so each list gets at most one
                // replacement.
                int index = list.IndexOf(old);
                if (index >= 0)
                {
                    list[index] = element;
                }
            }
            foreach (BPMNElement owner in state.Fields.Keys)
            {
                foreach (FieldInfo field in fieldsOf(owner.GetType()))
                {
                    // Only fields that hold old itself are changed; lists stored in fields are
                    // handled through the list loop above, and only if the snapshot knows them.
                    if (ReferenceEquals(field.GetValue(owner), old))
                    {
                        field.SetValue(owner, element);
                    }
                }
            }
        }

        #endregion

        #region Change events

        /// <summary>
        /// Raises the events that take the views from one state to the other.
        /// </summary>
        private void raiseChanges(ModelState from, ModelState to, bool echo)
        {
            // Elements of removed diagrams are not reported one by one, because the element loops
            // below only look at diagrams that exist in both states.
            foreach (BusinessProcessDiagram diagram in from.Diagrams.Where(d => !to.Diagrams.Contains(d)))
            {
                raise(DiagramRemoved, new DiagramEventArgs(diagram));
            }

            List<Placement> removed = new List<Placement>();
            List<Placement> added = new List<Placement>();
            List<Placement> changed = new List<Placement>();
            // Removed means the id is gone from the new state, or it moved to another diagram or
            // sub-process, or it changed to a kind samePlace does not match.
            foreach (Placement p in from.Placed.Values.Where(p => to.Diagrams.Contains(p.Diagram)))
            {
                Placement q;
                if (!to.Placed.TryGetValue(p.Element.Id, out q) || !samePlace(p, q))
                {
                    removed.Add(p);
                }
            }
            foreach (Placement q in to.Placed.Values.Where(q => from.Diagrams.Contains(q.Diagram)))
            {
                Placement p;
                if (!from.Placed.TryGetValue(q.Element.Id, out p) || !samePlace(p, q))
                {
                    added.Add(q);
                }
                else if (p.Element != q.Element)
                {
                    // Same id and same place, but a different object of a matching kind (for
                    // example one task object replaced by another), is reported as a type change
                    // instead of a remove and add.
                    raise(ElementTypeChanged, args(q));
                }
                else
                {
                    // Same object in the same place: its field differences are examined below; a
                    // container change is reported at once.
                    changed.Add(q);
                    if (p.ContainerId != q.ContainerId)
                    {
                        raise(ElementContainerChanged, args(q));
                    }
                }
            }

            List<Placement> rerouted = new List<Placement>();
            List<Placement> translated = new List<Placement>();
            foreach (Placement q in changed)
            {
                // Both field arrays exist here, because every placed element was passed to keep in
                // both captures.
                raiseFieldChanges(from.Fields[q.Element], to.Fields[q.Element], q, echo, rerouted, translated);
            }
            // A connector whose ends changed without echo is reported as removed and then added
            // again.
            removed.AddRange(rerouted);
            added.AddRange(rerouted);

            HashSet<GraphicalElement> removedSet = new HashSet<GraphicalElement>(removed.Select(p => p.Element));
            // Removal order: connectors first, other elements next, pools last.
            foreach (Placement p in removed.OrderBy(p => p.Element is ConnectingObject ? 0 : p.Element is Pool ? 2 : 1))
            {
                // Lanes and milestones of a removed pool, attached events and the main pool
                // produce no event of their own.
                if (!isHidden(p.Element, removedSet))
                {
                    raise(ElementRemoved, args(p));
                }
            }

            HashSet<GraphicalElement> addedSet = new HashSet<GraphicalElement>(added.Select(p => p.Element));
            // Addition order: pools, swimlanes, groups, other elements, then connectors, so each
            // connector is raised after the elements it joins.
            foreach (Placement q in added.OrderBy(p => p.Element is Pool ? 0 : p.Element is Swimlane ? 1 : p.Element is Group ? 2 : p.Element is ConnectingObject ? 4 : 3))
            {
                ConnectingObject connector = q.Element as ConnectingObject;
                if (isHidden(q.Element, addedSet))
                {
                    continue;
                }
                if (q.Element is Pool)
                {
                    raise(PoolAdded, args(q));
                }
                else if (q.Element is Lane)
                {
                    raise(LaneAdded, args(q));
                }
                else if (connector != null && connector.SourceRef is IntermediateEvent && ((IntermediateEvent)connector.SourceRef).IsAttached)
                {
                    // A connector leaving an attached intermediate event is reported as
                    // EventAttached with the event's target and the connector's start port; the
                    // event itself is skipped as hidden.
                    IntermediateEvent attached = (IntermediateEvent)connector.SourceRef;
                    raise(EventAttached, new AttachedEventEventArgs(q.Diagram.Id) { SubProcessId = q.SubProcessId, GraphicalElement = connector, GraphicalProperties = connector.GraphicalProperties, Target = attached.Target, StartPort = connector.SourcePort });
                }
                else
                {
                    raise(ElementAdded, args(q));
                }
            }

            // Connectors whose route alone changed are raised as one ElementsTranslated per
            // diagram and sub-process, keyed by the combined string "diagramId/subProcessId".
            foreach (IGrouping<string, Placement> group in translated.GroupBy(p => p.Diagram.Id + "/" + p.SubProcessId))
            {
                Placement first = group.First();
                raise(ElementsTranslated, new TranslateElementsEventArgs(first.Diagram.Id) { SubProcessId = first.SubProcessId, Elements = group.Select(p => p.Element).ToList() });
            }

            foreach (BusinessProcessDiagram diagram in to.Diagrams)
            {
                if (!from.Diagrams.Contains(diagram))
                {
                    raise(DiagramAdded, new DiagramEventArgs(diagram));
                }
                else if (!from.Fields[diagram].Zip(to.Fields[diagram], same).All(s => s))
                {
                    // Diagram fields are compared pairwise with same; any difference raises one
                    // DiagramPropertiesChanged.
                    raise(DiagramPropertiesChanged, new DiagramEventArgs(diagram));
                }
            }
        }

        /// <summary>
        /// Sorts the differing fields of one element into flags and raises at most one event of
        /// each kind; connectors may instead be queued into rerouted or translated.
        /// </summary>
        private void raiseFieldChanges(object[] from, object[] to, Placement q, bool echo, List<Placement> rerouted, List<Placement> translated)
        {
            GraphicalElement element = q.Element;
            FieldInfo[] fields = fieldsOf(element.GetType());
            bool properties = false, location = false, size = false, color = false, font = false, route = false, ends = false;
            for (int i = 0; i < fields.Length; i++)
            {
                // Fields named defaultGraphicalProperties are ignored when looking for changes.
                if (same(from[i], to[i]) || fields[i].Name == "defaultGraphicalProperties")
                {
                    continue;
                }
                GraphicalProperties a = from[i] as GraphicalProperties, b = to[i] as GraphicalProperties;
                if (a != null && b != null)
                {
                    // One GraphicalProperties difference can set several flags. For example, X
                    // changing from 10 to 20 together with a new BackgroundColor sets both
                    // location and color.
                    location |= a.X != b.X || a.Y != b.Y;
                    size |= a.Width != b.Width || a.Height != b.Height || a.Expanded != b.Expanded || a.ExpandedWidth != b.ExpandedWidth || a.ExpandedHeight != b.ExpandedHeight;
                    color |= a.BackgroundColor != b.BackgroundColor || a.BorderColor != b.BorderColor;
                    font |= !same(a.Formatting, b.Formatting);
                }
                else if (fields[i].Name == "points")
                {
                    route = true;
                }
                else if (element is ConnectingObject && (fields[i].FieldType == typeof(GraphicalElement) || fields[i].FieldType == typeof(string)) && fields[i].Name != "name")
                {
                    // On a connector, a changed field typed GraphicalElement or string, other than
                    // name, counts as a change of its ends.
                    ends = true;
                }
                else
                {
                    properties = true;
                }
            }

            ConnectingObject connector = element as ConnectingObject;
            if (connector != null && (ends || route))
            {
                // With echo, one ConnectorChanged carries the current ends, ports and points;
                // without it, changed ends send the connector to remove-and-add and skip all other
                // events, and a route-only change is batched as a translation.
                if (echo)
                {
                    raise(ConnectorChanged, new ConnectingObjectEventArgs
                    {
                        DiagramId = q.Diagram.Id, SubProcessId = q.SubProcessId, ConnectingObject = connector,
                        StartElementId = connector.SourceRef != null ? connector.SourceRef.Id : null,
                        EndElementId = connector.TargetRef != null ? connector.TargetRef.Id : null,
                        StartPort = connector.SourcePort, EndPort = connector.TargetPort, ConnectorPoints = connector.Points
                    });
                }
                else if (ends)
                {
                    rerouted.Add(q);
                    return;
                }
                else
                {
                    translated.Add(q);
                }
            }
            if (element is Lane || element is Milestone)
            {
                // For lanes and milestones, size and color changes are reported as a property
                // change.
                properties |= size || color;
                size = color = false;
            }
            if (location && !(connector != null))
            {
                // Connectors never get a location event; their moves go through the route handling
                // above.
                raise(ElementLocationChanged, args(q));
            }
            if (size)
            {
                raise(ElementSizeChanged, args(q));
            }
            if (color)
            {
                raise(ElementColorChanged, args(q));
            }
            if (font)
            {
                raise(ElementFontChanged, args(q));
            }
            if (properties)
            {
                raise(ElementPropertiesChanged, args(q));
            }
        }

        /// <summary>
        /// True when the views learn of the element through another one: a lane or milestone
        /// with its pool, an attached event with its connector, the main pool never.
        /// </summary>
        private static bool isHidden(GraphicalElement element, HashSet<GraphicalElement> others)
        {
            // An attached event and the main pool are always hidden; a lane or milestone is hidden
            // only when its parent pool is in the same added or removed set.
            Lane lane = element as Lane;
            Milestone milestone = element as Milestone;
            IntermediateEvent attached = element as IntermediateEvent;
            Pool pool = element as Pool;
            return (lane != null && others.Contains(lane.ParentPool))
                || (milestone != null && others.Contains(milestone.ParentPool))
                || (attached != null && attached.IsAttached)
                || (pool != null && pool.MainPool);
        }

        private static bool samePlace(Placement p, Placement q)
        {
            // Kinds match when it is the same object or both objects fall in the same broad family
            // (task, sub-process, gateway or event); the container is not compared, so moving
            // between containers is not treated as a remove and add.
            bool sameKind = p.Element == q.Element
                || (p.Element is Task && q.Element is Task)
                || (p.Element is SubProcess && q.Element is SubProcess)
                || (p.Element is Gateway && q.Element is Gateway)
                || (p.Element is Event && q.Element is Event);
            return sameKind && p.Diagram == q.Diagram && p.SubProcessId == q.SubProcessId;
        }

        private static GraphicalElementEventArgs args(Placement p)
        {
            // NewContainerId carries the placement's container, which for additions and container
            // changes is the element's current container.
            return new GraphicalElementEventArgs(p.Diagram.Id, p.SubProcessId)
            {
                GraphicalElement = p.Element,
                GraphicalProperties = p.Element.GraphicalProperties,
                NewContainerId = p.ContainerId
            };
        }

        #endregion
    }
}
