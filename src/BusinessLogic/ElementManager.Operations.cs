/*
 * Carries out the editing operations on the project model: adding and removing diagrams, and
 * creating, attaching, removing, moving, restyling, retyping, refactoring and pasting elements.
 * Most public operations capture a ModelState, look the affected objects up by id through it,
 * change them, and call commit with that captured state and a diagram id. When they find nothing
 * to change, they return before commit. Shared helpers choose the element list a new shape joins
 * (elementsOf, mainPool, poolAt) and remove elements along with their dependents (remove).
 * bandContents and layOutBands restack a pool's lanes and milestones together with the shapes
 * inside them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessLogic
{
    public partial class ElementManager
    {
        #region Project and diagrams

        /// <summary>
        /// Starts a new project (the one given, or a new one with a first diagram); the undo list
        /// starts empty.
        /// </summary>
        public void CreateProject(ProjectEventArgs args)
        {
            // A project, whether given or newly made, that has no diagrams gets a first one named
            // from the diagram count, for example Diagram 1.
            Project created = args.Project ?? new Project { Name = "Project" };
            if (created.Diagrams.Count == 0)
            {
                created.Diagrams.Add(newDiagram(created, "Diagram", false));
            }
            // No state is captured or committed here. ProjectCreated is raised before the
            // DiagramAdded event for each diagram, so listeners receive the project before its
            // diagrams.
            Project = created;
            args.Project = created;
            raise(ProjectCreated, args);
            foreach (BusinessProcessDiagram diagram in created.Diagrams)
            {
                raise(DiagramAdded, new DiagramEventArgs(diagram));
            }
        }

        /// <summary>
        /// Adds the given diagram, or a new empty one (set in the arguments).
        /// </summary>
        public void AddDiagram(DiagramEventArgs args)
        {
            // A diagram supplied in args is added as given. Otherwise newDiagram names it from the
            // current count, so the third diagram of a project that has two is Diagram 3.
            addDiagram(args, args.Diagram ?? newDiagram(project, "Diagram", false));
        }

        /// <summary>
        /// Adds a new process diagram (one fixed pool), set in the arguments.
        /// </summary>
        public void AddProcess(DiagramEventArgs args)
        {
            // Unlike AddDiagram, any diagram already in args is ignored: a new one-process diagram
            // is built, and its single pool is named after it.
            addDiagram(args, newDiagram(project, "Process", true));
        }

        /// <summary>
        /// Adds a new diagram with one pool per given process diagram, one below the other.
        /// </summary>
        public void AddDiagramFromProcesses(DiagramListEventArgs args)
        {
            BusinessProcessDiagram diagram = newDiagram(project, "Diagram", false);
            // The first pool starts 20 units down, and each next pool starts 20 below the previous
            // pool's bottom. With the 200-high default pool, the tops fall at 20, 240 and 460.
            float y = 20;
            // A null list gives a diagram with only its bare main pool.
            foreach (BusinessProcessDiagram process in args.DiagramList ?? new List<BusinessProcessDiagram>())
            {
                Pool pool = newPool(process.Name, y);
                y = pool.GraphicalProperties.Bottom + 20;
                diagram.Pools.Add(pool);
            }
            // A fresh DiagramEventArgs is passed, so the caller's args do not receive the new
            // diagram.
            addDiagram(new DiagramEventArgs(), diagram);
        }

        /// <summary>
        /// Removes a diagram.
        /// </summary>
        public void RemoveDiagram(DiagramEventArgs args)
        {
            ModelState before = capture();
            // The diagram is found by id in the captured state rather than taken from args, which
            // holds the view's copy. An unknown id or a null diagram changes nothing and commits
            // nothing.
            BusinessProcessDiagram diagram = args.Diagram != null ? before.Diagram(args.Diagram.Id) : null;
            if (diagram != null)
            {
                project.Diagrams.Remove(diagram);
                commit(before, diagram.Id, false);
            }
        }

        /// <summary>
        /// Gives the diagram the name and settings of the changed copy in the arguments.
        /// </summary>
        public void ChangeDiagramProperties(DiagramEventArgs args)
        {
            ModelState before = capture();
            BusinessProcessDiagram diagram = args.Diagram != null ? before.Diagram(args.Diagram.Id) : null;
            if (diagram != null)
            {
                // Only the diagram found in the model is changed; the copy in args serves as the
                // source.
                copyState(args.Diagram, diagram, before);
                commit(before, diagram.Id, false);
            }
        }

        /// <summary>
        /// Replaces OldText by NewText in the names (and annotation texts) of the given elements.
        /// </summary>
        public void ReplaceText(GraphicalElementEventArgs args)
        {
            // string.Replace throws on an empty old value, so a null or empty OldText returns at
            // once, as does a null element list. Both return before any state is captured.
            if (string.IsNullOrEmpty(args.OldText) || args.ElementsToReplace == null)
            {
                return;
            }
            ModelState before = capture();
            foreach (GraphicalElement copy in args.ElementsToReplace)
            {
                GraphicalElement element = before.Find(copy.Id) as GraphicalElement;
                if (element != null)
                {
                    // A null NewText deletes the matches, so replacing "Old" by null turns "Old
                    // order" into " order". Copies whose id is not in the model are skipped, and a
                    // null name stays null.
                    element.Name = element.Name == null ? null : element.Name.Replace(args.OldText, args.NewText ?? string.Empty);
                    Annotation annotation = element as Annotation;
                    if (annotation != null && annotation.Text != null)
                    {
                        annotation.Text = annotation.Text.Replace(args.OldText, args.NewText ?? string.Empty);
                    }
                }
            }
            // Commits even when no element was found.
            commit(before, args.DiagramId, false);
        }

        private void addDiagram(DiagramEventArgs args, BusinessProcessDiagram diagram)
        {
            ModelState before = capture();
            // args.Diagram is set so the caller learns which diagram was added.
            project.Diagrams.Add(diagram);
            args.Diagram = diagram;
            commit(before, diagram.Id, false);
        }

        private static BusinessProcessDiagram newDiagram(Project owner, string name, bool onlyOneProcess)
        {
            // The number is the owner's diagram count plus one, taken before the new diagram is
            // added. For example, it gives Process 3 when two diagrams exist.
            BusinessProcessDiagram diagram = new BusinessProcessDiagram { Name = name + " " + (owner.Diagrams.Count + 1), OnlyOneProcess = onlyOneProcess };
            // A one-process diagram gets a full default pool at y 20, named after the diagram. Any
            // other diagram gets a bare Pool flagged MainPool.
            diagram.Pools.Add(onlyOneProcess ? newPool(diagram.Name, 20) : new Pool { MainPool = true });
            return diagram;
        }

        private static Pool newPool(string name, float y)
        {
            GraphicalElementDescriptor descriptor = new GraphicalElementDescriptor { Type = GraphicalElementType.Swimlane, SwimlaneDescription = SwimlaneType.Pool };
            // Built by the factory, so the pool has the 600 by 200 default size and white fill. It
            // is then placed 20 units from the left at the given y.
            Pool pool = (Pool)ElementFactory.GetElementFactory().Create(descriptor);
            pool.Name = name;
            pool.GraphicalProperties.Location = new PointF(20, y);
            return pool;
        }

        #endregion

        #region Elements

        /// <summary>
        /// Creates the element the arguments describe and puts it in its container: a connector
        /// between StartElementId and EndElementId, a lane or milestone into the pool
        /// NewContainerId, any other element into the sub-process, the pool NewContainerId or the
        /// main pool; a shape whose StartElementId names a sequence flow is inserted into that
        /// flow. The created element is set in args.GraphicalElement.
        /// </summary>
        public void AddElement(GraphicalElementEventArgs args)
        {
            ModelState before = capture();
            BusinessProcessDiagram diagram = before.Diagram(args.DiagramId);
            // No diagram, a null descriptor, or a descriptor the factory returns null for means no
            // change and no commit. A connector descriptor of kind None throws in the factory
            // instead.
            GraphicalElement element = diagram != null && args.ElementType != null ? ElementFactory.GetElementFactory().Create(args.ElementType) : null;
            if (element == null)
            {
                return;
            }
            // setProperties takes the view's whole property set only when width and height are
            // both positive. Otherwise it takes just the location, so the factory's default size
            // stays.
            setProperties(element, args.GraphicalProperties);
            EmbeddedSubProcess subProcess = diagram.GetEmbeddedSubProcess(args.SubProcessId);
            ConnectingObject connector = element as ConnectingObject;
            Lane lane = element as Lane;
            Milestone milestone = element as Milestone;
            if (connector != null)
            {
                // An end whose id is not found is left null; the connector is still added.
                connector.SourceRef = before.Find(args.StartElementId) as GraphicalElement;
                connector.TargetRef = before.Find(args.EndElementId) as GraphicalElement;
                if (args.ConnectorPoints != null)
                {
                    connector.Points = new List<PointF>(args.ConnectorPoints);
                }
                // When no pool is named, the connector joins the pool holding its source, or its
                // target when there is no source, and otherwise the main pool.
                elementsOf(diagram, subProcess, args.NewContainerId, connector.SourceRef ?? connector.TargetRef, before).Add(connector);
            }
            else if (element is Pool)
            {
                // A pool cannot go inside a sub-process; the request is dropped without a commit.
                if (subProcess != null)
                {
                    return;
                }
                diagram.Pools.Add((Pool)element);
            }
            else if (lane != null || milestone != null)
            {
                // A lane or milestone needs the pool named by NewContainerId. Without that pool,
                // or inside a sub-process, nothing is added.
                Pool pool = before.Find(args.NewContainerId) as Pool;
                if (pool == null || subProcess != null)
                {
                    return;
                }
                // Each existing band's shapes are recorded before the insert, so layOutBands can
                // move them along when the new band pushes their band aside.
                List<BandContent> contents = bandContents(pool);
                if (lane != null)
                {
                    lane.ParentPool = pool;
                    // The index is the number of lanes whose top lies above the new lane's top. A
                    // lane dropped at y 150 among lanes at 0 and 100 gets index 2 and becomes the
                    // third lane.
                    pool.Lanes.Insert(pool.Lanes.Count(l => l.GraphicalProperties.Y < lane.GraphicalProperties.Y), lane);
                }
                else
                {
                    milestone.ParentPool = pool;
                    // Milestones are ordered the same way, by their left edge.
                    pool.Milestones.Insert(pool.Milestones.Count(m => m.GraphicalProperties.X < milestone.GraphicalProperties.X), milestone);
                }
                layOutBands(pool, false, contents);
            }
            else if (element is Group)
            {
                (subProcess != null ? subProcess.Groups : diagram.Groups).Add((Group)element);
            }
            else
            {
                // Shapes join the sub-process, the pool named by NewContainerId, or the main pool.
                // Unlike connectors, no neighbouring element is used to pick the pool.
                List<GraphicalElement> elements = elementsOf(diagram, subProcess, args.NewContainerId, null, before);
                elements.Add(element);
                // When StartElementId names a sequence flow, the shape is spliced into it. The old
                // flow now ends at the shape, with its target port and route cleared, and a new
                // flow runs from the shape to the old target and port. For example, A→B becomes
                // A→X and X→B, and both flows sit in the shape's list.
                SequenceFlow flow = before.Find(args.StartElementId) as SequenceFlow;
                if (flow != null)
                {
                    SequenceFlow next = (SequenceFlow)ElementFactory.GetElementFactory().Create(ConnectingObjectType.SequenceFlow);
                    next.SourceRef = element;
                    next.TargetRef = flow.TargetRef;
                    next.TargetPort = flow.TargetPort;
                    flow.TargetRef = element;
                    flow.TargetPort = null;
                    flow.Points = new List<PointF>();
                    elements.Add(next);
                }
            }
            // Set only on the paths that reach commit.
            args.GraphicalElement = element;
            commit(before, diagram.Id, false);
        }

        /// <summary>
        /// Attaches a new intermediate event to the target activity, with its connector from the
        /// activity's port (to EndElementId when given); the connector is set in the arguments.
        /// </summary>
        public void AttachEvent(AttachedEventEventArgs args)
        {
            ModelState before = capture();
            BusinessProcessDiagram diagram = before.Diagram(args.DiagramId);
            // The target must be an Activity found in the model, and the factory must return an
            // IntermediateEvent. A descriptor of any other kind adds nothing.
            Activity target = args.Target != null ? before.Find(args.Target.Id) as Activity : null;
            IntermediateEvent attached = diagram != null && target != null && args.ElementType != null
                ? ElementFactory.GetElementFactory().Create(args.ElementType) as IntermediateEvent : null;
            if (attached == null)
            {
                return;
            }
            attached.Target = target;
            // The event is placed at the activity's own location.
            attached.GraphicalProperties.Location = target.GraphicalProperties.Location;
            // The line is built as an AttachedElement connector, which the factory makes as a
            // SequenceFlow. Its source is the new event, at the port given as StartPort.
            ConnectingObject connector = ElementFactory.GetElementFactory().Create(ConnectingObjectType.AttachedElement);
            setProperties(connector, args.GraphicalProperties);
            connector.SourceRef = attached;
            connector.SourcePort = args.StartPort;
            connector.TargetRef = before.Find(args.EndElementId) as GraphicalElement;
            if (args.ConnectorPoints != null)
            {
                connector.Points = new List<PointF>(args.ConnectorPoints);
            }
            // The event and its connector join the same list as the activity: the sub-process, or
            // else the pool holding the target, or else the main pool.
            List<GraphicalElement> elements = elementsOf(diagram, diagram.GetEmbeddedSubProcess(args.SubProcessId), null, target, before);
            elements.Add(attached);
            elements.Add(connector);
            args.GraphicalElement = connector;
            commit(before, diagram.Id, false);
        }

        /// <summary>
        /// Removes an element; with Recursive a lane, pool or group takes its contents along, and
        /// a pool without Recursive leaves its contents to the main pool.
        /// </summary>
        public void RemoveElement(GraphicalElementEventArgs args)
        {
            // A null element gives a null list, which removeElements treats as nothing to do.
            removeElements(args.DiagramId, args.GraphicalElement != null ? new[] { args.GraphicalElement } : null, args.Recursive);
        }

        /// <summary>
        /// Removes a pool and its process.
        /// </summary>
        public void RemoveProcess(GraphicalElementEventArgs args)
        {
            // Recursive is forced on, so the pool's process elements are removed with it instead
            // of moving to the main pool.
            removeElements(args.DiagramId, args.GraphicalElement != null ? new[] { args.GraphicalElement } : null, true);
        }

        /// <summary>
        /// Removes the cut elements with their contents.
        /// </summary>
        public void DoCut(ElementCollectionEventArgs args)
        {
            removeElements(args.DiagramId, args.Elements, true);
        }

        /// <summary>
        /// Moves a pool with its process to the diagram NewContainerId; flows to the pools left
        /// behind are removed.
        /// </summary>
        public void MoveProcess(GraphicalElementEventArgs args)
        {
            ModelState before = capture();
            BusinessProcessDiagram diagram = before.Diagram(args.DiagramId);
            BusinessProcessDiagram target = before.Diagram(args.NewContainerId);
            Pool pool = args.GraphicalElement != null ? before.Find(args.GraphicalElement.Id) as Pool : null;
            // Nothing happens for unknown ids, or when the source and target diagrams are the
            // same.
            if (diagram == null || target == null || pool == null || target == diagram)
            {
                return;
            }
            // Every element placed in the source diagram whose parent pool is the moving pool.
            HashSet<GraphicalElement> inside = new HashSet<GraphicalElement>(before.Placed.Values.Where(p => p.Diagram == diagram && diagram.GetParentPool(p.Element.Id) == pool).Select(p => p.Element));
            // A connector crosses when exactly one of its ends lies inside the pool; the !=
            // between the two tests acts as an exclusive or. Only crossing connectors placed in
            // the source diagram are removed, before the pool moves. For example, a message flow
            // from a task in this pool to a task in another pool of the same diagram is dropped.
            List<GraphicalElement> crossing = before.Placed.Values.Select(p => p.Element as ConnectingObject)
                .Where(c => c != null && (c.SourceRef != null && inside.Contains(c.SourceRef)) != (c.TargetRef != null && inside.Contains(c.TargetRef))
                    && before.Placed[c.Id].Diagram == diagram).Cast<GraphicalElement>().ToList();
            // Removed without recursion, so only the crossing connectors and whatever depends on
            // them go.
            remove(before, crossing, false);
            diagram.Pools.Remove(pool);
            target.Pools.Add(pool);
            // Committed with the source diagram's id, though the target diagram's pool list
            // changes too.
            commit(before, diagram.Id, false);
        }

        private void removeElements(Object diagramId, IEnumerable<GraphicalElement> copies, bool recursive)
        {
            ModelState before = capture();
            BusinessProcessDiagram diagram = before.Diagram(diagramId);
            if (diagram == null || copies == null)
            {
                return;
            }
            // The view's copies are mapped back to model elements by id, and ids no longer in the
            // model are dropped. If none remain, nothing is committed.
            List<GraphicalElement> elements = copies.Select(e => before.Find(e.Id) as GraphicalElement).Where(e => e != null).ToList();
            if (elements.Count > 0)
            {
                remove(before, elements, recursive);
                commit(before, diagram.Id, false);
            }
        }

        /// <summary>
        /// Takes the elements out of the model with what goes with them: the contents of a lane,
        /// pool or group (recursive), the connectors at removed elements and attached events.
        /// </summary>
        private void remove(ModelState state, List<GraphicalElement> elements, bool recursive)
        {
            // gone starts with the requested elements and grows with everything that must leave
            // with them. The model's lists are edited only at the end, so the scans below still
            // see the whole model.
            HashSet<GraphicalElement> gone = new HashSet<GraphicalElement>(elements);
            foreach (GraphicalElement element in elements)
            {
                Pool pool = element as Pool;
                // With recursive set, a lane, milestone or group adds the elements it reports as
                // its contents.
                if (recursive && element is Lane)
                {
                    gone.UnionWith(((Lane)element).GetElements());
                }
                else if (recursive && element is Milestone)
                {
                    gone.UnionWith(((Milestone)element).GetElements());
                }
                else if (recursive && element is Group)
                {
                    gone.UnionWith(((Group)element).GraphicalElements);
                }
                else if (pool != null && pool.ProcessRef != null)
                {
                    BusinessProcessDiagram diagram = state.Placed[pool.Id].Diagram;
                    if (recursive)
                    {
                        // Recursive: every element placed in the pool's diagram whose parent pool
                        // is this pool is removed too.
                        gone.UnionWith(state.Placed.Values.Where(p => p.Diagram == diagram && diagram.GetParentPool(p.Element.Id) == pool).Select(p => p.Element));
                    }
                    else
                    {
                        // Not recursive: the process elements move to the main pool's process
                        // before the pool goes, so they stay in the diagram. mainPool adds a main
                        // pool first if the diagram has none.
                        mainPool(diagram).ProcessRef.GraphicalElements.AddRange(pool.ProcessRef.GraphicalElements);
                        pool.ProcessRef.GraphicalElements.Clear();
                    }
                }
            }
            int count;
            // Repeats until a pass adds nothing, because each addition can pull in more. A
            // connector at a removed task can bring in the attached event at its source, and that
            // event can then bring in its other connectors, possibly in a later pass.
            do
            {
                count = gone.Count;
                foreach (Placement placement in state.Placed.Values)
                {
                    ConnectingObject connector = placement.Element as ConnectingObject;
                    IntermediateEvent attached = placement.Element as IntermediateEvent;
                    if (connector != null && ((connector.SourceRef != null && gone.Contains(connector.SourceRef)) || (connector.TargetRef != null && gone.Contains(connector.TargetRef))))
                    {
                        gone.Add(connector);
                    }
                    // A removed connector takes its source along when the source is an attached
                    // intermediate event, so no attached event is left without its line.
                    if (connector != null && gone.Contains(connector) && connector.SourceRef is IntermediateEvent && ((IntermediateEvent)connector.SourceRef).IsAttached)
                    {
                        gone.Add(connector.SourceRef);
                    }
                    // An attached event whose activity is removed goes as well.
                    if (attached != null && attached.Target != null && gone.Contains(attached.Target))
                    {
                        gone.Add(attached);
                    }
                }
            }
            while (gone.Count != count);
            // Records the bands of every pool that loses a lane or milestone while the lists are
            // still whole, so those pools can be laid out again afterwards.
            Dictionary<Pool, List<BandContent>> laidOut = gone.OfType<Lane>().Select(l => l.ParentPool).Concat(gone.OfType<Milestone>().Select(m => m.ParentPool))
                .Where(p => p != null).Distinct().ToDictionary(p => p, bandContents);
            // Removes gone elements from each list the state knows whose type is
            // IList<GraphicalElement>. Walking backwards keeps the remaining indexes valid as
            // items are removed.
            foreach (IList<GraphicalElement> list in state.Lists.Keys.OfType<IList<GraphicalElement>>())
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (gone.Contains(list[i]))
                    {
                        list.RemoveAt(i);
                    }
                }
            }
            // Lists not typed as IList<GraphicalElement>, such as a List<Pool>, which is not one
            // because generic lists are invariant, are handled through the non-generic IList. The
            // matches are first copied with ToList, since removing from a list while enumerating
            // it would throw.
            foreach (System.Collections.IList list in state.Lists.Keys.Where(l => !(l is IList<GraphicalElement>)))
            {
                foreach (object item in list.Cast<GraphicalElement>().Where(gone.Contains).ToList())
                {
                    list.Remove(item);
                }
            }
            // Each pool that lost bands closes the gaps: its remaining bands are stacked again,
            // and their shapes move with them.
            foreach (KeyValuePair<Pool, List<BandContent>> pool in laidOut)
            {
                layOutBands(pool.Key, false, pool.Value);
            }
        }

        #endregion

        #region Element changes

        /// <summary>
        /// Moves an element; a lane or milestone takes its new place in its pool's order.
        /// </summary>
        public void ChangeElementLocation(GraphicalElementEventArgs args)
        {
            // Only the location comes from args. A moved lane or milestone is then reordered, and
            // its pool's bands are restacked, so its final place is set by layOutBands rather than
            // by the drop point.
            changeElement(args, false, element =>
            {
                PointF old = element.GraphicalProperties.Location;
                Pool parent = element is Lane ? ((Lane)element).ParentPool : element is Milestone ? ((Milestone)element).ParentPool : null;
                // Band contents are recorded before the move, while every band still has its old
                // place.
                List<BandContent> contents = parent != null ? bandContents(parent) : null;
                element.GraphicalProperties.Location = args.GraphicalProperties.Location;
                GraphicalProperties moved = element.GraphicalProperties;
                Lane lane = element as Lane;
                Milestone milestone = element as Milestone;
                if (lane != null && lane.ParentPool != null)
                {
                    // Moved down, the lane goes below the lanes that end above its new bottom;
                    // moved up, above the lanes that start below its new top.
                    List<Lane> lanes = lane.ParentPool.Lanes.Where(l => l != lane).ToList();
                    // For example, take lanes A, B and C, each 100 high, at y 0, 100 and 200. A
                    // dropped at y 150 has its bottom at 250, and only B ends at or above that.
                    // The order becomes B, A, C.
                    lanes.Insert(moved.Y > old.Y ? lanes.Count(l => l.GraphicalProperties.Bottom <= moved.Bottom) : lanes.Count(l => l.GraphicalProperties.Y < moved.Y), lane);
                    lane.ParentPool.Lanes.Clear();
                    lane.ParentPool.Lanes.AddRange(lanes);
                    layOutBands(lane.ParentPool, false, contents);
                }
                if (milestone != null && milestone.ParentPool != null)
                {
                    List<Milestone> milestones = milestone.ParentPool.Milestones.Where(m => m != milestone).ToList();
                    // Milestones follow the same rule along X, using Right when moved right and X
                    // when moved left.
                    milestones.Insert(moved.X > old.X ? milestones.Count(m => m.GraphicalProperties.Right <= moved.Right) : milestones.Count(m => m.GraphicalProperties.X < moved.X), milestone);
                    milestone.ParentPool.Milestones.Clear();
                    milestone.ParentPool.Milestones.AddRange(milestones);
                    layOutBands(milestone.ParentPool, false, contents);
                }
            });
        }

        /// <summary>
        /// Resizes an element; a sub-process also keeps its expanded state and size.
        /// </summary>
        public void ChangeElementSize(GraphicalElementEventArgs args)
        {
            changeElement(args, false, element =>
            {
                GraphicalProperties properties = element.GraphicalProperties;
                // The pool whose bands must be restacked: the parent of a lane or milestone, or
                // the pool itself when a pool is resized. Any other element has none, and the cast
                // to Swimlane makes the branches of the conditional share one type.
                Swimlane band = element is Lane ? (Swimlane)((Lane)element).ParentPool : element is Milestone ? ((Milestone)element).ParentPool : element as Pool;
                List<BandContent> contents = band != null ? bandContents((Pool)band) : null;
                properties.Size = args.GraphicalProperties.Size;
                // A sub-process also takes over its expanded flag and expanded size.
                if (element is SubProcess)
                {
                    properties.Expanded = args.GraphicalProperties.Expanded;
                    properties.ExpandedSize = args.GraphicalProperties.ExpandedSize;
                }
                if (band != null)
                {
                    // poolResized is true only when the pool itself was resized, so its last lane
                    // and milestone absorb the difference. A resized band keeps its new size, and
                    // the pool grows or shrinks to fit.
                    layOutBands((Pool)band, element is Pool, contents);
                }
            });
        }

        /// <summary>
        /// Changes an element's fill and border colours.
        /// </summary>
        public void ChangeElementColor(GraphicalElementEventArgs args)
        {
            changeElement(args, false, element =>
            {
                element.GraphicalProperties.BackgroundColor = args.GraphicalProperties.BackgroundColor;
                element.GraphicalProperties.BorderColor = args.GraphicalProperties.BorderColor;
            });
        }

        /// <summary>
        /// Changes an element's text formatting.
        /// </summary>
        public void ChangeElementFont(GraphicalElementEventArgs args)
        {
            changeElement(args, false, element =>
            {
                // A new Formatting is built from the one in args instead of storing that object
                // itself; null clears the formatting.
                element.GraphicalProperties.Formatting = args.GraphicalProperties.Formatting != null ? new Formatting(args.GraphicalProperties.Formatting) : null;
            });
        }

        /// <summary>
        /// Gives an element the state of the changed copy in the arguments.
        /// </summary>
        public void ChangeElementProperties(GraphicalElementEventArgs args)
        {
            ModelState before = capture();
            GraphicalElement element = args.GraphicalElement != null ? before.Find(args.GraphicalElement.Id) as GraphicalElement : null;
            if (element != null)
            {
                copyState(args.GraphicalElement, element, before);
                commit(before, args.DiagramId, false);
            }
        }

        /// <summary>
        /// Puts the connector's ends, ports and route as the view has them.
        /// </summary>
        public void ChangeConnector(ConnectingObjectEventArgs args)
        {
            ModelState before = capture();
            ConnectingObject connector = args.ConnectingObject != null ? before.Find(args.ConnectingObject.Id) as ConnectingObject : null;
            if (connector == null)
            {
                return;
            }
            // Both ends are set again from the ids, and an id not found leaves that end null.
            connector.SourceRef = before.Find(args.StartElementId) as GraphicalElement;
            connector.TargetRef = before.Find(args.EndElementId) as GraphicalElement;
            connector.SourcePort = args.StartPort;
            connector.TargetPort = args.EndPort;
            // Without new points, the route of the connector copy in args is kept.
            connector.Points = new List<PointF>(args.ConnectorPoints ?? args.ConnectingObject.Points);
            // Unlike the shape edits made through changeElement, this commits with echo set to
            // true.
            commit(before, args.DiagramId, true);
        }

        /// <summary>
        /// Replaces an element by a new one of the kind args.ElementType names, with the same id,
        /// name, geometry and loop.
        /// </summary>
        public void ChangeElementType(GraphicalElementEventArgs args)
        {
            ModelState before = capture();
            GraphicalElement old = args.GraphicalElement != null ? before.Find(args.GraphicalElement.Id) as GraphicalElement : null;
            // Nothing changes when the element is not found or the factory returns null for the
            // kind.
            GraphicalElement element = old != null && args.ElementType != null ? ElementFactory.GetElementFactory().Create(args.ElementType) : null;
            if (element != null)
            {
                retype(before, old, element);
                commit(before, args.DiagramId, false);
            }
        }

        /// <summary>
        /// Turns an embedded sub-process into a reusable one whose contents become a new process
        /// diagram, or a task into an embedded sub-process.
        /// </summary>
        public void DoRefactor(RefactorEventArgs args)
        {
            ModelState before = capture();
            foreach (GraphicalElement copy in args.Elements ?? new List<GraphicalElement>())
            {
                GraphicalElement old = before.Find(copy.Id) as GraphicalElement;
                EmbeddedSubProcess embedded = old as EmbeddedSubProcess;
                if (args.Type == RefactorType.ChangeElementToSubProcess && old is Task)
                {
                    // The new sub-process keeps the task's default properties object. retype
                    // copies the id, name, current geometry and loop settings.
                    retype(before, old, new EmbeddedSubProcess { DefaultGraphicalProperties = old.DefaultGraphicalProperties });
                }
                else if (args.Type == RefactorType.EmbeddedToReusableProcess && embedded != null)
                {
                    // The embedded contents move into the single pool of a new one-process
                    // diagram, which is named after the sub-process when it has a name. The
                    // sub-process's groups move to that diagram.
                    BusinessProcessDiagram diagram = newDiagram(project, "Process", true);
                    diagram.Name = embedded.Name ?? diagram.Name;
                    Pool pool = diagram.Pools[0];
                    pool.Name = diagram.Name;
                    pool.ProcessRef.GraphicalElements.AddRange(embedded.GraphicalElements);
                    diagram.Groups.AddRange(embedded.Groups);
                    // The embedded lists are cleared after copying, so each element stays in one
                    // place only.
                    embedded.GraphicalElements.Clear();
                    embedded.Groups.Clear();
                    project.Diagrams.Add(diagram);
                    // The reusable sub-process points at the new diagram and its process, and
                    // takes the embedded one's place under the same id.
                    retype(before, old, new ReusableSubProcess { DiagramRef = diagram, ProcessRef = pool.ProcessRef, DefaultGraphicalProperties = old.DefaultGraphicalProperties });
                }
            }
            // Commits even when no element matched a refactor rule.
            commit(before, args.DiagramId, true);
        }

        /// <summary>
        /// Pastes copies of the elements with new ids, shifted by PasteOffset or moved to
        /// PasteLocation, then raises PasteDone with them.
        /// </summary>
        public void DoPaste(PasteEventArgs args)
        {
            ModelState before = capture();
            BusinessProcessDiagram diagram = before.Diagram(args.DiagramId);
            if (diagram == null || args.Elements == null || args.Elements.Count == 0)
            {
                return;
            }
            EmbeddedSubProcess subProcess = diagram.GetEmbeddedSubProcess(args.SubProcessId);
            // A deep clone is pasted, so args.Elements stay unchanged and can be pasted again.
            // Lanes and milestones are left out, and so are pools when pasting into a sub-process.
            List<GraphicalElement> elements = ((List<GraphicalElement>)deepClone(args.Elements))
                .Where(e => !(e is Lane || e is Milestone) && !(subProcess != null && e is Pool)).ToList();
            HashSet<GraphicalElement> pasted = new HashSet<GraphicalElement>(elements);
            foreach (GraphicalElement element in elements)
            {
                // References are fixed before renewIds runs, while each clone still shares its id
                // with the element it was copied from; copyOf matches by that id.
                fixReferences(element, pasted, before);
            }
            List<GraphicalElement> shapes = elements.Where(e => !(e is ConnectingObject)).ToList();
            PointF offset = args.PasteOffset;
            // PasteInPlace shifts everything so that the top-left corner of the shapes lands on
            // PasteLocation. For example, shapes at x 100 and 140 pasted at x 300 get an offset of
            // 200 and land at 300 and 340. Connectors are not counted for the corner.
            if (args.PasteInPlace && shapes.Count > 0)
            {
                offset = new PointF(args.PasteLocation.X - shapes.Min(e => e.GraphicalProperties.X), args.PasteLocation.Y - shapes.Min(e => e.GraphicalProperties.Y));
            }
            foreach (GraphicalElement element in elements)
            {
                // Connector points shift by the same offset, and a pool's process elements shift
                // with it.
                renewIds(element, offset);
            }
            // OrderBy on a bool puts false first, so every shape is placed before any connector.
            // elementsOf can then find a connector's end in its pool.
            foreach (GraphicalElement element in elements.OrderBy(e => e is ConnectingObject))
            {
                ConnectingObject connector = element as ConnectingObject;
                IntermediateEvent attached = element as IntermediateEvent;
                if (element is Pool)
                {
                    diagram.Pools.Add((Pool)element);
                }
                else if (element is Group)
                {
                    (subProcess != null ? subProcess.Groups : diagram.Groups).Add((Group)element);
                }
                else
                {
                    GraphicalElement near = connector != null ? connector.SourceRef ?? connector.TargetRef : attached != null ? attached.Target : null;
                    // A shape with no neighbour, outside a sub-process, joins the non-main pool
                    // its centre lies in, and otherwise the main pool. Connectors and attached
                    // events follow the pool of their neighbour.
                    Pool pool = subProcess != null || near != null ? null : poolAt(diagram, element);
                    elementsOf(diagram, subProcess, pool != null ? pool.Id : null, near, null).Add(element);
                }
            }
            commit(before, diagram.Id, false);
            // Raised after commit, with the pasted elements carrying their new ids.
            raise(PasteDone, new ElementCollectionEventArgs(diagram.Id) { SubProcessId = args.SubProcessId, Elements = elements });
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Shared frame for single-element edits: find the element by id, apply change, then
        /// commit. A missing element or missing GraphicalProperties in args means no change and no
        /// commit.
        /// </summary>
        private void changeElement(GraphicalElementEventArgs args, bool echo, System.Action<GraphicalElement> change)
        {
            ModelState before = capture();
            GraphicalElement element = args.GraphicalElement != null ? before.Find(args.GraphicalElement.Id) as GraphicalElement : null;
            if (element != null && args.GraphicalProperties != null)
            {
                change(element);
                commit(before, args.DiagramId, echo);
            }
        }

        /// <summary>
        /// The new element takes the old one's id and name and a copy of its current graphical
        /// properties, so it keeps its size and place. Activities also keep their loop settings.
        /// </summary>
        private static void retype(ModelState state, GraphicalElement old, GraphicalElement element)
        {
            element.Id = old.Id;
            element.Name = old.Name;
            GraphicalProperties properties = new GraphicalProperties();
            properties.CopyValues(old.GraphicalProperties);
            element.GraphicalProperties = properties;
            Activity activity = element as Activity, oldActivity = old as Activity;
            if (activity != null && oldActivity != null)
            {
                activity.LoopType = oldActivity.LoopType;
                activity.StandardLoop = oldActivity.StandardLoop;
                activity.MultiInstanceLoop = oldActivity.MultiInstanceLoop;
            }
            replace(state, old, element);
        }

        private static void setProperties(GraphicalElement element, GraphicalProperties properties)
        {
            if (properties == null)
            {
                return;
            }
            // Positive width and height mean the view sent a full property set, which is copied
            // whole; otherwise only the location is taken. The element's expanded size is kept
            // when the given ExpandedWidth is not positive. For example, a sub-process dropped at
            // 90 by 60 with no expanded size keeps the factory's 300 by 200.
            if (properties.Width > 0 && properties.Height > 0)
            {
                SizeF expanded = element.GraphicalProperties.ExpandedSize;
                element.GraphicalProperties.CopyValues(properties);
                if (properties.ExpandedWidth <= 0)
                {
                    element.GraphicalProperties.ExpandedSize = expanded;
                }
            }
            else
            {
                element.GraphicalProperties.Location = properties.Location;
            }
        }

        /// <summary>
        /// The list a new flow element goes to: the sub-process, the pool named, the pool of the
        /// element it joins, or the main pool (created when missing).
        /// </summary>
        private static List<GraphicalElement> elementsOf(BusinessProcessDiagram diagram, EmbeddedSubProcess subProcess, Object poolId, GraphicalElement near, ModelState state)
        {
            if (subProcess != null)
            {
                return subProcess.GraphicalElements;
            }
            // The pool is chosen in this order: the pool with poolId in this diagram, the pool
            // holding near, then the main pool. An id of a pool in another diagram falls through
            // to the next choice.
            Pool pool = (poolId != null ? diagram.Pools.FirstOrDefault(p => p.Id == poolId) : null)
                ?? (near != null ? diagram.GetParentPool(near.Id) : null)
                ?? mainPool(diagram);
            return pool.ProcessRef.GraphicalElements;
        }

        /// <summary>
        /// A lane or milestone with its place and the shapes in it before a change.
        /// </summary>
        private class BandContent
        {
            /// <summary>
            /// Location is the band's place before the change. layOutBands compares it with the new
            /// place to decide how far to move Elements.
            /// </summary>
            public Swimlane Band;
            public PointF Location;
            public List<GraphicalElement> Elements;
        }

        /// <summary>
        /// Records every lane and milestone of the pool with its current location and elements. It
        /// must be called before the change, so that Location holds the old place.
        /// </summary>
        private static List<BandContent> bandContents(Pool pool)
        {
            return pool.Lanes.Select(l => new BandContent { Band = l, Location = l.GraphicalProperties.Location, Elements = l.GetElements() })
                .Concat(pool.Milestones.Select(m => new BandContent { Band = m, Location = m.GraphicalProperties.Location, Elements = m.GetElements() })).ToList();
        }

        /// <summary>
        /// Stacks a pool's lanes from its top and its milestones from the end of its name band,
        /// each band as long as the pool, and fits the pool around them; the shapes in a band
        /// (contents, taken before the change) move with it. After a resize of the pool itself
        /// (poolResized), the last lane and milestone take up the difference.
        /// </summary>
        private static void layOutBands(Pool pool, bool poolResized, List<BandContent> contents)
        {
            GraphicalProperties poolProperties = pool.GraphicalProperties;
            // Bands begin 50 units in from the left edge. The locations set here start from 0 and
            // 50, not from the pool's own Location.
            const float nameBand = 50;
            if (pool.Lanes.Count > 0)
            {
                GraphicalProperties last = pool.Lanes[pool.Lanes.Count - 1].GraphicalProperties;
                if (poolResized)
                {
                    // For example, a pool resized to height 350 with lanes of 100 and 150 gives
                    // the last lane 150 + (350 − 250) = 250.
                    last.Height += poolProperties.Height - pool.Lanes.Sum(l => l.GraphicalProperties.Height);
                }
                float y = 0;
                foreach (Lane lane in pool.Lanes)
                {
                    GraphicalProperties properties = lane.GraphicalProperties;
                    properties.Location = new PointF(nameBand, y);
                    properties.Width = poolProperties.Width - nameBand;
                    y += properties.Height;
                }
                // The pool height becomes the sum of the lane heights, so a band change without
                // poolResized resizes the pool.
                poolProperties.Height = y;
            }
            if (pool.Milestones.Count > 0)
            {
                GraphicalProperties last = pool.Milestones[pool.Milestones.Count - 1].GraphicalProperties;
                if (poolResized)
                {
                    // Milestones fill the width to the right of the name band in the same way.
                    last.Width += poolProperties.Width - nameBand - pool.Milestones.Sum(m => m.GraphicalProperties.Width);
                }
                float x = nameBand;
                foreach (Milestone milestone in pool.Milestones)
                {
                    GraphicalProperties properties = milestone.GraphicalProperties;
                    properties.Location = new PointF(x, 0);
                    // Milestones span the full pool height, which the lane pass has just set.
                    properties.Height = poolProperties.Height;
                    x += properties.Width;
                }
                // The pool width follows the milestones, and the lanes are trimmed to match.
                poolProperties.Width = x;
                foreach (Lane lane in pool.Lanes)
                {
                    lane.GraphicalProperties.Width = x - nameBand;
                }
            }
            // Only bands still in the pool are handled, so the shapes of a removed band stay put.
            // A lane moves its shapes only vertically, and a milestone only horizontally.
            foreach (BandContent content in contents.Where(c => pool.Lanes.Contains(c.Band as Lane) || pool.Milestones.Contains(c.Band as Milestone)))
            {
                float dx = content.Band is Milestone ? content.Band.GraphicalProperties.X - content.Location.X : 0;
                float dy = content.Band is Lane ? content.Band.GraphicalProperties.Y - content.Location.Y : 0;
                foreach (GraphicalElement element in content.Elements.Where(e => dx != 0 || dy != 0))
                {
                    element.GraphicalProperties.Location = new PointF(element.GraphicalProperties.X + dx, element.GraphicalProperties.Y + dy);
                }
            }
        }

        private static Pool mainPool(BusinessProcessDiagram diagram)
        {
            // When no pool is flagged main, a one-process diagram's first pool counts as main.
            // Failing both, a new main pool is added, so the call always returns a pool.
            Pool pool = diagram.GetMainPool() ?? (diagram.OnlyOneProcess ? diagram.Pools.FirstOrDefault() : null);
            if (pool == null)
            {
                pool = new Pool { MainPool = true };
                diagram.Pools.Add(pool);
            }
            return pool;
        }

        private static Pool poolAt(BusinessProcessDiagram diagram, GraphicalElement element)
        {
            GraphicalProperties e = element.GraphicalProperties;
            // Only the element's centre counts: a 90 by 60 task at (100, 100) belongs to the pool
            // that contains (145, 130). The main pool is never chosen here.
            PointF centre = new PointF(e.X + e.Width / 2, e.Y + e.Height / 2);
            return diagram.Pools.FirstOrDefault(p => !p.MainPool
                && new RectangleF(p.GraphicalProperties.Location, p.GraphicalProperties.Size).Contains(centre));
        }

        /// <summary>
        /// Cuts a pasted copy loose from what was not pasted with it, and takes references to
        /// other diagrams and processes to the live ones.
        /// </summary>
        private static void fixReferences(GraphicalElement element, HashSet<GraphicalElement> pasted, ModelState state)
        {
            ConnectingObject connector = element as ConnectingObject;
            IntermediateEvent attached = element as IntermediateEvent;
            ReusableSubProcess reusable = element as ReusableSubProcess;
            ReferenceTask referenceTask = element as ReferenceTask;
            ReferenceSubProcess referenceSubProcess = element as ReferenceSubProcess;
            // The canvas copies each element on its own, so a flow's ends and an attached
            // event's activity are copies of their own: they are joined to the pasted elements
            // by id.
            if (connector != null)
            {
                connector.SourceRef = copyOf(connector.SourceRef, pasted);
                connector.TargetRef = copyOf(connector.TargetRef, pasted);
            }
            if (attached != null && attached.Target != null)
            {
                attached.Target = copyOf(attached.Target, pasted) as Activity;
            }
            // A null end tests the connector itself, which is in pasted, so a null end is left as
            // it is. A non-null end outside the paste is cut: a flow copied without its target
            // loses TargetRef and TargetPort.
            if (connector != null && !pasted.Contains(connector.SourceRef ?? connector))
            {
                connector.SourceRef = null;
                connector.SourcePort = null;
            }
            if (connector != null && !pasted.Contains(connector.TargetRef ?? connector))
            {
                connector.TargetRef = null;
                connector.TargetPort = null;
            }
            if (attached != null && attached.Target != null && !pasted.Contains(attached.Target))
            {
                attached.Target = null;
            }
            if (reusable != null)
            {
                // References to diagrams, processes, tasks and sub-processes are mapped to the
                // model objects with the same id. An id no longer in the model gives null.
                reusable.DiagramRef = reusable.DiagramRef != null ? state.Find(reusable.DiagramRef.Id) as BusinessProcessDiagram : null;
                reusable.ProcessRef = reusable.ProcessRef != null ? state.Find(reusable.ProcessRef.Id) as Process : null;
            }
            if (referenceTask != null && referenceTask.TaskRef != null)
            {
                referenceTask.TaskRef = state.Find(referenceTask.TaskRef.Id) as Task;
            }
            if (referenceSubProcess != null && referenceSubProcess.SubProcessRef != null)
            {
                referenceSubProcess.SubProcessRef = state.Find(referenceSubProcess.SubProcessRef.Id) as SubProcess;
            }
        }

        /// <summary>
        /// The pasted element with the same id as the given one, else the given one.
        /// </summary>
        private static GraphicalElement copyOf(GraphicalElement element, HashSet<GraphicalElement> pasted)
        {
            // Matches by Id.Equals. Without a match, the reference stays on the outside element,
            // which fixReferences then cuts because it is not in pasted.
            return element == null ? null : pasted.FirstOrDefault(e => e.Id.Equals(element.Id)) ?? element;
        }

        /// <summary>
        /// Gives a pasted element and everything it holds new ids, and shifts it (a pool with its
        /// process elements) by the offset.
        /// </summary>
        private static void renewIds(GraphicalElement element, PointF offset)
        {
            // Every pasted element gets a fresh Object id, so it cannot clash with the element it
            // was copied from.
            element.Id = new Object();
            element.GraphicalProperties.X += offset.X;
            element.GraphicalProperties.Y += offset.Y;
            ConnectingObject connector = element as ConnectingObject;
            if (connector != null)
            {
                connector.Points = connector.Points.Select(p => new PointF(p.X + offset.X, p.Y + offset.Y)).ToList();
            }
            Pool pool = element as Pool;
            EmbeddedSubProcess embedded = element as EmbeddedSubProcess;
            if (pool != null)
            {
                // Lanes, milestones and the process get new ids but are not shifted.
                foreach (Swimlane band in pool.Lanes.Cast<Swimlane>().Concat(pool.Milestones))
                {
                    band.Id = new Object();
                }
                pool.ProcessRef.Id = new Object();
                foreach (GraphicalElement inner in pool.ProcessRef.GraphicalElements)
                {
                    // Process elements shift with their pool by the same offset.
                    renewIds(inner, offset);
                }
            }
            if (embedded != null)
            {
                foreach (GraphicalElement inner in embedded.GraphicalElements.Concat(embedded.Groups))
                {
                    // Inner elements and groups of an embedded sub-process get new ids but keep
                    // their coordinates, because PointF.Empty is passed as the offset.
                    renewIds(inner, PointF.Empty);
                }
            }
        }

        #endregion
    }
}
