/*
 * Handles colour resets, selection, picture export and diagram loading for the flowchart control,
 * and drag and drop of shapes and connectors onto it. A drag can start from an aura icon, which
 * sets DraggingFromAura and runs DoDragDrop with a new shape. OnDragEnter cancels drops the
 * current editing context does not allow. OnDragOver draws a centred preview clone and highlights
 * the shapes it would connect to or align with. OnDragDrop repeats those checks on the real
 * element and asks OnAddingElement handlers to create the BPMN element. It then connects the
 * created shape to the selected one, or hands the connector it was dropped on to the handlers. All
 * of this works on editedDiagram, editedSubProcess, the aura and the current selection.
 */
using System;
using System.Collections.Generic;
using Crainiate.ERM4;
using Crainiate.ERM4.Flowcharting;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.BusinessLogic;
using System.Collections;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.UI.Logic;
using PrireNor.PM.BusinessEntities.Actions;
using PrireNor.PM.UI.Aura;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;
using Bitmap = System.Drawing.Bitmap;
using Image = System.Drawing.Image;
using Element = Crainiate.ERM4.Element;
using PrireNor.PM.Persistence;
using PrireNor.PM.Util;
using DevComponents.DotNetBar;
using Port = PrireNor.PM.UI.Shapes.Port;

namespace PrireNor.PM.UI.Controls
{
    public partial class DiagramFlowChart : Flowchart, IDiagramEvents, IElementEvents, IDiagramView
    {
        /// <summary>
        /// Resets the fill and border of every selected shape and connector to the defaults of its
        /// BPMN element. The updates run between Suspend and Resume, so the diagram is refreshed
        /// once at the end rather than for each element.
        /// </summary>
        public void RestoreDefaultColors()
        {
            Crainiate.ERM4.Elements elements = SelectedElements();
            Suspend();
            foreach (Crainiate.ERM4.Element element in elements.Values)
            {
                if (element is BaseShape)
                {
                    BaseShape shape = element as BaseShape;
                    if (shape != null)
                    {
                        // A shape takes its default background and border colours from its own
                        // BPMN element.
                        changeColor(shape.BpmnElement.DefaultGraphicalProperties.BackgroundColor, shape.BpmnElement.DefaultGraphicalProperties.BorderColor, element);
                    }
                    /* Check to see if the shape belongs to an ConnectingEventShape instance because
                     * these objects need to have its own border color taken from its BpmnConnectingObject
                     * instance. */
                    List<ConnectingEventShape> connectingEvents = getConnectingEventShapeByShape(shape.BpmnElement.Id);
                    // Connecting event shapes tied to this shape's element id get both colours
                    // from their connecting object. The border is set directly and then set again
                    // through changeColor.
                    foreach (ConnectingEventShape connectingEvent in connectingEvents)
                    {
                        connectingEvent.BorderColor = connectingEvent.BpmnConnectingObject.DefaultGraphicalProperties.BorderColor;
                        changeColor(connectingEvent.BpmnConnectingObject.DefaultGraphicalProperties.BackgroundColor, connectingEvent.BpmnConnectingObject.DefaultGraphicalProperties.BorderColor, connectingEvent);
                    }
                }
                else if (element is ConnectingShape)
                {
                    // Connectors take their defaults from their BPMN connecting object instead of
                    // from a BPMN element.
                    ConnectingShape connector = ((ConnectingShape)(element));
                    changeColor(connector.BpmnConnectingObject.DefaultGraphicalProperties.BackgroundColor, connector.BpmnConnectingObject.DefaultGraphicalProperties.BorderColor, element);
                }
            }
            Resume();
            Refresh();
        }

        /// <summary>
        /// The base selection is reset with SelectElements(false) before the one element is
        /// selected, and the aura is detached from any shape.
        /// </summary>
        public void SelectElement(GraphicalElement element)
        {
            base.SelectElements(false);
            selectElement(element);
            aura.Shape = null;
        }

        /// <summary>
        /// Same as SelectElement but for a list. An empty list leaves nothing selected and the aura
        /// hidden.
        /// </summary>
        public void SelectElements(List<GraphicalElement> elements)
        {
            base.SelectElements(false);
            aura.Shape = null;
            foreach (GraphicalElement element in elements)
            {
                selectElement(element);
            }
        }

        /// <summary>
        /// With usePrireNorLogo set, the diagram is exported to memory, cropped to its drawn
        /// content with a margin, and placed on a white canvas with the logo in the lower right
        /// corner. Without it, the base export writes straight to the stream.
        /// </summary>
        protected override void ExportToPicture(Stream stream, ImageFormat format)
        {
            if (usePrireNorLogo)
            {
                MemoryStream memStream = new MemoryStream();
                // ClipExport is turned off for this one export and then put back, so the global
                // setting is unchanged for later exports.
                bool oldClipExport = Crainiate.ERM4.Component.Instance.ClipExport;
                Crainiate.ERM4.Component.Instance.ClipExport = false;
                base.ExportToPicture(memStream, format);
                Crainiate.ERM4.Component.Instance.ClipExport = oldClipExport;
                Image diagramImage = new Bitmap(memStream);

                // The render list is rebuilt over the whole diagram area so that GetBounds gives
                // the box around everything drawn.
                CreateRenderList(new RectangleF(0, 0, DiagramSize.Width, DiagramSize.Height), true);
                Rectangle rectDimension = Rectangle.Round(RenderList.GetBounds());
                // The content box gets a 20-pixel margin on every side. Its corner is then kept
                // from going below -20 on either axis, and 50 more pixels are added at the bottom.
                // For example, bounds of (100, 50, 400, 300) become (80, 30, 440, 340) and then
                // 440 by 390.
                rectDimension.Inflate(20, 20);

                if (rectDimension.X < -20)
                {
                    rectDimension.X = -20;
                }
                if (rectDimension.Y < -20)
                {
                    rectDimension.Y = -20;
                }
                rectDimension.Height += 50;

                Bitmap margenAndDiagramImage = new Bitmap(rectDimension.Width, rectDimension.Height);
                // A new bitmap has no resolution under Mono (the screen's, 96 dpi, on Windows); it
                // takes the exported picture's, or 96 where that has none (a BMP read back), and
                // the logo is matched to it below.
                float dpi = diagramImage.HorizontalResolution > 0 ? diagramImage.HorizontalResolution : 96;
                margenAndDiagramImage.SetResolution(dpi, dpi);
                Graphics gmenv = Graphics.FromImage(margenAndDiagramImage);
                // Drawing at the negated corner moves the point at the content box's corner to the
                // bitmap's origin, which crops away the empty space above and to the left.
                gmenv.DrawImage(diagramImage, -rectDimension.X, -rectDimension.Y);
                gmenv.Dispose();
                gmenv = null;
                diagramImage.Dispose();
                diagramImage = margenAndDiagramImage;

                // The logo is given the diagram's resolution before it is drawn, so both images
                // use the same dpi.
                Bitmap logo = PrireNor.PM.Resources.UI.Images.PoweredByRalviLix;

                logo.SetResolution(diagramImage.HorizontalResolution, diagramImage.VerticalResolution);

                // The final canvas is at least 500 wide and at least 200 tall, with room for the
                // logo below the diagram. For example, a 440 by 390 diagram with a 150 by 40 logo
                // gives a 500 by 430 canvas and puts the logo at (330, 380).
                int finalHeight = diagramImage.Height + logo.Height;
                Size sizeImage = new Size(diagramImage.Width > 500 ? diagramImage.Width : 500,
                    finalHeight > 200 ? finalHeight : 200);

                Image poweredBy = new Bitmap(sizeImage.Width, sizeImage.Height);
                Point locationLogo = new Point(poweredBy.Width - logo.Width - 20,
                    poweredBy.Height - logo.Height - 10);

                gmenv = Graphics.FromImage(poweredBy);
                gmenv.SmoothingMode = SmoothingMode.AntiAlias;
                gmenv.Clear(Color.White);

                gmenv.DrawImage(diagramImage, new Point(0, 0));
                // The logo is drawn at its pixel size through the watermark image attributes, 20
                // pixels from the right edge and 10 pixels from the bottom.
                gmenv.DrawImage(logo,
                    new Rectangle(locationLogo, logo.Size), 0, 0, logo.Width, logo.Height, GraphicsUnit.Pixel,
                    GetWaterMarkAttributes());
                poweredBy.Save(stream, format);
            }
            else
            {
                base.ExportToPicture(stream, format);
            }
        }

        /// <summary>
        /// Builds shapes from the edited diagram, or from the edited subprocess when there is one,
        /// and then updates the diagram size. The size update runs even when no diagram is being
        /// edited.
        /// </summary>
        protected virtual void LoadDiagram()
        {
            if (editedDiagram != null)
            {
                if (editedSubProcess != null)
                {
                    // For a subprocess, groups are added first. Its graphical elements are then
                    // added in the order set by GraphicalElementComparer, and this branch does not
                    // re-route connectors.
                    foreach (Group group in editedSubProcess.Groups)
                    {
                        addBpmnElement(group);
                    }
                    editedSubProcess.GraphicalElements.Sort(new GraphicalElementComparer());
                    foreach (GraphicalElement element in editedSubProcess.GraphicalElements)
                    {
                        addBpmnElement(element);
                    }
                }
                else
                {
                    foreach (Group group in editedDiagram.Groups)
                    {
                        addBpmnElement(group);
                    }
                    // The main pool gets no shape of its own, but its process elements are still
                    // added. Only non-connector elements are added on this first pass over the
                    // pools.
                    foreach (Pool pool in editedDiagram.Pools)
                    {
                        if (!pool.MainPool)
                        {
                            addBpmnElement(pool);
                        }
                        foreach (GraphicalElement element in pool.ProcessRef.GraphicalElements)
                        {
                            if (!(element is ConnectingObject))
                            {
                                addBpmnElement(element);
                            }
                        }
                    }
                    // Connecting objects are added on a second pass, after the other elements of
                    // every pool. A connector whose ends are in different pools is therefore added
                    // after both of its ends.
                    foreach (Pool pool in editedDiagram.Pools)
                    {
                        foreach (GraphicalElement element in pool.ProcessRef.GraphicalElements)
                        {
                            if (element is ConnectingObject)
                            {
                                addBpmnElement(element);
                            }
                        }
                    }
                    /* Once all objects are added the connecting lines are adjusted and routed again.
                     * When you assign a collection of route points to a connector its start and end
                     * lines are resized to match the points. When you change the roiute points of a 
                     * connector these need to be updated in the BPMN element.
                     */
                    foreach (ConnectingShape connector in Lines.Values)
                    {
                        // The invalid handler is detached while stored points are restored and the
                        // connector is re-routed. The reload's own changes then do not reach
                        // onConnectorInvalid, and reattaching the handler keeps later user edits
                        // flowing to it.
                        connector.ElementInvalid -= onConnectorInvalid;
                        connector.SetRoutePoints(new ArrayList(connector.BpmnConnectingObject.Points));
                        connector.Route();
                        connector.ElementInvalid += onConnectorInvalid;
                    }
                }
            }
            changeDiagramSize(true);
        }

        /// <summary>
        /// A BPMN element icon starts a copy drag of a new shape of that icon's type. A browse icon
        /// shows the value of the aura's action for the aura's shape.
        /// </summary>
        protected virtual void OnAuraIconMouseDown(AuraIcon icon)
        {
            if (aura.Shape != null && icon is BpmnElementAuraIcon)
            {
                // The aura is detached before the drag starts. The selected shape is still what
                // OnDragOver and OnDragDrop use as the source of a new connection.
                aura.Shape = null;

                try
                {
                    GraphicalElementDescriptor elementType = ((BpmnElementAuraIcon)icon).BpmnElementType;
                    BaseShape newShape = ShapeFactory.Default.Create(elementType);
                    // DraggingFromAura is set before DoDragDrop, which does not return until the
                    // drop ends. The drag and drop handlers can therefore see that the drag came
                    // from the aura.
                    DraggingFromAura = true;
                    DoDragDrop(newShape, DragDropEffects.Copy);
                }
                catch (Exception ex)
                {
                    // A failure to create the shape or start the drag is only written to the
                    // trace, and the mouse down has no other effect.
                    Trace.WriteLine(ex.Message);
                }
            }
            else if (aura.Shape != null && icon is BrowseAuraIcon)
            {
                PrireNor.PM.BusinessEntities.Actions.Action action = aura.Action;
                showActionValue(aura.Shape, action);
            }
        }

        /// <summary>
        /// Closes the previous balloon and then hides the aura and its icons before any base
        /// handling of the click can show them again. Suspend and Resume make the aura update once.
        /// </summary>
        protected override void OnDiagramMouseDown(MouseEventArgs e)
        {
            if (balloonOld != null)
            {
                balloonOld.Close();
            }
            base.OnDiagramMouseDown(e);
            aura.Suspend();
            aura.ShowIcons = false;
            aura.Visible = false;
            aura.Resume();
        }


        protected override void OnDiagramMouseUp(MouseEventArgs e)
        {
            // The click point is stored in diagram coordinates before base handling, for later use
            // by other code such as the context menu actions.
            lastClickedPoint = PointToDiagram(e);
            base.OnDiagramMouseUp(e);
            if (e.Button == MouseButtons.Right &&
                mode == Modes.Diagram &&
                editedDiagram != null)
            {
                // The diagram context menu is shown only for a right click in Diagram mode while a
                // diagram is being edited.
                menuManager.ShowContextMenu(this, editedDiagram);
            }
            activeElement = null;
            Refresh();
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // The dragged element is cast to both kinds before OnDragLeave is raised. Everything
            // after that uses these locals.
            BaseShape baseElement = DragElement as BaseShape;
            ConnectingShape connectingElement = DragElement as ConnectingShape;
            OnDragLeave(EventArgs.Empty);

            if (editedDiagram != null)
            {
                GraphicalProperties gprops = new GraphicalProperties();
                GraphicalElementEventArgs elementEventArgs = new GraphicalElementEventArgs();

                // Drop coordinates are in screen space. They are turned into client coordinates
                // for hit testing and then into diagram coordinates for placement.
                Point clientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
                PointF realPoint = PointToDiagram(clientPoint.X, clientPoint.Y);

                // A drop beyond MaxDiagramSize on either axis is ignored without a message.
                if (realPoint.X > MaxDiagramSize || realPoint.Y > MaxDiagramSize)
                    return;

                if (baseElement != null)
                {
                    // The drop point is moved by half the shape size, so the shape is centred on
                    // the cursor. For example, a 100 by 60 shape dropped at (300, 200) gets its
                    // corner at (250, 170). The pool and the lane or milestone place are found
                    // from the cursor itself, as the drag preview does.
                    PointF dropPoint = realPoint;
                    realPoint.X -= baseElement.Width / 2;
                    realPoint.Y -= baseElement.Height / 2;

                    // The shape must also fit completely. For example, a shape 100 wide is refused
                    // when its corner X is more than MaxDiagramSize minus 100.
                    if (realPoint.X > MaxDiagramSize - baseElement.Width ||
                        realPoint.Y > MaxDiagramSize - baseElement.Height)
                    {
                        return;
                    }

                    baseElement.Location = realPoint;
                    // The element under the cursor decides two cases: connecting to an existing
                    // flow object during an aura drag, and splitting a connector.
                    Element element = ElementFromPoint(clientPoint.X, clientPoint.Y);

                    // An aura drag released on an existing flow object creates no new shape. The
                    // first selected BaseShape is connected to that target instead.
                    if (DraggingFromAura && element is FlowObjectShape)
                    {
                        BaseShape shape = null;

                        // Find selected element
                        foreach (Shape selectedShape in SelectedShapes().Values)
                        {
                            if (selectedShape is BaseShape)
                            {
                                shape = (BaseShape)selectedShape;
                                break;
                            }
                        }

                        if (shape != null)
                        {
                            ConnectingObjectType type = ConnectingObjectType.Sequence;
                            FlowObjectShape target = (FlowObjectShape)element;

                            Pool sourcePool = editedDiagram.GetParentPool(shape.BpmnElement.Id);
                            Pool targetPool = editedDiagram.GetParentPool(target.BpmnElement.Id);

                            // Shapes in two different pools are joined by a message flow. Shapes
                            // in the same pool, or where either shape has no pool, are joined by a
                            // sequence flow. existConnector prevents a duplicate of the same type.
                            if (sourcePool != null && targetPool != null &&
                                sourcePool.Id.CompareTo(targetPool.Id) != 0)
                            {
                                type = ConnectingObjectType.MessageFlow;
                            }
                            if (!existConnector(shape, target, type))
                            {
                                addConnectorElement(shape, target, type);
                            }
                        }
                    }
                    else
                    {
                        // The pool is found from the cursor point rather than the shape's corner,
                        // as the preview does.
                        PoolShape poolShape = getPoolFromLocation(dropPoint);
                        if (poolShape == null)
                        {
                            // Outside any pool, lanes and milestones are always refused. Other
                            // shapes are refused only at the top level of a single-process
                            // diagram, so inside a subprocess they may be dropped anywhere.
                            if (baseElement is LaneShape)
                            {
                                MessageBoxPrireNor.Show(Resources.UI.Messages.DropLaneInPoolWarning, Resources.UI.Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            if (baseElement is MilestoneShape)
                            {
                                MessageBoxPrireNor.Show(Resources.UI.Messages.DropMilestoneInPoolWarning, Resources.UI.Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            if (editedSubProcess == null && editedDiagram.OnlyOneProcess)
                            {
                                MessageBoxPrireNor.Show(Resources.UI.Messages.DropElementInPoolWarning, Resources.UI.Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else if (editedDiagram.OnlyOneProcess && (!(baseElement is LaneShape)))
                        {
                            // The shape is already centred on the drop point.
                            RectangleF elementBounds = baseElement.Rectangle;

                            // In single-process mode the whole centred shape must fit inside the
                            // pool rectangle. A partial overlap warns and cancels the drop. Lanes
                            // are exempt from this check.
                            if (!poolShape.Rectangle.Contains(elementBounds))
                            {
                                MessageBoxPrireNor.Show(Resources.UI.Messages.DropElementInPoolWarning, Resources.UI.Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                        RenderList rList = new RenderList();
                        rList.AddRange(Elements);
                        RectangleF rect1 = rList.GetBounds();
                        // limitsRectangle runs from the origin to the bottom-right corner of all
                        // existing elements. For example, content bounds of (40, 60, 900, 700)
                        // give a box of 940 by 760.
                        RectangleF limitsRectangle = new RectangleF(new PointF(0, 0), new SizeF(new PointF(rect1.X + rect1.Width, rect1.Y + rect1.Height)));

                        if (baseElement is LaneShape)
                        {
                            // A new lane is refused when the content is already too tall to fit
                            // one more lane of this height within MaxDiagramSize.
                            if (limitsRectangle.Height > MaxDiagramSize - baseElement.Height)
                                return;

                            locateLane((LaneShape)baseElement, dropPoint);
                            // After locateLane places the lane, its X is fixed at 50 and its Y is
                            // made relative to the pool. For example, a lane at Y 320 in a pool at
                            // Y 200 is stored at 120. poolShape cannot be null here, because lanes
                            // outside a pool have already returned.
                            baseElement.X = 50;
                            baseElement.Y = baseElement.Y - poolShape.Y;
                        }
                        else if (baseElement is MilestoneShape)
                        {
                            // The width limit applies only when the pool already has milestones.
                            // The first milestone is always accepted.
                            if (poolShape.BpmnElement is Pool &&
                                    ((Pool)poolShape.BpmnElement).Milestones.Count > 0 &&
                                    limitsRectangle.Width > MaxDiagramSize - baseElement.Width)
                                return;

                            locateMilestone((MilestoneShape)baseElement, dropPoint);
                            // A milestone's X is made relative to its pool and its Y is set to the
                            // top of the pool.
                            baseElement.X = baseElement.X - poolShape.X;
                            baseElement.Y = 0;
                        }
                        else
                        {
                            // Other shapes have their location clamped to zero or above, so a drop
                            // near the top or left edge still places the whole shape on the
                            // canvas.
                            if (baseElement.X < 0)
                            {
                                baseElement.X = 0;
                            }
                            if (baseElement.Y < 0)
                            {
                                baseElement.Y = 0;
                            }
                        }

                        BaseShape targetShape = null;

                        // For an aura drop on empty space, the first selected BaseShape is the
                        // shape the new one will be connected from. The new shape is aligned to it
                        // before it is added.
                        if (DraggingFromAura)
                        {
                            foreach (Shape selectedShape in SelectedShapes().Values)
                            {
                                if (selectedShape is BaseShape)
                                {
                                    targetShape = (BaseShape)selectedShape;
                                    DoSmartAlign(baseElement, targetShape);
                                    break;
                                }
                            }
                        }

                        // Flow objects other than start and end events can be dropped onto a
                        // connector, or onto one of its ports, that is docked at both ends.
                        if (baseElement.BpmnElement is FlowObject &&
                            !(baseElement.BpmnElement is StartEvent) &&
                            !(baseElement.BpmnElement is EndEvent))
                        {
                            ConnectingShape connector = null;

                            if (element is ConnectingShape)
                            {
                                connector = (ConnectingShape)element;
                            }
                            else if (element is Port)
                            {
                                connector = ((Port)element).Parent as ConnectingShape;
                            }

                            if (connector != null)
                            {
                                if (connector.Start.Docked &&
                                    connector.End.Docked)
                                {
                                    bool shapeFound = false;
                                    RectangleF bounds = connector.Rectangle;
                                    RectangleF shapeBounds = baseElement.Rectangle;

                                    // The shape must lie inside the connector's box with more than
                                    // a 10-pixel margin on both sides along at least one axis. For
                                    // example, with the connector at X 100 to 400 and the shape at
                                    // X 150 with width 80, 100 is under 300, 150 is over 110 and
                                    // 230 is under 390, so the check passes.
                                    if (shapeBounds.Width + 20 < bounds.Width &&
                                        shapeBounds.X > bounds.X + 10 &&
                                        shapeBounds.Right < bounds.Right - 10)
                                    {
                                        shapeFound = true;
                                    }
                                    if (shapeBounds.Height + 20 < bounds.Height &&
                                        shapeBounds.Y > bounds.Y + 10 &&
                                        shapeBounds.Bottom < bounds.Bottom - 10)
                                    {
                                        shapeFound = true;
                                    }

                                    if (shapeFound)
                                    {
                                        DoSmartAlign(baseElement, connector.Start.DockedElement as BaseShape);
                                        DoSmartAlign(baseElement, connector.End.DockedElement as BaseShape);

                                        // The shape is aligned to both docked ends, and the
                                        // connector's id is passed to the add handlers as
                                        // StartElementId.
                                        elementEventArgs.StartElementId = connector.BpmnConnectingObject.Id;
                                    }
                                }
                            }
                        }

                        gprops = baseElement.GraphicalProperties;
                        elementEventArgs.DiagramId = editedDiagram.Id;
                        elementEventArgs.ElementType = baseElement.BpmnElementType;
                        elementEventArgs.GraphicalProperties = gprops;

                        // SubProcessId and NewContainerId are set only when there is a subprocess
                        // or a pool under the cursor. Otherwise they keep their defaults.
                        if (editedSubProcess != null)
                            elementEventArgs.SubProcessId = editedSubProcess.Id;

                        if (poolShape != null)
                            elementEventArgs.NewContainerId = poolShape.BpmnElement.Id;

                        Suspend();
                        // The handlers create the element and report it back through
                        // elementEventArgs.GraphicalElement. When that is still null afterwards,
                        // the drop ends without connecting or editing.
                        OnAddingElement(elementEventArgs);
                        Resume();
                        Refresh();

                        if (elementEventArgs.GraphicalElement != null)
                        {
                            // The new shape is found through the control's indexer by the created
                            // element's id. That lookup depends on the handlers having added the
                            // shape during OnAddingElement.
                            BaseShape shape = this[elementEventArgs.GraphicalElement.Id] as BaseShape;

                            if (shape != null)
                            {
                                if (targetShape != null)
                                {
                                    // After an aura drop, flow objects are joined to the source
                                    // shape by a sequence or message flow, using the same pool
                                    // rule as above. Data objects and annotations are joined by an
                                    // association. Other element types get no connector.
                                    if (elementEventArgs.GraphicalElement is FlowObject)
                                    {
                                        ConnectingObjectType type = ConnectingObjectType.Sequence;
                                        Pool sourcePool = editedDiagram.GetParentPool(targetShape.BpmnElement.Id);
                                        Pool targetPool = editedDiagram.GetParentPool(shape.BpmnElement.Id);

                                        if (sourcePool != null && targetPool != null &&
                                            sourcePool.Id.CompareTo(targetPool.Id) != 0)
                                        {
                                            type = ConnectingObjectType.MessageFlow;
                                        }
                                        if (!existConnector(targetShape, shape, type))
                                        {
                                            addConnectorElement(targetShape, shape, type);
                                        }
                                    }
                                    else if (elementEventArgs.GraphicalElement is PrireNor.PM.BPMN.DataObject ||
                                             elementEventArgs.GraphicalElement is Annotation)
                                    {
                                        if (!existConnector(targetShape, shape, ConnectingObjectType.Association))
                                        {
                                            addConnectorElement(targetShape, shape, ConnectingObjectType.Association);
                                        }
                                    }
                                }

                                // Any open edit is stopped. The new shape is then double-clicked
                                // when its label has text, or when it is an annotation or data
                                // object whose label text is not null, even if that text is empty.
                                StopEdit();
                                if (shape.TextLabel != null &&
                                    shape.TextLabel.Text != null &&
                                    (shape.TextLabel.Text.Length > 0 ||
                                     shape is AnnotationShape ||
                                     shape is DataObjectShape))
                                {
                                    OnElementDoubleClick(shape);
                                }
                            }
                        }
                    }
                }
                else if (connectingElement != null)
                {
                    // In single-process mode a connector dropped outside every pool warns and is
                    // not added.
                    if (editedDiagram.OnlyOneProcess)
                    {
                        PoolShape poolShape = getPoolFromLocation(realPoint);
                        if (poolShape == null)
                        {
                            MessageBoxPrireNor.Show(Resources.UI.Messages.DropElementInPoolWarning, Resources.UI.Messages.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    // A connector dropped on the canvas starts at the cursor and ends 50 right and
                    // 40 down. For example, a drop at (200, 100) gives an end point of (250, 140).
                    PointF endPoint = new PointF(realPoint.X + 50, realPoint.Y + 40);

                    addConnectorElement(realPoint, endPoint, connectingElement.BpmnConnectingObjectType);
                }
                // Reached only when a diagram is edited and no check above returned early.
                DraggingFromAura = false;
            }
        }

        /// <summary>
        /// Raises OnDragLeave to cancel a drag that the current editing context does not allow.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            BaseShape baseElement = DragElement as BaseShape;
            ConnectingShape connectingElement = DragElement as ConnectingShape;

            if (baseElement != null)
            {
                // Pools, lanes and milestones cannot enter a subprocess. Pools also cannot enter a
                // single-process diagram.
                if (editedSubProcess != null &&
                    (baseElement is PoolShape || baseElement is LaneShape || baseElement is MilestoneShape))
                {
                    OnDragLeave(EventArgs.Empty);
                }
                else if (editedDiagram.OnlyOneProcess &&
                    (baseElement is PoolShape))
                {
                    OnDragLeave(EventArgs.Empty);
                }
            }
            else if (connectingElement != null)
            {
                // Message flows are refused inside a subprocess and in single-process diagrams.
                if (editedSubProcess != null &&
                    connectingElement.BpmnConnectingObjectType == ConnectingObjectType.MessageFlow)
                {
                    OnDragLeave(EventArgs.Empty);
                }
                else if (editedDiagram.OnlyOneProcess &&
                    connectingElement.BpmnConnectingObjectType == ConnectingObjectType.MessageFlow)
                {
                    OnDragLeave(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Draws the drag preview. Lanes and milestones are placed by locateLane and
        /// locateMilestone at the cursor. Other shapes are centred on it with the related shapes
        /// highlighted. Only the non-shape case reaches the base handler.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if (DragElement is LaneShape)
            {
                // Each preview is drawn from a clone, so the location changes made on every
                // drag-over event leave the dragged template unchanged.
                LaneShape laneShape = (LaneShape)((LaneShape)DragElement).Clone();
                Point clientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
                locateLane(laneShape, PointToDiagram(clientPoint.X, clientPoint.Y));
                renderActionShape(laneShape);
            }
            else if (DragElement is MilestoneShape)
            {
                MilestoneShape milestoneShape = (MilestoneShape)((MilestoneShape)DragElement).Clone();
                Point clientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
                locateMilestone(milestoneShape, PointToDiagram(clientPoint.X, clientPoint.Y));
                renderActionShape(milestoneShape);
            }
            else if (DragElement is BaseShape)
            {
                BaseShape baseElement = (BaseShape)((BaseShape)DragElement).Clone();
                Point clientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
                PointF realPoint = PointToDiagram(clientPoint.X, clientPoint.Y);

                // The shape is centred on the cursor in the same way as in OnDragDrop, so the
                // preview matches where the drop will place it.
                realPoint.X -= baseElement.Width / 2;
                realPoint.Y -= baseElement.Height / 2;

                baseElement.Location = realPoint;

                Element element = ElementFromPoint(clientPoint.X, clientPoint.Y);

                if (element is Port)
                {
                    // A port under the cursor stands for its parent, so hovering over a
                    // connector's port still counts as hovering over the connector.
                    element = ((Port)element).Parent as Element;
                }

                BaseShape targetShape = null;
                List<Element> selectedElements = new List<Element>();

                if (DraggingFromAura)
                {
                    // Find selected element
                    foreach (Shape selectedShape in SelectedShapes().Values)
                    {
                        if (selectedShape is BaseShape)
                        {
                            targetShape = (BaseShape)selectedShape;
                            break;
                        }
                    }

                    if (targetShape != null)
                    {
                        // During an aura drag over a flow object, both the source and the target
                        // are highlighted. Otherwise the source is highlighted only when
                        // DoSmartAlign reports an alignment with it.
                        if (element is FlowObjectShape)
                        {
                            selectedElements.Add(targetShape);
                            selectedElements.Add(element);
                        }
                        else if (DoSmartAlign(baseElement, targetShape))
                        {
                            selectedElements.Add(targetShape);
                        }
                    }
                }

                if (baseElement is FlowObjectShape &&
                    element is ConnectingShape)
                {
                    ConnectingShape connector = (ConnectingShape)element;

                    // The preview marks a connector for insertion only when it is a sequence flow
                    // docked at both ends and the shape is not a start or end event.
                    if (connector.BpmnConnectingObjectType == ConnectingObjectType.Sequence &&
                        connector.Start.Docked &&
                        connector.End.Docked &&
                        !(baseElement.BpmnElement is StartEvent) &&
                        !(baseElement.BpmnElement is EndEvent))
                    {
                        bool shapeFound = false;
                        // Here bounds is the dragged shape and shapeBounds is the connector, the
                        // reverse of the naming in OnDragDrop. The margin test is the same one.
                        RectangleF bounds = baseElement.Rectangle;
                        RectangleF shapeBounds = connector.Rectangle;

                        if (bounds.Width + 20 < shapeBounds.Width &&
                            bounds.X > shapeBounds.X + 10 &&
                            bounds.Right < shapeBounds.Right - 10)
                        {
                            shapeFound = true;
                        }
                        if (bounds.Height + 20 < shapeBounds.Height &&
                            bounds.Y > shapeBounds.Y + 10 &&
                            bounds.Bottom < shapeBounds.Bottom - 10)
                        {
                            shapeFound = true;
                        }

                        if (shapeFound)
                        {
                            // The connector is highlighted, and each docked end is added as well
                            // when the shape aligns with it.
                            selectedElements.Add(connector);
                            if (DoSmartAlign(baseElement, connector.Start.DockedElement as BaseShape))
                            {
                                selectedElements.Add((BaseShape)connector.Start.DockedElement);
                            }
                            if (DoSmartAlign(baseElement, connector.End.DockedElement as BaseShape))
                            {
                                selectedElements.Add((BaseShape)connector.End.DockedElement);
                            }
                        }
                    }
                }
                renderActionShape(baseElement, selectedElements.ToArray());
            }
            else
            {
                base.OnDragOver(drgevent);
            }
        }

        /// <summary>
        /// Ctrl+click acts as a double click. In Documentation mode, clicking a BPMN shape opens a
        /// modal documentation form for its element. Annotations and groups are excluded.
        /// </summary>
        protected override void OnElementClick(Element element)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                OnElementDoubleClick(element);
                return;
            }
            if (mode == Modes.Documentation &&
                element is BaseShape &&
                !(element is AnnotationShape))
            {
                if (element is GroupShape)
                    return;

                DocumentationForm form = new DocumentationForm();
                form.GenerateDocumentation(((BaseShape)element).BpmnElement, project);
                form.ShowDialog();
            }
        }
    }
}
