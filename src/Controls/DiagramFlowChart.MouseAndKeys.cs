/*
 * Turns mouse, wheel and keyboard input on the flowchart into pool-lane and milestone resizing and
 * reordering, activity alignment, zoom, scroll and nudging of the selected shapes. During a
 * left-button drag, OnMouseMove only draws previews: it clones the affected shape, adjusts the
 * clone and passes it to renderActionShape, leaving the real element untouched. OnMouseUp then
 * makes the change by calling sizeLane, sizeMilestone or alignMovingElement, or by raising
 * OnChangingElementLocation. The sizingLane and sizingMilestone fields and
 * CurrentMouseElements.MouseStartElement decide which drag is active, and OnMouseUp clears both
 * sizing fields after every button release. The hint balloon in balloonOld is closed on wheel,
 * scroll, focus loss and Escape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.UI.Aura;
using Crainiate.ERM4;
using Crainiate.ERM4.Flowcharting;

namespace PrireNor.PM.UI.Controls
{
    public partial class DiagramFlowChart : Crainiate.ERM4.Flowcharting.Flowchart, IDiagramEvents, IElementEvents, PrireNor.PM.BusinessEntities.Interfaces.IDiagramView
	{
        #region Mouse events
        /// <summary>
        /// Chooses the cursor and draws drag previews, checking in this order: sizing, the cursor
        /// for non-pointer modes, the base handler, the hover cursors, then left-drag previews.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
		{
			//While drawing a connector nothing else is handled here
			if(activeElement != null && mode != Modes.Pointer && e.Button == MouseButtons.Left)
			{
				return;
			}

			// Every hit test below uses this diagram-space point rather than the control's pixel
			// coordinates.
			PointF NewPoint = PointToDiagram(e);

            #region Resize object with pointer
            if (mode == Modes.Pointer)
            {
                #region Sizing lane
                // sizingLane is only non-null while a lane's bottom edge is being dragged. The
                // clone's top stays fixed and only its height follows the mouse.
                if (sizingLane != null)
                {
                    LaneShape temp = (LaneShape)sizingLane.Clone();

                    // The label location is relative to the lane, so adding the lane's X and Y
                    // gives the lane's top-left corner in diagram space.
                    PointF old = sizingLane.GetLabelLocation();
                    old.X += sizingLane.X;
                    old.Y += sizingLane.Y;

                    // The height runs from that corner down to the mouse and is clamped to the
                    // lane's limits. For example, a corner at Y 200 and the mouse at Y 350 give a
                    // height of 150, as long as 150 lies between MinimumSize.Height and
                    // MaximumSize.Height.
                    float height = NewPoint.Y - (old.Y);
                    if (height < sizingLane.MinimumSize.Height) height = sizingLane.MinimumSize.Height;
                    if (height > sizingLane.MaximumSize.Height) height = sizingLane.MaximumSize.Height;

                    temp.Location = old;
                    temp.Height = height;

                    // Only the clone is rendered. The lane itself is resized in OnMouseUp through
                    // sizeLane.
                    renderActionShape((BaseShape)temp, null);
                    return;
                }
                #endregion

                #region Sizeing
                // Works like lane sizing, but along the X axis: the milestone's left edge stays
                // fixed and its width follows the mouse, clamped to MinimumSize.Width and
                // MaximumSize.Width.
                if (sizingMilestone != null)
                {
                    MilestoneShape temp = (MilestoneShape)sizingMilestone.Clone();

                    PointF old = sizingMilestone.GetLabelLocation();
                    old.X += sizingMilestone.X;
                    old.Y += sizingMilestone.Y;

                    float width = NewPoint.X - (old.X);
                    if (width < sizingMilestone.MinimumSize.Width) width = sizingMilestone.MinimumSize.Width;
                    if (width > sizingMilestone.MaximumSize.Width) width = sizingMilestone.MaximumSize.Width;

                    temp.Location = old;
                    temp.Width = width;

                    renderActionShape((BaseShape)temp, null);
                    return;
                }
                #endregion
            }
            #endregion

            #region Cursor before default handling
            // In any mode other than Pointer, an aura hit and, in Connector mode, an element under
            // the mouse both show a hand cursor. Anything else shows the default cursor.
            if (mode != Modes.Pointer)
			{
				if(aura.IsMouseMove(NewPoint))
				{
					Cursor = Cursors.Hand;
					return;
				}

				if(mode == Modes.Connector )
				{
					if(mode == Modes.Connector)
					{
						Crainiate.ERM4.Element element = ElementFromPoint(e);
						if(element != null)
						{
							Cursor = Cursors.Hand;
						}
						else
						{
							Cursor = Cursors.Default;
						}
					}
				}
				else
				{
					Cursor = Cursors.Default;
				}
			}
            #endregion

            // The cursor is set again after the base handler runs, so the last assignment is
            // always the one made in this method.
            base.OnMouseMove(e);

			//Cursor on link (cross arrow) or a navigation symbol (hand)
			#region Pencil & Pointer
            if (mode != Modes.Pointer)
			{
				if(aura.IsMouseMove(NewPoint))
				{
					Cursor = Cursors.Hand;
					return;
				}

				if(mode == Modes.Connector )
				{
					Crainiate.ERM4.Element element = ElementFromPoint(e);
					if(element != null)
					{
						Cursor = Cursors.Hand;
						return;
					}
					else
					{
						Cursor = Cursors.Default;
					}
				}
				else
				{
					Cursor = Cursors.Default;
				}
			}

			// Hovering with no button pressed in Pointer mode. An aura hit leaves the cursor as it
			// is, and a link handle on the hovered element shows a hand.
			if(e.Button == MouseButtons.None && mode == Modes.Pointer)
			{
				if(aura.IsMouseMove(NewPoint))
				{
					return;
				}
				if(CurrentMouseElements.MouseMoveElement != null)
				{
					//Hand cursor on connector link points
					if(CurrentMouseElements.MouseMoveElement.Handle(PointToDiagram(e)).Type == HandleType.Link)
					{
						Cursor = Cursors.Hand;
						return;
					}
				}
				else
				{
					// With no element under the mouse, pool parts are tested in this order: pool
					// label (move), lane resize zone (vertical size), lane label (move), milestone
					// resize zone (horizontal size), milestone label (move). Resize zones come
					// before labels, so an overlap shows the resize cursor.
					PoolShape shape = getPoolFromLabel(NewPoint);
					if(shape != null)
					{
						Cursor = Cursors.SizeAll;
						return;
					}
					shape = getPoolFromLocation(NewPoint);
					if(shape != null)
					{
						// Lane and milestone lookups expect coordinates relative to the pool's
						// top-left corner.
						PointF point = new PointF(NewPoint.X - shape.X, NewPoint.Y - shape.Y);
						LaneShape lane = shape.GetLaneForResize(point);
						if(lane != null && mode==Modes.Pointer)
						{
							Cursor = Cursors.SizeNS;
							return;
						}
						lane = shape.GetLaneFromLabel(new PointF(NewPoint.X - shape.X, NewPoint.Y - shape.Y));
						if(lane != null && mode ==Modes.Pointer)
						{
							Cursor = Cursors.SizeAll;
							return;
						}
						MilestoneShape milestone = shape.GetMilestoneForResize(point);
						if(milestone != null && mode==Modes.Pointer)
						{
							Cursor = Cursors.SizeWE;
							return;
						}
						milestone = shape.GetMilestoneFromLabel(new PointF(NewPoint.X - shape.X, NewPoint.Y - shape.Y));
						if(milestone != null && mode==Modes.Pointer)
						{
							Cursor = Cursors.SizeAll;
							return;
						}
					}
				}
			}
			#endregion
			else if(e.Button == MouseButtons.Left && mode == Modes.Pointer)
			{
				#region MultiSelecting
				// A drag that started on empty space is a rubber-band selection. A selected pool
				// or group whose rectangle fully encloses the selection rectangle is unselected,
				// so the container is not selected along with its contents.
				if(CurrentMouseElements.MouseStartElement == null)
				{
					// Suspend and Resume wrap the loop so the selection changes are handled
					// together.
					Suspend();
					RectangleF screen = RenderDesign.SelectionRectangle;

					foreach(BaseShape shape in SelectedShapes().Values)
					{
						if(shape.Rectangle.Contains(screen))
						{
							//Element isn't selectable
							if((shape is PoolShape) || (shape is GroupShape))
							{
								if((shape is PoolShape) || (shape is GroupShape))
								{
									shape.Selected = false;
								}
							}
						}
					}
					Resume();
				}
				#endregion
				#region Move Lane
				else if(CurrentMouseElements.MouseStartElement is LaneShape)
				{

					// Lane reordering preview. The clone is moved and drawn, and the real lane
					// keeps its place until OnMouseUp.
					LaneShape startload = (LaneShape)CurrentMouseElements.MouseStartElement;
					LaneShape shape = (LaneShape)startload.Clone();
					PoolShape pool = startload.PoolContainer;
					if(pool!=null)
					{
						//Gets point of the Diagram that the mouse is positioned at
						PointF oldpoint = PointToDiagram(e);
						// The probe point is fixed 50 units inside the pool's left edge and kept
						// inside the pool vertically: above the pool it is set to pool.Y, below it
						// to two units above the bottom edge. This way GetLaneFromPoint always
						// probes inside the pool.
						oldpoint.X = pool.X + 50;
						if (oldpoint.Y < pool.Y)
						{
							oldpoint.Y = pool.Y;
						}
						if (oldpoint.Y > pool.Y + pool.Height)
						{
							oldpoint.Y = pool.Y + pool.Height - 2;
						}

						LaneShape olsLane = pool.GetLaneFromPoint(new PointF(oldpoint.X - pool.X, oldpoint.Y - pool.Y));
						shape.X = oldpoint.X;
						if(olsLane!=null)
						{

							// When the lane under the mouse lies below the dragged lane, the
							// clone's bottom lines up with that lane's bottom. Otherwise the
							// clone's top lines up with that lane's top, so the preview snaps to
							// the slot the lane would take.
							if (olsLane.Y > shape.Y)
							{
								shape.Y = pool.Y + olsLane.Y + olsLane.Height - shape.Height;
							}
							else
							{
								shape.Y = pool.Y + olsLane.Y;
							}
							
						}
						renderActionShape(shape,null);
						return;
					}
				}
				#endregion
				#region Move Milestone
				else if(CurrentMouseElements.MouseStartElement is MilestoneShape)
				{

					// Milestone reordering preview, the same as for lanes with the axes swapped. Y
					// is fixed at the pool's top, and X is kept between 50 units inside the left
					// edge and two units inside the right edge.
					MilestoneShape startload = (MilestoneShape)CurrentMouseElements.MouseStartElement;
					MilestoneShape shape = (MilestoneShape)startload.Clone();
					PoolShape pool = startload.PoolContainer;
					if(pool!=null)
					{
						//Gets point of the Diagram that the mouse is positioned at
						PointF oldpoint = PointToDiagram(e);
						oldpoint.Y = pool.Y;
						if (oldpoint.X < pool.X + 50)
						{
							oldpoint.X = pool.X + 50;
						}
						if (oldpoint.X > pool.X + pool.Width)
						{
							oldpoint.X = pool.X + pool.Width - 2;
						}

						MilestoneShape olsMilestone = pool.GetMilestoneFromPoint(new PointF(oldpoint.X - pool.X, oldpoint.Y - pool.Y));
						shape.Y = oldpoint.Y;
						if(olsMilestone!=null)
						{

							// When the milestone under the mouse lies to the right, the clone's
							// right edge lines up with that milestone's right edge. Otherwise the
							// left edges line up.
							if (olsMilestone.X > shape.X)
							{
								shape.X = pool.X + olsMilestone.X + olsMilestone.Width - shape.Width;
							}
							else
							{
								shape.X = pool.X + olsMilestone.X;
							}
							
						}
						renderActionShape(shape,null);
						return;
					}
				}
				#endregion
				#region Mova Activity
				else if(CurrentMouseElements.MouseStartElement is FlowObjectShape && SelectedElements().Count == 1)
				{
					FlowObjectShape movingShape = (FlowObjectShape)CurrentMouseElements.MouseStartElement;
					FlowObjectShape updateShape = movingShape.UpdateElement as FlowObjectShape;
					
					if(updateShape != null)
					{
						FlowObjectShape shape = (FlowObjectShape)updateShape.Clone();
						List<Crainiate.ERM4.Element> undo_list = alignMovingElement(shape, movingShape.InConnectors, movingShape.OutConnectors);


							// A non-empty list from alignMovingElement is drawn together with the
							// clone. An empty list clears the highlights and the decoration path
							// so that no stale guide stays on screen.
							if (undo_list.Count > 0)
							{
								renderActionShape(shape, undo_list.ToArray());
							}
							else
							{
								RenderDesign.Highlights = new RenderList();
								RenderDesign.DecorationPath = null;
								Invalidate();
							}
						
					}
				}
				#endregion
			}
		}

		/// <summary>
		/// Finishes the drag that OnMouseMove previewed. At most one of sizing, lane move,
		/// milestone move or activity alignment applies, checked in that order.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			PointF NewPoint = PointToDiagram(e);


			#region Left mouse
            if (e.Button == MouseButtons.Left)
			{
                #region Sizes Normal Shape
                if (sizingLane != null)
                {
                    // The argument is the change in height. It is the mouse Y minus the lane's
                    // current bottom edge in diagram space, for example 420 − (100 + 200 + 100) =
                    // 20.
                    sizeLane(NewPoint.Y - (sizingLane.PoolContainer.Y + sizingLane.Y + sizingLane.Height));
                }
                else if (sizingMilestone != null)
                {
                    // The argument is the mouse X minus the milestone's current right edge in
                    // diagram space, which gives the change in width.
                    sizeMilestone(NewPoint.X - (sizingMilestone.PoolContainer.X + sizingMilestone.X + sizingMilestone.Width));
                }
                #endregion

				#region See if we moved a lane
				else if (CurrentMouseElements.MouseStartElement is LaneShape)
				{
					LaneShape oldClick = (LaneShape)CurrentMouseElements.MouseStartElement;
					PoolShape pool = oldClick.PoolContainer;
					if(pool!=null)
					{
						

                        // The mouse point is limited the same way as in the move preview, so the
                        // drop target matches what was drawn.
                        PointF newpoint = NewPoint;
						newpoint.X = pool.X + 50;
						if (newpoint.Y < pool.Y)
						{
							newpoint.Y = pool.Y;
						}
						if (newpoint.Y > pool.Y + pool.Height)
						{
							newpoint.Y = pool.Y + pool.Height - 2;
						}
						LaneShape newLane = pool.GetLaneFromPoint(new PointF(newpoint.X - pool.X, newpoint.Y - pool.Y));
						// A location change is raised only when the drop lands on a different
						// lane. Dropping a lane on itself does nothing.
						if(newLane!=null && newLane != oldClick)
						{
							// A downward move uses the target's Y plus its height minus the
							// dragged lane's height. An upward move takes the target's Y. The X
							// set earlier stays 50 units inside the pool.
							if (newLane.Y > oldClick.Y)
							{
								newpoint.Y = newLane.Y + newLane.Height - oldClick.Height;
							}
							else
							{
								newpoint.Y = newLane.Y;
							}
							
							// The move goes out as a request through OnChangingElementLocation,
							// carrying the BPMN element and its new location. This method does not
							// move the shape itself.
							GraphicalElementEventArgs cwargs = this.createGraphicalElementEventArgs();
							cwargs.GraphicalElement = oldClick.BpmnElement;
							cwargs.GraphicalProperties = new GraphicalProperties();
							cwargs.GraphicalProperties.Location = newpoint;
							this.OnChangingElementLocation(cwargs);
						}
					}
				}
				#endregion
                #region See if we moved a milestone
                else if (CurrentMouseElements.MouseStartElement is MilestoneShape)
                {
                    MilestoneShape oldClick = (MilestoneShape)CurrentMouseElements.MouseStartElement;
                    PoolShape pool = oldClick.PoolContainer;
                    if (pool != null)
                    {

                        PointF newpoint = NewPoint;
                        newpoint.Y = pool.Y;
                        if (newpoint.X < pool.X + 50)
                        {
                            newpoint.X = pool.X + 50;
                        }
                        if (newpoint.X > pool.X + pool.Width)
                        {
                            newpoint.X = pool.X + pool.Width - 2;
                        }
                        // Milestone drop, the same as lane drop with the axes swapped. A change is
                        // raised only when the target differs from the dragged milestone.
                        MilestoneShape newLane = pool.GetMilestoneFromPoint(new PointF(newpoint.X - pool.X, newpoint.Y - pool.Y));
                        if (newLane != null && newLane != oldClick)
                        {
                            if (newLane.X > oldClick.X)
                            {
                                newpoint.X = newLane.X + newLane.Width - oldClick.Width;
                            }
                            else
                            {
                                newpoint.X = newLane.X;
                            }

                            GraphicalElementEventArgs cwargs = this.createGraphicalElementEventArgs();
                            cwargs.GraphicalElement = oldClick.BpmnElement;
                            cwargs.GraphicalProperties = new GraphicalProperties();
                            cwargs.GraphicalProperties.Location = newpoint;
                            this.OnChangingElementLocation(cwargs);
                        }
                    }
                }
                #endregion

				#region See if we moved an activity
				else if (CurrentMouseElements.MouseStartElement is FlowObjectShape && SelectedElements().Count == 1)
				{
					FlowObjectShape movingShape = (FlowObjectShape)CurrentMouseElements.MouseStartElement;
					FlowObjectShape updateShape = movingShape.UpdateElement as FlowObjectShape;
					if(updateShape != null)
					{
						// The alignment is applied to the real UpdateElement here. In OnMouseMove
						// it was only applied to a clone.
						alignMovingElement(updateShape, movingShape.InConnectors, movingShape.OutConnectors);
					}
				}
				#endregion
			}
			#endregion

            // Runs after every button release, so no resize state, decoration path or preview
            // outlives the gesture.
            sizingLane = null;
            sizingMilestone = null;

            RenderDesign.DecorationPath = null;
            Invalidate();

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Any wheel movement first closes an open balloon.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			//close old ballon
			if (balloonOld!=null)
			{
				balloonOld.Close();
			}
			if(Control.ModifierKeys == Keys.Control)
			{
				Suspend();
				// One wheel notch reports a Delta of 120. A Delta of 240 gives two zoom-in steps,
				// −120 gives one zoom-out step, and any Delta below 120 in size gives no step.
				int steps = e.Delta / 120;
				for(int i = 0;i < System.Math.Abs(steps);i++)
				{
					DoZoom(steps > 0);
				}
				Resume();
				Refresh();
			}
			else if(Control.ModifierKeys == Keys.Shift)
			{
				Suspend();
					int steps = e.Delta / 120;
					// Shift scrolls sideways by 100 units for each notch, the opposite way to the
					// wheel: a Delta of 120 scrolls by −100.
					scrollHorizontal(-100*steps);
				Resume();
				Refresh();
			}
			else
			{
				Suspend();
				base.OnMouseWheel (e);
				Resume();
				Refresh();
			}		
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			// The margin is recalculated after the base handler has applied the new size.
			setMargin();
		}
		#endregion
		#region Key Events

		/// <summary>
		/// Arrow keys move every selected shape by 5 units, and Shift+arrow moves them by 1. Keys
		/// that are not used here go to the base control.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
            // While a label is being edited, keys are neither handled here nor passed to the base,
            // so arrows do not move shapes.
            if (IsLabelEditing) return false;
            if (keyData == Keys.Escape && balloonOld != null)
			{
				balloonOld.Close();
				return false;
			}
			int distance = 5;

			Crainiate.ERM4.Elements elements = SelectedElements();
			if(elements.Count > 0)
			{
				// In the Keys enum this flag combination has the same value as Left with Shift, so
				// Shift+Left selects the one-unit step.
				if(keyData == Keys.Left || keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift))
				{
					if(keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift)) distance = 1;
					Suspend();

					// A single canMove check covers the whole selection, so either every shape
					// moves or none does. Selected elements that are not Shapes, such as
					// connectors, are never moved directly.
					bool ret = canMove(elements,distance,0,true,true,true);
					if(ret)
					{
						foreach(Crainiate.ERM4.Element element in elements.Values)
						{
							if(element is Shape)
							{
                                PointF old = ((Shape)element).Location;
                                PointF newloc = new PointF(old.X - distance, ((Shape)element).Location.Y);
                                ((Shape)element).Location = newloc;
							}
						}
					}


					Resume();
					Refresh();
					// Returning true marks the key as handled, even when canMove refused the move,
					// so the base control never sees it.
					return true;
				}
				else if(keyData == Keys.Right || keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift))
				{
					if(keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift)) distance = 1;
					Suspend();
					bool ret = canMove(elements,distance,DiagramSize.Width,true,false,true);
					if(ret)
					{
						foreach(Crainiate.ERM4.Element element in elements.Values)
						{
							if(element is Shape)
							{
                                PointF old = ((Shape)element).Location;
                                PointF newloc = new PointF(old.X + distance, ((Shape)element).Location.Y);
                                ((Shape)element).Location = newloc;
							}
						}
					}
					Resume();
					Refresh();
					return true;
				}
				else if(keyData == Keys.Up || keyData == (Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift))
				{
					if(keyData == (Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift)) distance = 1;
					Suspend();
					bool ret = canMove(elements,distance,DiagramSize.Width,false,false,true);
					if(ret)
					{
						foreach(Crainiate.ERM4.Element element in elements.Values)
						{
							if(element is Shape)
							{
                                PointF old = ((Shape)element).Location;
                                PointF newloc = new PointF(old.X, ((Shape)element).Location.Y - distance);
                                ((Shape)element).Location = newloc;
							}
						}
					}
					Resume();
					Refresh();
					return true;
				}
				else if(keyData == Keys.Down || keyData == (Keys.Back | Keys.Space | Keys.Shift))
				{
					if(keyData == (Keys.Back | Keys.Space | Keys.Shift)) distance = 1;
					Suspend();
					bool ret = canMove(elements,distance,DiagramSize.Height,false,false,false);
					if(ret)
					{
						foreach(Crainiate.ERM4.Element element in elements.Values)
						{
							if(element is Shape)
							{
                                PointF old = ((Shape)element).Location;
                                PointF newloc = new PointF(old.X, ((Shape)element).Location.Y + distance);
                                ((Shape)element).Location = newloc;
							}
						}
					}
					Resume();
					Refresh();
					return true;
				}
			}
			
			return base.ProcessCmdKey (ref msg, keyData);
		}
		#endregion

		#region Events
		/// <summary>
		/// An open balloon closes when the control loses focus or scrolls.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			if (balloonOld != null)
			{
				balloonOld.Close();
			}
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			if (balloonOld!=null)
			{
				balloonOld.Close();
			}
			base.OnScroll (se);
		}
        #endregion

        /// <summary>
        /// Empty handlers: connector and diagram notifications cause no change in this view.
        /// </summary>
        public void OnConnectorChanged(PrireNor.PM.BusinessEntities.EventArgs.ConnectingObjectEventArgs args)
        {
        }

        public void OnDiagramAdded(PrireNor.PM.BusinessEntities.EventArgs.DiagramEventArgs args)
        {
        }

        public void OnDiagramPropertiesChanged(PrireNor.PM.BusinessEntities.EventArgs.DiagramEventArgs args)
        {
        }

        public void OnDiagramRemoved(PrireNor.PM.BusinessEntities.EventArgs.DiagramEventArgs args)
        {
        }
	}
}
