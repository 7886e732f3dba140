/*
 * Keeps the flowchart canvas in step with model notifications about graphical elements being
 * added, moved, restyled, renamed, recoloured or removed. Every handler except the colour one
 * first checks that the event belongs to the diagram being edited and to the same subprocess
 * scope, then branches on the element's type to find the matching shape, connector, lane or
 * milestone. Before changing a shape in code, the handlers unhook the control's own change
 * handlers (size, location or text) and re-hook them afterwards, so the model's update does not
 * raise those handlers. The two private lookups at the end scan the element collection in order
 * and return the first match or null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Crainiate.ERM4;
using Crainiate.ERM4.Flowcharting;

using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;
using DataObject = PrireNor.PM.BPMN.DataObject;

namespace PrireNor.PM.UI.Controls
{
	public partial class DiagramFlowChart : Flowchart, IDiagramEvents, IElementEvents, IDiagramView
	{
		#region Event handlers

		/// <summary>
		/// Scope filter, repeated in most handlers. The event must carry the edited diagram's id. A
		/// top-level event (SubProcessId null) is ignored while a subprocess is open, and a
		/// subprocess event must name the open subprocess. Example: with subprocess S open, an
		/// event for the top-level diagram returns at the second test.
		/// </summary>
		public void OnElementAdded(GraphicalElementEventArgs args)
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

			// A new connector is added to the canvas first, then fetched back by id so its label
			// font and the model's formatting font can both be set to the default name font.
			if (args.GraphicalElement is ConnectingObject)
			{
				this.addBpmnElement(args.GraphicalElement);
				ConnectingShape connector = this.getConnector(
					((BPMNElement)args.GraphicalElement).Id);
				connector.Label.FontName = defaulNameFont;
				connector.BpmnConnectingObject.GraphicalProperties.Formatting.FontName =
					defaulNameFont;

				//Redibuja los conectores que salen de la forma inicial y los que llegan a la final
				// para que las líneas que se cruzan queden arregladas.
				if (connector != null)
				{
					// Only ends that are BaseShape have connector lists to reroute; other docked
					// elements are left as they are.
					if (connector.Start.Shape is BaseShape)
					{
						BaseShape shape = (BaseShape)connector.Start.Shape;
						foreach (ConnectingShape conn in shape.OutConnectors)
							conn.Route();
					}

					if (connector.End.Shape is BaseShape)
					{
						BaseShape shape = (BaseShape)connector.End.Shape;
						foreach (ConnectingShape conn in shape.InConnectors)
							conn.Route();
					}
				}
			}
			else if (args.GraphicalElement is Milestone)
			{
				// A milestone is not a standalone shape. It is inserted into its parent pool's
				// shape, so nothing happens unless that pool is on the canvas.
				Milestone milestone = args.GraphicalElement as Milestone;
				if (milestone == null)
				{
					return;
				}

				PoolShape poolShape = this[milestone.ParentPool.Id] as PoolShape;
				if (poolShape == null)
				{
					return;
				}
				// Adding a milestone can resize the pool, so onShapeSizeChanged is detached around
				// AddMilestone and drawing is suspended until the font, selection and tool state
				// are set.
				this.Suspend();
				poolShape.SizeChanged -=
					new Crainiate.ERM4.SizeChangedEventHandler(this.onShapeSizeChanged);

				poolShape.AddMilestone(milestone);
				poolShape.SizeChanged +=
					new Crainiate.ERM4.SizeChangedEventHandler(this.onShapeSizeChanged);


				poolShape.GetMilestoneShape(milestone.Id).Label.FontName = defaulNameFont;
				milestone.GraphicalProperties.Formatting.FontName =
					defaulNameFont;

				// All selections are cleared before the new milestone shape becomes the active
				// element. The aura tool is detached because the aura is attached only to
				// flow-object shapes.
				this.SelectElements(false);
				activeElement = poolShape.GetMilestoneShape(milestone.Id);

				aura.Shape = null;
				this.Resume();
				this.Invalidate();
			}
			else
			{
				// The factory may return null for an element type it has no shape for; then
				// nothing is drawn or selected, but the diagram size is still recalculated below.
				BaseShape shapeBase = ShapeFactory.Default.Create(args.GraphicalElement);
				if (shapeBase != null)
				{
					shapeBase.Label.FontName = this.defaulNameFont;
					shapeBase.BpmnElement.GraphicalProperties.Formatting.FontName =
						this.defaulNameFont;
					this.addShape(shapeBase);

					//Pone el elemento insertado como activo.
					this.SelectElements(false);
					this.activeElement = shapeBase;
					shapeBase.Selected = true;

					// Si se trata de un FlowObject, mostrar la herramienta Aura
					if (shapeBase is FlowObjectShape)
					{
						this.aura.Suspend();
						this.aura.Shape = shapeBase;
						this.aura.Visible = true;
						this.aura.ShowIcons = true;
						this.aura.Resume();
					}
					else
					{
						this.aura.Shape = null;
					}
				}
			}

			// Recalculated after every accepted addition, including the case where no shape was
			// created.
			this.changeDiagramSize(false);
		}
		public void OnElementContainerChanged(GraphicalElementEventArgs args)
		{
		}
		/// <summary>
		/// Copies the event's text formatting onto the labels of the matching shape. Each branch
		/// repaints its own shape and returns. The group branch falls through to the end, which
		/// does the same.
		/// </summary>
		public void OnElementFontChanged(GraphicalElementEventArgs args)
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

			// En caso de ser una line 
			if (args.GraphicalElement is ConnectingObject)
			{
				ConnectingShape connector = this.getConnector(((BPMNElement)args.GraphicalElement).Id);
				if (connector != null)
				{
					updatePropertiesTextLabel(connector.Label,
						args.GraphicalProperties.Formatting);
					connector.Invalidate();
					return;
				}
			}
			else if (args.GraphicalElement is FlowObject)
			{
				BaseShape shape = this[((BPMNElement)args.GraphicalElement).Id];
				if (shape != null)
				{
					updatePropertiesTextLabel(shape.TextLabel,
						args.GraphicalProperties.Formatting);
					updatePropertiesTextLabel(shape.OutLabel,
						args.GraphicalProperties.Formatting);

					shape.Invalidate();
					return;
				}
			}
			else if (args.GraphicalElement is Swimlane)
			{
				// Swimlane ids are resolved through GetSwimlane, so a pool, lane or milestone can
				// match. All three of its labels are restyled and the whole control is refreshed
				// rather than only the shape being invalidated.
				SwimlaneShape swimlaneShape = this.GetSwimlane(
					((BPMNElement)args.GraphicalElement).Id);
				if (swimlaneShape != null)
				{
					updatePropertiesTextLabel(swimlaneShape.Label,
						args.GraphicalProperties.Formatting);
					updatePropertiesTextLabel(swimlaneShape.TextLabel,
						args.GraphicalProperties.Formatting);
					updatePropertiesTextLabel(swimlaneShape.OutLabel,
						args.GraphicalProperties.Formatting);
					swimlaneShape.Invalidate();
					this.Refresh();
					return;
				}
			}
			else if (args.GraphicalElement is DataObject)
			{
				DataObjectShape dataObject = this[((BPMNElement)args.GraphicalElement).Id] as DataObjectShape;
				if (dataObject != null)
				{
					updatePropertiesTextLabel(dataObject.TextLabel,
						args.GraphicalProperties.Formatting);
					updatePropertiesTextLabel(dataObject.OutLabel,
						args.GraphicalProperties.Formatting);
					dataObject.Invalidate();
					return;
				}
			}
			else if (args.GraphicalElement is Annotation)
			{
				AnnotationShape annotation = this[((BPMNElement)args.GraphicalElement).Id] as AnnotationShape;
				if (annotation != null)
				{
					updatePropertiesTextLabel(annotation.TextLabel,
						args.GraphicalProperties.Formatting);
					updatePropertiesTextLabel(annotation.OutLabel,
						args.GraphicalProperties.Formatting);
					annotation.Invalidate();
					return;
				}
			}
			else if (args.GraphicalElement is Group)
			{
				GroupShape group = this[((BPMNElement)args.GraphicalElement).Id] as GroupShape;
				if (group != null)
				{
					updatePropertiesTextLabel(group.TextLabel,
						args.GraphicalProperties.Formatting);
					updatePropertiesTextLabel(group.OutLabel,
						args.GraphicalProperties.Formatting);
					group.Invalidate();
				}
			}
		}
		public void OnElementLocationChanged(GraphicalElementEventArgs args)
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

			// Lanes and milestones are not moved one by one. Their parent pool lays them out again
			// from the model, and only when the pool shape is found.
			if (args.GraphicalElement is Lane)
			{
				Lane graphicalLane = (Lane)args.GraphicalElement;
				if (graphicalLane.ParentPool != null)
				{
					PoolShape poolShape = this[graphicalLane.ParentPool.Id] as PoolShape;
					if (poolShape != null)
					{
						poolShape.UpdateLanes();
					}
				}
			}
			else if (args.GraphicalElement is Milestone)
			{
				Milestone milestone = (Milestone)args.GraphicalElement;
				if (milestone.ParentPool != null)
				{
					PoolShape poolShape = this[milestone.ParentPool.Id] as PoolShape;
					if (poolShape != null)
					{
						poolShape.UpdateMilestones();
					}
				}
			}
			else
			{
				// A shape is moved only when its coordinates differ from the event's. Example:
				// shape at (10, 20) with event X=10, Y=20 is left untouched.
				// onShapeLocationChanged is detached during the move so setting Location does not
				// raise that handler.
				BaseShape shapeModif = this[((BPMNElement)args.GraphicalElement).Id];
				if (shapeModif != null)
				{
					if (shapeModif.X != args.GraphicalProperties.X ||
						shapeModif.Y != args.GraphicalProperties.Y)
					{
						shapeModif.LocationChanged -=
							new Crainiate.ERM4.LocationChangedEventHandler(this.onShapeLocationChanged);
						shapeModif.Location = new PointF(args.GraphicalProperties.X,
							args.GraphicalProperties.Y);
						shapeModif.LocationChanged +=
							new Crainiate.ERM4.LocationChangedEventHandler(this.onShapeLocationChanged);
					}

				}
			}

			// Runs after every accepted location event, whichever branch was taken.
			this.changeDiagramSize(false);
		}
		/// <summary>
		/// Pushes name, text and property changes from the model to the canvas, then refreshes the
		/// whole control once for any event that passes the scope filter.
		/// </summary>
		public void OnElementPropertiesChanged(GraphicalElementEventArgs args)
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

			if (args.GraphicalElement is ConnectingObject)
			{
				ConnectingObject connectingObject = (ConnectingObject)args.GraphicalElement;
				ConnectingShape connector = this.getConnector(connectingObject.Id);
				// The label is rewritten only if the name differs. onElementTextChanged is
				// unhooked during the write so setting the text in code does not raise that
				// handler.
				if (connector != null && connector.Label.Text != connectingObject.Name)
				{
					connector.TextChanged -= onElementTextChanged;
					connector.Label.Text = connectingObject.Name;
					connector.TextChanged += onElementTextChanged;
					connector.Invalidate();
				}
			}
			else if (args.GraphicalElement is Lane)
			{
				Lane graphicalLane = (Lane)args.GraphicalElement;
				if (graphicalLane.ParentPool != null)
				{
					PoolShape poolShape = this[graphicalLane.ParentPool.Id] as PoolShape;
					if (poolShape != null)
					{
						poolShape.UpdateLaneProperties(graphicalLane);
						poolShape.Invalidate();
					}
				}
			}
			else if (args.GraphicalElement is Milestone)
			{
				Milestone milestone = (Milestone)args.GraphicalElement;
				if (milestone.ParentPool != null)
				{
					PoolShape poolShape = this[milestone.ParentPool.Id] as PoolShape;
					if (poolShape != null)
					{
						poolShape.UpdateMilestoneProperties(milestone);
						poolShape.Invalidate();
					}
				}
			}
			else if (args.GraphicalElement is IntermediateEvent &&
						((IntermediateEvent)args.GraphicalElement).IsAttached)
			{
				ConnectingEventShape connector = (ConnectingEventShape)this.getConnectorEvent(
					((BPMNElement)args.GraphicalElement).Id);
				if (connector != null)
				{
					//This line means:
					//Force the repainting of the event marker, using the current 
					// auxiliary label properties.
					connector.BpmnEvent = connector.BpmnEvent;
				}
			}
			else
			{
				// The shape's displayed text is taken from the model according to the element
				// kind. It is written only when it differs, through setShapeTextWithoutEvents.
				BaseShape shape = this[((BPMNElement)args.GraphicalElement).Id];
				if (shape != null)
				{
					if (shape.BpmnElement is FlowObject)
					{
						FlowObject flowElement = (FlowObject)args.GraphicalElement;
						if (shape.Text != flowElement.Name)
							this.setShapeTextWithoutEvents(shape, flowElement.Name);
					}
					else if (shape.BpmnElement is Group)
					{
						Group group = (Group)args.GraphicalElement;
						if (shape.Text != group.Name)
							this.setShapeTextWithoutEvents(shape, group.Name);
					}
					else if (shape.BpmnElement is DataObject)
					{
						DataObject dataElement = (DataObject)args.GraphicalElement;
						string text = dataElement.Name;
						// A data object with a non-empty state shows it in brackets. Example: Name
						// "Invoice", State "Paid" gives "Invoice [Paid]". A null or empty state
						// shows only the name.
						if (dataElement.State != null && dataElement.State != String.Empty)
						{
							text = string.Format("{0} [{1}]",
								text, dataElement.State);
						}
						if (shape.Text != text)
							this.setShapeTextWithoutEvents(shape, text);
					}
					else if (shape.BpmnElement is Annotation)
					{
						Annotation annotation = (Annotation)args.GraphicalElement;
						if (shape.Text != annotation.Text)
							this.setShapeTextWithoutEvents(shape, annotation.Text);
					}

					else if (shape.BpmnElement is Pool)
					{
						Pool pool = (Pool)args.GraphicalElement;
						if (shape.Text != pool.Name)
							this.setShapeTextWithoutEvents(shape, pool.Name);
					}

					// An expanded subprocess shape shows an image of its content. The image is
					// fetched again from the project manager after any property change, but only
					// when a manager is present.
					if (shape is SubProcessShape)
					{
						SubProcessShape subProc = (SubProcessShape)shape;
						if (subProc.Expanded && projectManager != null && shape.BpmnElement is SubProcess)
						{
							subProc.SubProcessImage = projectManager.GetProcessImage(
								this.editedDiagram.Id,
								(SubProcess)shape.BpmnElement);
						}
					}
					// Markers are set up again for every shape found, whichever kind it is.
					shape.SetUpMarkers();
				}
			}

			this.Refresh();
		}
		/// <summary>
		/// Removes the matching canvas element. Any in-place edit is stopped first and drawing is
		/// suspended during the removal. The active element is cleared in every case, not only when
		/// it was the removed one.
		/// </summary>
		public void OnElementRemoved(GraphicalElementEventArgs args)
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

			this.StopEdit();
			this.Suspend();
			if (args.GraphicalElement is ConnectingObject)
			{
				// Each loop below removes at most one entry and leaves the enumeration right after
				// Remove, so iteration never continues over the modified collection.
				foreach (ConnectingShape shape in this.Lines.Values)
				{
					if (shape.BpmnConnectingObject.Id.CompareTo(
						((BPMNElement)args.GraphicalElement).Id) == 0)
					{
						this.Lines.Remove(shape.Key);
						// After a connector is removed, the shape it ended on recomputes its
						// markers, but only when that end is docked to a BaseShape.
						if (!(shape.End.DockedElement is BaseShape))
							break;
						((BaseShape)shape.End.DockedElement).SetUpMarkers();
						break;
					}
				}
			}
			else if (args.GraphicalElement is Lane)
			{
				Lane graphicalLane = (Lane)args.GraphicalElement;
				if (graphicalLane.ParentPool != null)
				{
					PoolShape poolShape = this[graphicalLane.ParentPool.Id] as PoolShape;
					if (poolShape != null)
					{
						// Removing a lane resizes the pool, so onShapeSizeChanged is detached
						// around the call to keep that handler from firing.
						poolShape.SizeChanged -=
							new Crainiate.ERM4.SizeChangedEventHandler(this.onShapeSizeChanged);
						poolShape.RemoveLane(graphicalLane);
						poolShape.SizeChanged +=
							new Crainiate.ERM4.SizeChangedEventHandler(this.onShapeSizeChanged);
					}
				}
			}
			else if (args.GraphicalElement is Milestone)
			{
				Milestone milestone = (Milestone)args.GraphicalElement;
				if (milestone.ParentPool != null)
				{
					PoolShape poolShape = this[milestone.ParentPool.Id] as PoolShape;
					if (poolShape != null)
					{
						poolShape.SizeChanged -=
							new Crainiate.ERM4.SizeChangedEventHandler(this.onShapeSizeChanged);
						poolShape.RemoveMilestone(milestone);
						poolShape.SizeChanged +=
							new Crainiate.ERM4.SizeChangedEventHandler(this.onShapeSizeChanged);
					}
				}
			}
			else
			{
				foreach (BaseShape shape in this.Shapes.Values)
				{
					if (shape.BpmnElement.Id.CompareTo(
						((BPMNElement)args.GraphicalElement).Id) == 0)
					{
						this.Shapes.Remove(shape.Key);
						break;
					}
				}
			}
			this.activeElement = null;
			this.Resume();
			this.Refresh();
		}

		/// <summary>
		/// Copies background and border colours from the event to the matching element. It applies
		/// no scope filter and ignores a null event or element.
		/// </summary>
		public void OnElementColorChanged(GraphicalElementEventArgs args)
		{
			if (args != null && args.GraphicalElement != null)
			{
				if (args.GraphicalElement is FlowObject)
				{
					BaseShape shape = this[((BPMNElement)args.GraphicalElement).Id];
					if (shape != null)
					{
						shape.BackColor = args.GraphicalProperties.BackgroundColor;
						shape.BorderColor = args.GraphicalProperties.BorderColor;
					}
				}
				else if (args.GraphicalElement is ConnectingObject)
				{
					ConnectingShape shape = this.GetConnectingObject(((BPMNElement)args.GraphicalElement).Id);
					if (shape != null)
					{
						// Connector end markers are filled with the border colour as well, so
						// arrowheads match the line.
						shape.BorderColor = args.GraphicalProperties.BorderColor;
						if (shape.Start != null && shape.Start.Marker != null)
						{
							shape.Start.Marker.BorderColor = args.GraphicalProperties.BorderColor;
							shape.Start.Marker.BackColor = args.GraphicalProperties.BorderColor;
						}
						if (shape.End != null && shape.End.Marker != null)
						{
							shape.End.Marker.BorderColor = args.GraphicalProperties.BorderColor;
							shape.End.Marker.BackColor = args.GraphicalProperties.BorderColor;
						}

						if (shape is ConnectingEventShape)
						{
							// For an event connector, the detail marker takes the border colour
							// only when a model event is attached.
							IntermediateEvent evt = ((ConnectingEventShape)shape).BpmnEvent;
							if (evt != null)
							{
								((ConnectingEventShape)shape).EventDetailMarker.BorderColor =
									args.GraphicalProperties.BorderColor;
							}
						}
					}
				}
				else if (args.GraphicalElement is Artifact)
				{
					ArtifactShape shape = this.GetArtifact(((BPMNElement)args.GraphicalElement).Id);
					if (shape != null)
					{
						shape.BackColor = args.GraphicalProperties.BackgroundColor;
						shape.BorderColor = args.GraphicalProperties.BorderColor;
					}
				}
				else if (args.GraphicalElement is Swimlane)
				{
					SwimlaneShape shape = GetSwimlane(((BPMNElement)args.GraphicalElement).Id);
					// Only pools are recoloured here. A lane or milestone id resolves through
					// GetSwimlane to a LaneShape or MilestoneShape, which fails this test, so
					// nothing changes for it.
					if (shape != null && shape is PoolShape)
					{
						shape.BackColor = args.GraphicalProperties.BackgroundColor;
						shape.BorderColor = args.GraphicalProperties.BorderColor;
						// Recolouring a pool also paints each of its milestone and lane shapes
						// with the same colours. Children whose shapes cannot be found are
						// skipped.
						if (args.GraphicalElement is Pool)
						{
							Pool pool = args.GraphicalElement as Pool;
							if (pool != null)
							{
								MilestoneShape milestoneShape;
								foreach (Milestone milestone in pool.Milestones)
								{
									milestoneShape = GetMilestone(milestone.Id, (PoolShape)shape);
									if (milestoneShape != null)
									{
										milestoneShape.BackColor = args.GraphicalProperties.BackgroundColor;
										milestoneShape.BorderColor = args.GraphicalProperties.BorderColor;
									}
								}

								LaneShape laneShape;
								foreach (Lane lane in pool.Lanes)
								{
									laneShape = GetLane(lane.Id, (PoolShape)shape);
									if (laneShape != null)
									{
										laneShape.BackColor = args.GraphicalProperties.BackgroundColor;
										laneShape.BorderColor = args.GraphicalProperties.BorderColor;
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Linear scan of every canvas element. It returns the first connecting shape whose model
		/// object id equals the given id with ==, or null when there is none.
		/// </summary>
		private ConnectingShape GetConnectingObject(PrireNor.PM.BPMN.Object id)
		{
			foreach (Element element in Elements)
			{
				if (element is ConnectingShape &&
					((ConnectingShape)element).BpmnConnectingObject.Id == id)
					return element as ConnectingShape;
			}
			return null;
		}

		/// <summary>
		/// Searches pools and the lanes and milestones inside them, comparing ids by their string
		/// form. Each pool is checked before its lanes, and its lanes before its milestones. The
		/// first match is returned, or null if no pool contains the id.
		/// </summary>
		private SwimlaneShape GetSwimlane(PrireNor.PM.BPMN.Object id)
		{
			PoolShape poolShape;
			foreach (Element element in Elements)
			{
				if (element is PoolShape)
				{
					poolShape = (PoolShape)element;
					if (poolShape != null)
					{
						if (poolShape.BpmnElement.Id.ToString().CompareTo(id.ToString()) == 0)
						{
							return poolShape;
						}
						foreach (LaneShape actualLane in poolShape.Lanes)
						{
							if (actualLane.BpmnElement.Id.ToString().CompareTo(id.ToString()) == 0)
							{
								return actualLane;
							}
						}
						foreach (MilestoneShape actualMilestone in poolShape.Milestones)
						{
							if (actualMilestone.BpmnElement.Id.ToString().CompareTo(id.ToString()) == 0)
							{
								return actualMilestone;
							}
						}
					}
				}
			}
			return null;
		}
	}
}
