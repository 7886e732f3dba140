using PrireNor.PM.UI;
using PrireNor.PM.UI.Aura;
using PrireNor.PM.UI.Logic;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Shapes;
using Crainiate.ERM4;
using Crainiate.ERM4.Flowcharting;
using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinToolbars;

using System;
using System.Collections.Generic;
using System.Collections;
using PrireNor.PM.Resources.UI;
using System.Drawing.Imaging;
using AlphaFormTransformer;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.Persistence;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Actions;
using PrireNor.PM.Util;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.BPMN;
using Font = System.Drawing.Font;
using Keys = System.Windows.Forms.Keys;

namespace PrireNor.PM.UI.Controls
{
    public partial class DiagramFlowChart : Flowchart, IDiagramEvents, IElementEvents,IDiagramView
    {

        #region EVENTS OVERRIDE

        /// <summary>
        /// Raises the 'element double click' event.
        /// </summary>
        /// <param name="element">The instance of the element that was double clicked.</param>
        protected override void OnElementDoubleClick(Element element)
        {
            // In Design mode a double-click renames the element. F2 relies on this branch by
            // calling this method directly.
            if (mode == Modes.Design)
            {
                base.OnElementDoubleClick(element);
                editElementText(element);
            }
            else
            {
                // Outside Design mode, a double-click opens a sub-process instead of renaming it.
                // An intermediate event whose first trigger is a link jumps to the shape it links
                // to. When no matching shape is found, nothing happens.
                if (element is BaseShape && ((BaseShape)element).BpmnElement is SubProcess)
                {
                    SubProcess subprocess = ((BaseShape)element).BpmnElement as SubProcess;
                    if (subprocess != null)
                    {
                        this.OnSubProcessEdit(new ElementEventArgs(element));
                    }
                }
                if (element is EventShape && ((EventShape)element).BpmnElement is IntermediateEvent)
                {
                    IntermediateEvent ie = (IntermediateEvent)((EventShape)element).BpmnElement;
                    if (ie.Trigger != null && ie.Trigger.Count > 0 && ie.Trigger[0] is LinkEventDetail)
                    {
                        BaseShape destinationElement = getShapeLink((EventShape)element);
                        if (destinationElement != null)
                        {
                            ShapeEventArgs evt = new ShapeEventArgs(destinationElement);
                            onMenuManagerGoToReferenceToolClick(this, evt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when the mouse cursor enters the element.
        /// </summary>
        /// <param name="element">The instance of the element where the mouse cursor entered.</param>
        protected override void OnElementEnter(Element element)
        {
            base.OnElementEnter(element);
            // The open-sub-process tooltip is shown only in browsing mode. Every other case clears
            // the tooltip, so it cannot stay on a shape from an earlier mode.
            if (mode == Modes.BrowsingAccess && element is BaseShape && ((BaseShape)element).BpmnElement is SubProcess)
            {
                element.Tooltip = TooltipInformation.Tooltip_OpenSubProcess;
            }
            else
            {
                element.Tooltip = "";
            }

            if (element is BaseShape || element is DataObjectShape)
            {
                // Swimlanes, groups and annotations never receive the aura.
                if (!(element is SwimlaneShape) && !(element is GroupShape) && !(element is AnnotationShape))
                {
                    // Suspend and Resume group the aura property changes so they are applied
                    // together.
                    aura.Suspend();
                    if (aura.Shape != element)
                    {
                        aura.Shape = (Shape)element;
                    }
                    // In Design mode, icons appear only when this is the single selected shape.
                    if (((Shape)element).Selected && this.SelectedElements().Count == 1)
                    {
                        aura.ShowIcons = true;
                    }
                    else
                    {
                        aura.ShowIcons = false;
                    }
                    aura.Visible = true;
                    // Outside Design mode, icons are shown only when the project defines an action
                    // for this element's key. They override the selection-based choice above.
                    if (mode != Modes.Design)
                    {
                        aura.ShowIcons = false;
                        PrireNor.PM.BPMN.Object o = new PrireNor.PM.BPMN.Object(element.Key.ToString());
                        if (o != null && o.Id != Guid.Empty)
                        {
                            PrireNor.PM.BusinessEntities.Actions.Action ac = project.ActionManager.GetAction(o);
                            if (ac != null)
                            {
                                aura.Action = ac;
                                aura.ShowIcons = true;
                            }
                            else
                            {
                                aura.Action = null;
                            }
                        }
                    }
                    aura.Resume();
                }
            }

        }

        /// <summary>
        /// Raises the 'element invalid' event.
        /// </summary>
        /// <param name="element">The instance of the element that was invalid.</param>
        protected override void OnElementInvalid(Element element)
        {
            base.OnElementInvalid(element);
            // Setting the aura shape again makes it follow the invalidated shape's new bounds.
            // This happens only in Design mode.
            if (element == aura.Shape && mode == Modes.Design)
            {
                aura.Shape = (Shape)element;
            }
        }

        /// <summary>
        /// Raises the 'element mouse down' event.
        /// </summary>
        /// <param name="element">The instance of the element that the mouse was pressed down on.</param>
        /// <param name="e">A <see cref="MouseEventArgs"/> object containing information about the event action and any associated data.</param>
        protected override void OnElementMouseDown(Element element, MouseEventArgs e)
        {
            base.OnElementMouseDown(element, e);
            if (mode == Modes.Design)
            {
                // Icons stay only for a left press on the aura's own shape while it is the single
                // selection.
                if (element == aura.Shape && e.Button == MouseButtons.Left && this.SelectedElements().Count == 1)
                {
                    aura.ShowIcons = true;
                }
                else
                {
                    aura.ShowIcons = false;
                }
            }
        }

        /// <summary>
        /// Raises the 'element mouse up' event.
        /// </summary>
        /// <param name="element">The instance of the element that the mouse was lifted up on.</param>
        /// <param name="e">A <see cref="MouseEventArgs"/> object containing information about the event action and any associated data.</param>
        protected override void OnElementMouseUp(Element element, MouseEventArgs e)
        {
            base.OnElementMouseUp(element, e);

            Elements selectedElements = this.SelectedElements();
            // With several shapes selected, a right click shows the multi-selection menu, and
            // nothing becomes active and no alignment runs.
            if (selectedElements.Count > 1)
            {
                if (e.Button == MouseButtons.Right)
                {
                    menuManager.ShowContextMenu(this, selectedElements);
                }
                return;
            }
            else if (selectedElements.Count == 1 || element is PoolShape || element is GroupShape
                || element is LaneShape || element is MilestoneShape)
            {

                activeElement = element;
                this.Refresh();

                if (e.Button == MouseButtons.Right && mode == Modes.Design)
                {
                    if (activeElement is BaseShape)
                    {
                        menuManager.ShowContextMenu(this, (BaseShape)activeElement);
                        return;
                    }
                    else if (element is ConnectingShape)
                    {
                        menuManager.ShowContextMenu(this, (ConnectingShape)activeElement);
                        return;
                    }
                }
                else if (e.Button == MouseButtons.Left && activeElement is BaseShape)
                {
                    // Smart alignment runs after a left release on a single base shape, so it
                    // applies to where the shape was dropped.
                    DoSmartAlign((BaseShape)activeElement);
                }
            }
        }

        /// <summary>
        /// Called when the element was removed from the diagram.
        /// </summary>
        /// <param name="element">The instance of the element that was removed.</param>
        protected override void OnElementRemoved(Element element)
        {
            // The aura is hidden before removal so that it never refers to a shape that has
            // already gone.
            aura.Suspend();
            aura.ShowIcons = false;
            aura.Visible = false;
            aura.Resume();

            base.OnElementRemoved(element);

            // Event handlers are unhooked so that the removed shape no longer calls back into this
            // canvas.
            if (element is BaseShape)
            {
                unRegisterEvents((BaseShape)element);
            }
            else if (element is ConnectingShape)
            {
                unRegisterEvents((ConnectingShape)element);
            }
            this.Refresh();

        }

        /// <summary>
        /// Occurs when the control receives focus.
        /// </summary>
        /// <param name="e">An System.EventArgs object that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Refreshes the cached images of expanded sub-processes, only while the top-level
            // diagram is shown and not a sub-process. Images can change while another view is
            // being edited.
            if (editedDiagram != null && editedSubProcess == null)
            {

                List<PrireNor.PM.BPMN.SubProcess> subprocesses = editedDiagram.GetSubProcesses();
                foreach (PrireNor.PM.BPMN.SubProcess subprocess in subprocesses)
                {
                    SubProcessShape sps = this[subprocess.Id] as SubProcessShape;
                    if (sps != null && sps.Expanded)
                    {
                        if (projectManager != null)
                        {
                            sps.SubProcessImage = projectManager.GetProcessImage(editedDiagram.Id, subprocess);

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Raises the 'initialize' event.
        /// </summary>
        protected virtual void OnInitialize()
        {
            //Setup the runtime
            this.Runtime = new PrireNor.PM.UI.Logic.Runtime();

            //Setup the render list comparer
            this.RenderList.Comparer = new PrireNor.PM.UI.Logic.RenderListComparer();

            //Setup the flowchart defaults
            this.AutoScroll = true;
            this.DragScroll = true;
            // Width is used for both dimensions, so the diagram area is square.
            this.DiagramSize = new Size(WidthDiagram, WidthDiagram);

            //Setup the aura
            aura = new Aura.Aura();
            aura.Increment = 19;
            aura.IconFactory = new BpmnElementAuraIconFactory();
            aura.IconsSize = new SizeF(20F, 20F);

            //Events
            aura.IconMouseDown += new AuraIconMouseEvent(OnAuraIconMouseDown);
            aura.Invalidated += new EventHandler(onAuraInvalidated);

            //Creating the menu manager
            menuManager = new DiagramMenuManager(this);

            //Subscribe to events.
            menuManager.AttachEventToolClick += new EventHandler<EventDetailEventArgs>(onMenuManagerAttachEventToolClick);
            menuManager.EventDetailToolClick += new EventHandler<EventDetailEventArgs>(onMenuManagerEventDetailToolClick);

            menuManager.GatewayTypeToolClick += new EventHandler<GatewayTypeEventArgs>(onMenuManagerGatewayTypeToolClick);

            menuManager.GoToReferenceToolClick += new EventHandler<ShapeEventArgs>(onMenuManagerGoToReferenceToolClick);
            menuManager.GoToParentToolClick += new EventHandler<GraphicalElementEventArgs>(onMenuManagerGoToParentToolClick);

            menuManager.LoopTypeToolClick += new EventHandler<LoopTypeEventArgs>(onMenuManagerLoopTypeToolClick);

            menuManager.SubProcessTypeToolClick += new EventHandler<SubProcessTypeEventArgs>(onMenuManagerSubProcessTypeToolClick);
            menuManager.TaskTypeToolClick += new EventHandler<TaskTypeEventArgs>(onMenuManagerTaskTypeToolClick);

            menuManager.ToolClick += new ToolClickEventHandler(onMenuManagerToolClick);

            // Flag indicating if the shape positions must be arranged with alignment tool
            this.useSmartAlign = true;

            //Active element
            this.activeElement = null;

            //Setup the design
            this.SetRender(new DiagramRender(this));

            //Load primary process, if exists
            this.LoadDiagram();
            // The diagram is loaded before Initialize runs. The aura, menu manager and renderer
            // are created before this, because loading may raise events that use them.
            Initialize();
        }

        /// <summary>
        /// Raises the 'key down' event.
        /// </summary>
        /// <param name="e">A <see cref="KeyEventArgs"/> object containing information about the event action and any associated data.</param>
        /// <remarks> Override System.Windows.Forms.Control.OnKeyDown(System.Windows.Forms.KeyEventArgs)
        ///           to add control-specific code for this event. </remarks>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Alt+F4 is excluded so that closing the window does not also open the properties.
            if (e.KeyCode == Keys.F4 && !e.Alt)
            {
                showProperties();
                return;
            }

            //shortcut Rename as F2
            if (e.KeyCode == Keys.F2)
            {

                // F2 renames the active element or, failing that, the first element in the
                // selection. That element then becomes active.
                if (activeElement != null)
                {
                    this.OnElementDoubleClick(activeElement);
                }
                else
                {
                    Elements selElements = this.SelectedElements();
                    if (selElements.Count > 0)
                    {
                        foreach (Element e1 in selElements.Values)
                        {
                            activeElement = e1;
                            this.OnElementDoubleClick(activeElement);
                            break;
                        }

                    }

                }

            }
            else if (e.Control && e.KeyCode == Keys.T)
            {
                // Ctrl+T opens attachment management.
                manageAttachments();
            }
        }

        /// <summary>
        /// Raises the 'mouse down' event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> object containing information about the event action and any associated data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {

            //close balloon before 
            if (this.balloonOld != null)
            {
                this.balloonOld.Close();
            }

            //Check mouse coordinates are in a valid diagram Point
            PointF pointer = this.PointToDiagram(e);

            //Stop if the aura handles the mouse down event
            if (e.Button == MouseButtons.Left && (aura.IsMouseDown(pointer)))
            {
                return;
            }

            bool showRefresh = false;
            //Check if sizing a pool
            PoolShape pool = getPoolFromLocation(pointer);
            if (pool != null)
            {
                if (e.Button == MouseButtons.Left && mode == Modes.Design)
                {
                    // Lane and milestone lookups expect coordinates relative to the pool's
                    // top-left corner, not diagram coordinates.
                    PointF newPointer = new PointF(pointer.X - pool.X, pointer.Y - pool.Y);

                    LaneShape lane = pool.GetLaneForResize(newPointer);
                    if (lane != null)
                    {
                        sizingLane = lane;
                        this.activeElement = lane;
                        showRefresh = true;
                    }
                    else
                    {
                        MilestoneShape ms = pool.GetMilestoneForResize(newPointer);
                        if (ms != null)
                        {
                            sizingMilestone = ms;
                            this.activeElement = ms;
                            showRefresh = true;
                        }
                    }
                }
                else
                {
                    // Any press on a pool other than a left click in Design mode cancels pending
                    // lane or milestone sizing and clears the decoration outline.
                    sizingLane = null;
                    sizingMilestone = null;
                    RenderDesign.DecorationPath = null;
                    showRefresh = true;
                }
            }

			// Shift-click toggles the selection of the element under the cursor, or, with other
			// modifiers also held, forces it selected. It then returns before any mode-specific
			// handling, so base dragging and pool or lane sizing are not started.
			if ((ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				var startElement = this.ElementFromPoint(e.X, e.Y);
				var mouseElements = this.CurrentMouseElements;
				mouseElements.MouseStartElement = startElement;
				this.SetMouseElements(mouseElements);

				if (this.CurrentMouseElements.MouseStartElement != null)
				{
					//Check if the element is on the current layer we are editing.                
					if (this.CurrentMouseElements.MouseStartElement.Layer == this.Layers.CurrentLayer)
					{
						//Selected elements must be on the current layer
						if (ModifierKeys == Keys.Shift)
						{
							// Only elements on the layer being edited can change selection.
							// Elements on other layers are ignored.
							this.CurrentMouseElements.MouseStartSelectable.Selected = !this.CurrentMouseElements.MouseStartSelectable.Selected;
						}
						else
						{
							this.CurrentMouseElements.MouseStartSelectable.Selected = true;
						}
					}
				}
				return;
			}
			
            // In browsing mode the base handler is never called, so shapes cannot be moved. The
            // element under the cursor is also deselected, which keeps selection state from
            // building up while browsing.
            if (mode == Modes.BrowsingAccess)
            {

                var startElement = this.ElementFromPoint(e.X, e.Y);
                var mouseElements = this.CurrentMouseElements;
                mouseElements.MouseStartElement = startElement;
                this.SetMouseElements(mouseElements);

                if (this.CurrentMouseElements.MouseStartElement != null)
                {

                    //Check if the element is on the current layer we are editing.                
                    if (this.CurrentMouseElements.MouseStartElement.Layer == this.Layers.CurrentLayer)
                    {
                        //Selected elements must be on the current layer
                        this.CurrentMouseElements.MouseStartSelectable.Selected = false;
                    }
                }

            }
            else
            {
                base.OnMouseDown(e);
                // Any mode other than Design or BrowsingAccess still gets base mouse handling, but
                // only records the clicked element as active before returning.
                if (mode != Modes.Design)
                {
                    var elementMouseDown = this.ElementFromPoint(e.X, e.Y);
                    activeElement = elementMouseDown;
                    return;
                }

                //Check interaction has occured with a selectable item.
                if (this.CurrentMouseElements.MouseStartSelectable == null)
                {
                    PoolShape poolFromLabel = getPoolFromLabel(pointer);
                    if (poolFromLabel != null)
                    {
                        if (activeElement == poolFromLabel)
                        {
                            selectElementsPool(poolFromLabel);
                        }
                        else
                        {
                            poolFromLabel.Selected = true;
                            var mouseElements = this.CurrentMouseElements;
                            mouseElements.MouseStartElement = poolFromLabel;
                            this.SetMouseElements(mouseElements);
                            this.activeElement = poolFromLabel;
                        }
                    }
                }

                // Dragging and reordering start only on a left press without Ctrl, and only when
                // the press is on a pool or group.
                if (e.Button == MouseButtons.Left && (ModifierKeys & Keys.Control) == 0)
                {
                    //Start dragging the selectable item
                    if (this.CurrentMouseElements.MouseStartSelectable is PoolShape || this.CurrentMouseElements.MouseStartSelectable is GroupShape)
                    {
                        //Start dragging the selectable item                        

                        //S.9.6.5 Reordering elements
                        //To elements on the current rendering layer with z-order of 0 (bottom).
                        //Retrieve all elements in the same diagram to do this comparison. If other
                        //elements exist on other layers.
                        this.Suspend();

                        //Find elements on the layer with the same rectangle
                        BaseShape resizeElement = (BaseShape)this.CurrentMouseElements.MouseStartSelectable;
                        Handle handle = resizeElement.Handle(this.PointToDiagram(e));

                        // Counts pools and groups across all elements so the dragged shape can be
                        // given a z-order just above them. With 10 elements on the layer, 2 pools
                        // and 3 groups, a pool goes to order 8, a group to 5, and anything else to
                        // 4, so pools stay beneath groups and groups beneath other shapes.
                        int pools = 0;
                        int groups = 0;
                        foreach (Element element in Elements)
                        {
                            if (element is GroupShape)
                            {
                                groups++;
                            }

                            if (element is PoolShape)
                            {
                                pools++;
                            }
                            else if (element is ISelectable)
                            {
                                //If sizing a pool then only select shapes in the pool.
                                if (resizeElement is PoolShape || (resizeElement is GroupShape && !(element is GroupShape)))
                                {
                                    if (element is BaseShape)
                                    {
                                        BaseShape shapeElement = element as BaseShape;
                                        PointF center = shapeElement.Center;
                                        if (element.Layer == this.Layers.CurrentLayer &&
                                            center.X >= resizeElement.X &&
                                            center.X <= resizeElement.Rectangle.Right &&
                                            center.Y >= resizeElement.Y &&
                                            center.Y <= resizeElement.Rectangle.Bottom)
                                        {
                                            // Contained shapes are selected only when the grab is
                                            // on the move handle with no modifier key held, so
                                            // they travel with the pool or group. A resize handle,
                                            // or a held modifier, deselects them so that only the
                                            // container changes size.
                                            shapeElement.Selected = handle.Type == HandleType.MoveHandle && ModifierKeys == Keys.None;
                                        }
                                    }
                                    else if (element is ConnectingShape)
                                    {
                                        ConnectingShape conn = element as ConnectingShape;
                                        // A connector counts as inside the container when its
                                        // first point is within the rectangle. Its later points
                                        // are not tested.
                                        PointF sp = conn.FirstPoint;
                                        if (element.Layer == this.Layers.CurrentLayer &&
                                            sp.X >= resizeElement.X &&
                                            sp.X <= resizeElement.Rectangle.Right &&
                                            sp.Y >= resizeElement.Y &&
                                            sp.Y <= resizeElement.Rectangle.Bottom)
                                        {
                                            conn.Selected = handle.Type == HandleType.MoveHandle && ModifierKeys == Keys.None;
                                        }
                                    }
                                }
                            }
                        }


                        if (resizeElement is PoolShape)
                        {
                            //Set the order
                            this.Layers.CurrentLayer.Elements.SetOrder(resizeElement, (this.Layers.CurrentLayer.Elements.Count - (pools)));

                            //Set the diagram margin if this is a one process diagram.
                            //Resize pool or milestone all the diagram
                            if (editedDiagram.OnlyOneProcess && (handle.Type == HandleType.ResizeWHandle || handle.Type == HandleType.ResizeSHandle || handle.Type == HandleType.ResizeSWHandle))
                            {
                                this.Margin = new Margin();
                            }
                        }
                        else if (resizeElement is GroupShape)
                        {
                            //Set the order
                            this.Layers.CurrentLayer.Elements.SetOrder(resizeElement, (this.Layers.CurrentLayer.Elements.Count - (pools + groups)));
                        }
                        else
                        {
                            // Any other shape is placed just below the groups.
                            this.Layers.CurrentLayer.Elements.SetOrder(resizeElement, (this.Layers.CurrentLayer.Elements.Count - (pools + groups + 1)));
                        }

                        this.Resume();
                        showRefresh = true;
                    }
                }

                // Lane and milestone labels are only checked when nothing selectable was hit and
                // no lane or milestone is being resized. Lanes are looked up before milestones, so
                // a lane label wins wherever the two overlap.
                if (this.CurrentMouseElements.MouseStartSelectable == null && sizingLane == null && sizingMilestone == null)
                {
                    PoolShape currentPool = getPoolFromLocation(pointer);
                    if (currentPool != null)
                    {
                        PointF ptr = new PointF(pointer.X - currentPool.X, pointer.Y - currentPool.Y);
                        activeElement = currentPool.GetLaneFromLabel(ptr);
                        if (activeElement == null)
                        {
                            activeElement = currentPool.GetMilestoneFromLabel(ptr);
                        }
                        if (activeElement != null)
                        {
                            var mouseElements = this.CurrentMouseElements;
                            mouseElements.MouseStartElement = activeElement;
                            this.SetMouseElements(mouseElements);
                            showRefresh = true;
                        }
                    }
                }

                //Refresh if necessary
                if (showRefresh)
                {
                    // The canvas is redrawn once at the end and only when something visible
                    // changed.
                    this.Invalidate();
                }
            }
        }
        #endregion

    }
}
