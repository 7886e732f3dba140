/*
 * Keeps this flowchart control in step with change notifications about a BPMN diagram model, and
 * declares the request events the control raises. Each notification handler first checks that the
 * change belongs to the diagram, and the sub-process scope, being edited. It then finds the
 * matching shape through the control's indexer by element id and applies the model's values to it.
 * While it does so, it detaches the shape's own SizeChanged, LocationChanged or connector
 * ElementInvalid handlers and reattaches them afterwards, usually inside Suspend/Resume, and
 * finishes with changeDiagramSize(false). New model elements become shapes through
 * ShapeFactory.Default and are stored in Shapes, keyed by their element id string.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinToolbars;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.Resources;
using PrireNor.PM.UI.Aura;
using PrireNor.PM.UI.Shapes;
using Crainiate.ERM4;
using Crainiate.ERM4.Flowcharting;
using ArtifactShapeBonita = PrireNor.PM.UI.Shapes.ArtifactShape;
using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.UI.Controls
{
    public partial class DiagramFlowChart : Flowchart, IDiagramEvents, IElementEvents, IDiagramView
    {

        #region Private and Auxiliar methods

        /// <summary>
        /// Scans every element of the control and returns the first ArtifactShapeBonita whose
        /// BpmnElement Id equals the given id using the == operator. Returns null when nothing
        /// matches, so callers must check the result.
        /// </summary>
        ArtifactShapeBonita GetArtifact(Object id)
        {
            foreach (var element in this.Elements)
            {
                if (element is ArtifactShapeBonita && (((ArtifactShapeBonita)element).BpmnElement).Id == id)
                {
                    return element as ArtifactShapeBonita;
                }

            }

            return null;

        }

        /// <summary>
        /// Searches only the milestones of the given pool, never other pools. Returns null when no
        /// milestone's BpmnElement Id equals id. The pool must not be null, because its Milestones
        /// collection is read directly.
        /// </summary>
        MilestoneShape GetMilestone(Object id, PoolShape pool)
        {
            foreach (MilestoneShape milestone in pool.Milestones)
            {
                if (milestone.BpmnElement.Id == id)
                {
                    return milestone;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as GetMilestone, but over the pool's Lanes. Returns the first lane with a
        /// matching BpmnElement Id, or null.
        /// </summary>
        LaneShape GetLane(Object id, PoolShape pool)
        {
            foreach (LaneShape lane in pool.Lanes)
            {
                if (lane.BpmnElement.Id == id)
                {
                    return lane;
                }
            }
            return null;

        }
        #endregion

        #region IElementEvents interface methods
        /// <summary>
        /// Element size has been changed
        /// </summary>
        /// <param name="args">Event arguments</param>
        public void OnElementSizeChanged(GraphicalElementEventArgs args)
        {
            // Scope filter, repeated in the handlers below. The event must name the diagram being
            // edited. An event for the top level (SubProcessId null) is ignored while a
            // sub-process is open. An event for a sub-process is accepted only if that same
            // sub-process is open. Example: with sub-process S1 open, events for S2 or for the top
            // level are dropped, and events for S1 go through.
            if (editedDiagram == null || editedDiagram.Id.CompareTo(args.DiagramId) != 0)
            {
                return;
            }

            if (args.SubProcessId == null && editedSubProcess != null)
            {
                return;
            }
            if (args.SubProcessId != null)
            {
                if (editedSubProcess == null || editedSubProcess.Id.CompareTo(args.SubProcessId) != 0)
                {
                    return;
                }
            }

            // The indexer looks the shape up by the model element's id. If the control shows no
            // shape for it, the notification is silently ignored.
            BaseShape shape = this[args.GraphicalElement.Id];
            if (shape != null)
            {
                // SizeChanged is detached before the new size is applied, so resizing from the
                // model does not reach onShapeSizeChanged. The handler is reattached at the end of
                // this block, before changeDiagramSize and Resume.
                Suspend();
                shape.SizeChanged -= onShapeSizeChanged;
                if (shape is SubProcessShape)
                {
                    SubProcessShape subProcess = (SubProcessShape)shape;
                    // When the sub-process is expanded both on screen and in the model, only its
                    // size is updated, and only if width or height differs from the model's
                    // expanded size. In every other case the expanded state itself is
                    // synchronised.
                    if (subProcess.Expanded && args.GraphicalProperties.Expanded)
                    {
                        if (subProcess.Width != args.GraphicalProperties.ExpandedWidth || subProcess.Height != args.GraphicalProperties.ExpandedHeight)
                        {
                            subProcess.Size = args.GraphicalProperties.ExpandedSize;
                        }
                    }
                    else
                    {
                        // ExpandedSize is assigned before Expanded. The stored expanded size is
                        // therefore already the model's value when the expanded state is applied.
                        subProcess.ExpandedSize = args.GraphicalProperties.ExpandedSize;
                        subProcess.Expanded = args.GraphicalProperties.Expanded;
                    }
                }
                else
                {
                    if (shape is PoolShape)
                    {
                        PoolShape poolShape = (PoolShape)shape;
                        // For a pool, its lanes and milestones are refreshed before the size
                        // comparison below. This happens even when the pool's size turns out to be
                        // unchanged.
                        poolShape.UpdateLanes();
                        poolShape.UpdateMilestones();
                    }
                    // The size is assigned only when it differs from the model's Width and Height.
                    // Equal sizes leave the shape untouched.
                    if (shape.Width != args.GraphicalProperties.Width || shape.Height != args.GraphicalProperties.Height)
                    {
                        shape.Size = new SizeF(args.GraphicalProperties.Width, args.GraphicalProperties.Height);
                    }
                    // In a single-process diagram the pool's margin is recomputed after each
                    // resize.
                    if (editedDiagram.OnlyOneProcess && shape is PoolShape)
                    {
                        setMargin();
                    }
                }


                // The handler is reattached before the diagram extent is recomputed.
                // changeDiagramSize(false) then sees the shape's final size.
                shape.SizeChanged += onShapeSizeChanged;
                changeDiagramSize(false);
                Resume();
            }
        }



        /// <summary>
        /// Elements translation has been done
        /// </summary>
        /// <param name="args">Event arguments</param>
        public void OnElementsTranslated(TranslateElementsEventArgs args)
        {
            // Same diagram and sub-process scope filter as in OnElementSizeChanged.
            if (editedDiagram == null || editedDiagram.Id.CompareTo(args.DiagramId) != 0)
            {
                return;
            }
            if (args.SubProcessId == null && editedSubProcess != null)
            {
                return;
            }
            if (args.SubProcessId != null)
            {
                if (editedSubProcess == null || editedSubProcess.Id.CompareTo(args.SubProcessId) != 0)
                {
                    return;
                }
            }
            Suspend();
            // The list in args is sorted in place with GraphicalElementComparer. Elements are
            // therefore applied in that comparer's order, and the caller's list keeps that order
            // afterwards.
            args.Elements.Sort(new GraphicalElementComparer());
            foreach (GraphicalElement element in args.Elements)
            {
                if (element is ConnectingObject)
                {
                    ConnectingObject connector = (ConnectingObject)element;
                    // Connectors with an empty point list are skipped entirely. Their shapes keep
                    // their current geometry.
                    if (connector.Points.Count != 0)
                    {
                        ConnectingShape shape = getConnector(connector.Id);
                        if (shape != null)
                        {
                            shape.ElementInvalid -= onConnectorInvalid;
                            // Only free endpoints take the model's points; docked ends stay
                            // attached to their shapes. Example: with points (0,0), (50,0),
                            // (50,40) and both ends undocked, Start moves to (0,0) and End to
                            // (50,40). The full point list then becomes the route before Route()
                            // is called.
                            if (!shape.Start.Docked)
                            {
                                shape.Start.Location = connector.Points[0];
                            }
                            if (!shape.End.Docked)
                            {
                                shape.End.Location = connector.Points[connector.Points.Count - 1];
                            }
                            // The model's point list is copied into a new ArrayList, because
                            // SetRoutePoints takes an ArrayList.
                            ArrayList routePoints = new ArrayList(((ConnectingObject)element).Points);
                            shape.SetRoutePoints(routePoints);
                            shape.Route();
                            shape.ElementInvalid += onConnectorInvalid;
                        }
                    }
                }
                else
                {
                    BaseShape shape = this[element.Id];
                    if (shape != null)
                    {
                        // ElementInvalid is detached from every incoming and outgoing connector
                        // before the shape moves. Invalidations caused by the move then do not
                        // reach onConnectorInvalid. They are reattached after LocationChanged has
                        // been restored.
                        foreach (ConnectingShape cs in shape.InConnectors)
                        {
                            cs.ElementInvalid -= onConnectorInvalid;
                        }
                        foreach (ConnectingShape cs in shape.OutConnectors)
                        {
                            cs.ElementInvalid -= onConnectorInvalid;
                        }

                        shape.LocationChanged -= onShapeLocationChanged;
                        shape.Location = element.GraphicalProperties.Location;
                        shape.LocationChanged += onShapeLocationChanged;

                        foreach (ConnectingShape cs in shape.InConnectors)
                        {
                            cs.ElementInvalid += onConnectorInvalid;
                        }
                        foreach (ConnectingShape cs in shape.OutConnectors)
                        {
                            cs.ElementInvalid += onConnectorInvalid;
                        }
                    }
                }
            }

            // Here Resume runs before changeDiagramSize, unlike in OnElementSizeChanged.
            Resume();
            changeDiagramSize(false);
        }

        /// <summary>
        /// The type of an element has been changed
        /// </summary>
        /// <param name="args">Event arguments</param>
        public void OnElementTypeChanged(GraphicalElementEventArgs args)
        {
            // Same diagram and sub-process scope filter as the handlers above.
            if (editedDiagram == null || editedDiagram.Id.CompareTo(args.DiagramId) != 0)
            {
                return;
            }

            if (args.SubProcessId == null && editedSubProcess != null)
            {
                return;
            }
            if (args.SubProcessId != null)
            {
                if (editedSubProcess == null || editedSubProcess.Id.CompareTo(args.SubProcessId) != 0)
                {
                    return;
                }
            }

            BaseShape shape = this[args.GraphicalElement.Id];
            if (shape != null)
            {
                // Only task, sub-process and gateway shapes receive the new model element. Any
                // other shape type keeps its previous BpmnElement, and no Suspend/Resume or resize
                // happens here.
                if (shape is TaskShape)
                {
                    TaskShape task = (TaskShape)shape;
                    task.BpmnElement = args.GraphicalElement;

                }
                else
                {
                    if (shape is SubProcessShape)
                    {
                        SubProcessShape subProcess = (SubProcessShape)shape;
                        subProcess.BpmnElement = args.GraphicalElement;

                    }
                    else
                    {
                        if (shape is GatewayShape)
                        {
                            GatewayShape gateway = (GatewayShape)shape;
                            gateway.BpmnElement = args.GraphicalElement;

                        }
                    }
                }
            }
        }

        #endregion

        #region IDiagramEvents interface methods
        
        /// <summary>
        /// A new event has been attached
        /// </summary>
        /// <param name="args">Event arguments</param>
        public void OnEventAttached(AttachedEventEventArgs args)
        {
            if (editedDiagram == null || editedDiagram.Id.CompareTo(args.DiagramId) != 0)
            {
                return;
            }

            if (args.SubProcessId == null && editedSubProcess != null)
            {
                return;
            }
            if (args.SubProcessId != null)
            {
                if (editedSubProcess == null || editedSubProcess.Id.CompareTo(args.SubProcessId) != 0)
                {
                    return;
                }
            }

            // After the scope check, the attached element goes through addBpmnElement. That method
            // chooses between group, connector and ordinary shape handling.
            addBpmnElement(args.GraphicalElement);
        }
        
        /// <summary>
        /// A new lane has been added inside pool
        /// </summary>
        /// <param name="args">Event arguments</param>
        public void OnLaneAdded(GraphicalElementEventArgs args)
        {
            if (editedDiagram == null || editedDiagram.Id.CompareTo(args.DiagramId) != 0)
            {
                return;
            }
            // Lanes exist only at the top level. While any sub-process is open the notification is
            // dropped, whatever its SubProcessId.
            if (editedSubProcess != null)
            {
                return;
            }
            Lane lane = args.GraphicalElement as Lane;
            if (lane == null)
            {
                return;
            }
            // The lane must belong to a pool that already has a shape on this control; otherwise
            // nothing happens.
            PoolShape poolShape = this[lane.ParentPool.Id] as PoolShape;
            if (poolShape == null)
            {
                return;
            }
            Suspend();
            // SizeChanged is detached around AddLane. Any change AddLane makes to the pool's size
            // therefore does not reach onShapeSizeChanged.
            poolShape.SizeChanged -= onShapeSizeChanged;
            poolShape.AddLane(lane);
            poolShape.SizeChanged += onShapeSizeChanged;

            // The selection is cleared, the new lane's shape becomes the active element, and the
            // aura is detached from any shape. This happens before the diagram extent is
            // recomputed.
            SelectElements(false);
            activeElement = poolShape.GetLaneShape(lane.Id);
            aura.Shape = null;
            changeDiagramSize(false);
            Resume();
            // Invalidate requests a repaint after Resume, so the new lane is drawn.
            Invalidate();
        }
     
        /// <summary>
        /// A paste operation has been done
        /// </summary>
        /// <param name="args">Event arguments</param>
        public void OnPasteDone(ElementCollectionEventArgs args)
        {
            if (editedDiagram == null || editedDiagram.Id.CompareTo(args.DiagramId) != 0)
            {
                return;
            }

            if (args.SubProcessId == null && editedSubProcess != null)
            {
                return;
            }
            if (args.SubProcessId != null)
            {
                if (editedSubProcess == null || editedSubProcess.Id.CompareTo(args.SubProcessId) != 0)
                {
                    return;
                }
            }
            // Selects exactly the pasted elements listed in args.
            SelectElements(args.Elements);
        }
        /// <summary>
        /// A new pool has been added
        /// </summary>
        /// <param name="args">Event arguments</param>
        public void OnPoolAdded(GraphicalElementEventArgs args)
        {
            if (editedDiagram == null || editedDiagram.Id.CompareTo(args.DiagramId) != 0)
            {
                return;
            }

            // Like lanes, pools are added only while no sub-process is open.
            if (editedSubProcess != null)
            {
                return;
            }
            Pool pool = args.GraphicalElement as Pool;
            if (pool == null)
            {
                return;
            }

            // The factory result is used only if it is a PoolShape. The new pool is added, and it
            // becomes the sole selected shape and the active element. changeDiagramSize still runs
            // when no pool shape was produced.
            PoolShape poolShape = ShapeFactory.Default.Create(pool) as PoolShape;
            if (poolShape != null)
            {
                addShape(poolShape);
                SelectElements(false);
                activeElement = poolShape;
                poolShape.Selected = true;
                aura.Shape = null;
            }
            changeDiagramSize(false);
        }
       
        /// <summary>
        /// A new project was created
        /// </summary>
        /// <param name="args"></param>
        public void OnProjectCreated(ProjectEventArgs args)
        {

        }

        // Backing fields of the request events below.
        private EventHandler<GraphicalElementEventArgs> aj;
        private EventHandler<AttachedEventEventArgs> ak;
        private EventHandler<DiagramEventArgs> al;
        private EventHandler<GraphicalElementEventArgs> am;
        private EventHandler<GraphicalElementEventArgs> an;
        private EventHandler<ConnectingObjectEventArgs> ao;
        private EventHandler<GraphicalElementEventArgs> ap;
        private EventHandler<GraphicalElementEventArgs> aq;
        private EventHandler<GraphicalElementEventArgs> ar;
        private EventHandler<ElementCollectionEventArgs> at;
        private EventHandler<PasteEventArgs> au;
        private EventHandler<RefactorEventArgs> av;
        private EventHandler<GraphicalElementEventArgs> aw;
        private EventHandler<DiagramEventArgs> ax;
        private EventHandler<GraphicalElementEventArgs> ay;
        private EventHandler<GraphicalElementEventArgs> az;
        private EventHandler<GraphicalElementEventArgs> ba;

        /// <summary>
        /// Each request event uses explicit add/remove accessors over its private delegate field.
        /// Subscribing or unsubscribing combines or removes delegates on that field only.
        /// </summary>
        public event EventHandler<GraphicalElementEventArgs> AddingElement
        {
            add { aj += value; }
            remove { aj -= value; }
        }

        /// <summary>
        /// Each protected virtual On... method raises its event only when at least one handler is
        /// subscribed, passing this control as sender. Subclasses can override these methods to
        /// intercept the requests.
        /// </summary>
        protected virtual void OnAddingElement(GraphicalElementEventArgs args)
        {
            if (aj != null)
            {
                aj(this, args);
            }
        }
            
        public event EventHandler<AttachedEventEventArgs> AttachingEvent
        {
            add { ak += value; }
            remove { ak -= value; }
        }

        protected virtual void OnAttachingEvent(AttachedEventEventArgs args)
        {
            if (ak != null)
            {
                ak(this, args);
            }
        }
            
        public event EventHandler<DiagramEventArgs> ChangingDiagramProperties
        {
            add { al += value; }
            remove { al -= value; }
        }

        protected virtual void OnChangingDiagramProperties(DiagramEventArgs args)
        {
            if (al != null)
            {
                al(this, args);
            }
        }

        public event EventHandler<GraphicalElementEventArgs> ChangingElementFont
        {
            add { am += value; }
            remove { am -= value; }
        }

        protected virtual void OnChangingElementFont(GraphicalElementEventArgs args)
        {
            if (am != null)
            {
                am(this, args);
            }
        }

        public event EventHandler<GraphicalElementEventArgs> ChangingElementLocation
        {
            add { an += value; }
            remove { an -= value; }
        }

        protected virtual void OnChangingElementLocation(GraphicalElementEventArgs args)
        {
            if (an != null)
            {
                an(this, args);
            }
        }

        public event EventHandler<ConnectingObjectEventArgs> ChangingConnector
        {
            add { ao += value; }
            remove { ao -= value; }
        }

        protected virtual void OnChangingConnector(ConnectingObjectEventArgs args)
        {
            if (ao != null)
            {
                ao(this, args);
            }
        }

        public event EventHandler<GraphicalElementEventArgs> ChangingElementColor
        {
            add { ap += value; }
            remove { ap -= value; }
        }

        protected virtual void OnChangingElementColor(GraphicalElementEventArgs args)
        {
            if (ap != null)
            {
                ap(this, args);
            }
        }

        public event EventHandler<GraphicalElementEventArgs> ChangingElementSize
        {
            add { aq += value; }
            remove { aq -= value; }
        }

        protected virtual void OnChangingElementSize(GraphicalElementEventArgs args)
        {
            if (aq != null)
            {
                aq(this, args);
            }
        }

        public event EventHandler<GraphicalElementEventArgs> ChangingElementType
        {
            add { ar += value; }
            remove { ar -= value; }
        }

        protected virtual void OnChangingElementType(GraphicalElementEventArgs args)
        {
            if (ar != null)
            {
                ar(this, args);
            }
        }
      

        public event EventHandler<ElementCollectionEventArgs> DoingCut
        {
            add { at += value; }
            remove { at -= value; }
        }

        protected virtual void OnDoingCut(ElementCollectionEventArgs args)
        {
            if (at != null)
            {
                at(this, args);
            }
        }

        public event EventHandler<PasteEventArgs> DoingPaste
        {
            add { au += value; }
            remove { au -= value; }
        }

        protected virtual void OnDoingPaste(PasteEventArgs args)
        {
            if (au != null)
            {
                au(this, args);
            }
        }

        public event EventHandler<RefactorEventArgs> DoingRefactor
        {
            add { av += value; }
            remove { av -= value; }
        }

        protected virtual void OnDoingRefactor(RefactorEventArgs args)
        {
            if (av != null)
            {
                av(this, args);
            }
        }
       
        public event EventHandler<GraphicalElementEventArgs> MovingProcess
        {
            add { aw += value; }
            remove { aw -= value; }
        }

        protected virtual void OnMovingProcess(GraphicalElementEventArgs args)
        {
            if (aw != null)
            {
                aw(this, args);
            }
        }
            
        public event EventHandler<DiagramEventArgs> RemovingDiagram
        {
            add { ax += value; }
            remove { ax -= value; }
        }

        protected virtual void OnRemovingDiagram(DiagramEventArgs args)
        {
            if (ax != null)
            {
                ax(this, args);
            }
        }
            
        public event EventHandler<GraphicalElementEventArgs> RemovingElement
        {
            add { ay += value; }
            remove { ay -= value; }
        }

        protected virtual void OnRemovingElement(GraphicalElementEventArgs args)
        {
            if (ay != null)
            {
                ay(this, args);
            }
        }

        public event EventHandler<GraphicalElementEventArgs> RemovingProcess
        {
            add { az += value; }
            remove { az -= value; }
        }

        protected virtual void OnRemovingProcess(GraphicalElementEventArgs args)
        {
            if (az != null)
            {
                az(this, args);
            }
        }

        public event EventHandler<GraphicalElementEventArgs> ChangingElementProperties
        {
            add { ba += value; }
            remove { ba -= value; }
        }

        protected virtual void OnChangingElementProperties(GraphicalElementEventArgs args)
        {
            if (ba != null)
            {
                ba(this, args);
            }
        }
      
        #endregion

        #region Aux methods
        /// <summary>
        /// Add a BPMN element to diagram or sub-process
        /// </summary>
        /// <param name="element">BPMN element</param>
        void addBpmnElement(GraphicalElement element)
        {
            // Groups get a plain shape from the factory and are added without further setup.
            if (element is Group)
            {

                Group group = element as Group;
                BaseShape shape = ShapeFactory.Default.Create(group);
                addShape(shape);
            }
            else
            {
                if (element is ConnectingObject)
                {
                    ConnectingObject connector = element as ConnectingObject;
                    // A connector's shape is set up from its model object before addConnector adds
                    // it. It is routed afterwards, and its events are registered last. Unlike
                    // other elements, connectors do not go through addShape.
                    ConnectingShape shape = ShapeFactory.Default.Create(element as ConnectingObject);
                    setUpConnector(connector, shape);
                    addConnector(shape);
                    shape.Route();
                    registerEvents(shape);
                }
                else
                {
                    // An intermediate event marked IsAttached gets no shape of its own here; the
                    // method returns without adding anything.
                    if (element is IntermediateEvent && ((IntermediateEvent)element).IsAttached) //Don't add Attach intermediate event.
                    {
                        return;
                    }
                    // The factory may return null for an element kind it does not handle, in which
                    // case nothing is added.
                    BaseShape shape = ShapeFactory.Default.Create(element);
                    if (shape != null)
                    {

                        addShape(shape);
                        // In a single-process diagram, a pool cannot be moved by the user, and the
                        // margin is recomputed once it is added.
                        if (editedDiagram.OnlyOneProcess && shape is PoolShape)
                        {
                            shape.AllowMove = false;
                            setMargin();
                        }
                    }
                }
            }
        }

        /// <summary> 
        /// Add a BPMN element
        /// </summary>
        /// <param name="shape">Shape to be added</param>
        void addShape(BaseShape shape)
        {
            // Shapes without a BpmnElement are ignored, since the id of that element is the key in
            // Shapes.
            if (shape.BpmnElement != null)
            {
                // A shape is registered only if no shape with the same element id string is stored
                // yet. On a duplicate id the existing shape stays, and the new one is neither
                // recoloured nor given event handlers.
                if (!Shapes.Contains(shape.BpmnElement.Id.ToString()))
                {
                    // In black-and-white mode the shape's colours are converted before it is
                    // registered and stored.
                    if (isBlackAndWhite == true)
                    {
                        changeColorProperties(shape);
                    }
                    registerEvents(shape);
                    Shapes.Add(shape.BpmnElement.Id.ToString(), shape);
                }
                if (!Shapes.Contains(shape.BpmnElement.Id.ToString()))
                {
                    Shapes.Add(shape.BpmnElement.Id.ToString(), shape);
                }
            }
        }
        #endregion

    }
}
