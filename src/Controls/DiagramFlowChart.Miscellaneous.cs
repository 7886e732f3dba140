/*
 * Helper methods for a flowchart diagram control. Connector shapes are registered in the Lines map
 * under their BPMN object id. New connectors are not added directly: a temporary connector
 * computes the geometry, which goes into GraphicalElementEventArgs handed to OnAddingElement.
 * Other methods find connectors, event connectors, groups and pools by id, point or label area,
 * check whether shapes can shift within the canvas, recolor elements, grow the canvas to fit its
 * content and start label editing. createGraphicalElementEventArgs is shared by the connector and
 * color paths, so every event carries editedDiagram's id and, when editedSubProcess is set, its id
 * too.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;
using Crainiate.ERM4;
using Crainiate.ERM4.Editing;
using Crainiate.ERM4.Flowcharting;
using PrireNor.PM.BPMN;
using System.Drawing.Drawing2D;
using PrireNor.PM.UI.Shapes.Markers;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.UI.Controls.Editing;
using PrireNor.PM.Documentation.Generation;
using PrireNor.PM.Util;

namespace PrireNor.PM.UI.Controls
{
    public partial class DiagramFlowChart : Flowchart,
                                            IElementEvents,
                                            IDiagramEvents,
                                            IDiagramView
    {
        #region Miscellaneous

        /// <summary>
        /// Add a connector at the diagram
        /// </summary>
        /// <param name="connector">Connector</param>
        private void addConnector(ConnectingShape connector)
        {
            // A connector is registered only if it has a BPMN object and its id string is not yet
            // a key in Lines, so a second call for the same id does nothing and a connector
            // without a BPMN object is never stored.
            if (connector.BpmnConnectingObject != null && !Lines.Contains(connector.BpmnConnectingObject.Id.ToString()))
            {
                // In black and white mode an event connector is blackened before registration,
                // giving the same border and detail-marker colors that changeColorBlackWhite gives
                // to existing event connectors.
                if (connector is ConnectingEventShape && isBlackAndWhite)
                {
                    ((ConnectingEventShape)connector).BorderColor = Color.Black;
                    ((ConnectingEventShape)connector).EventDetailMarker.BorderColor = Color.Black;
                }

                // The key is the id's string form; getConnector and getConnectorEvent still scan
                // Lines.Values and compare ids rather than looking up this key.
                Lines.Add(connector.BpmnConnectingObject.Id.ToString(), connector);

                // Only the shape docked at the end of the connector has SetUpMarkers called; the
                // start shape is left untouched.
                if (connector.End.DockedElement is BaseShape)
                {
                    ((BaseShape)connector.End.DockedElement).SetUpMarkers();
                }
            }
        }

        /// <summary>
        /// Add a Connector element.
        /// </summary>
        /// <param name="startShape">Shape 1</param>
        /// <param name="endShape">Shape 2</param>
        /// <param name="connectorType">Connector type</param>
        private void addConnectorElement(BaseShape startShape, BaseShape endShape, ConnectingObjectType connectorType)
        {
            //Start our line
            ConnectingShape connector = ShapeFactory.Default.Create(connectorType);


            // The connector from the factory is only used to compute geometry: this method never
            // puts it in Lines or Elements, it only reads its points into the event args passed to
            // OnAddingElement.
            connector.Start.Shape = startShape;
            connector.End.Shape = endShape;
            // The container is set after both ends are assigned, so FirstPoint and PointsList are
            // read from a connector already bound to both shapes and to this diagram.
            connector.InternalSetContainer(this);

            //Set position data			
            GraphicalProperties properties = new GraphicalProperties();
            // The stored position is the first point of the connector path, not the centre or the
            // top-left of its bounds.
            properties.X = connector.FirstPoint.X;
            properties.Y = connector.FirstPoint.Y;

            GraphicalElementDescriptor connectorDescriptor = new GraphicalElementDescriptor();
            connectorDescriptor.Type = GraphicalElementType.Connector;
            // The connecting-object description comes from the created connector's
            // BpmnConnectingObjectType rather than directly from the connectorType argument.
            connectorDescriptor.ConnectingObjectDescription = connector.BpmnConnectingObjectType;

            GraphicalElementEventArgs gelm = createGraphicalElementEventArgs();
            gelm.ElementType = connectorDescriptor;
            gelm.GraphicalProperties = properties;
            gelm.ConnectorPoints = connector.PointsList;
            // Start and end ids name the BPMN elements being joined; the PointF overload leaves
            // both unset because its ends are bare points.
            gelm.StartElementId = startShape.BpmnElement.Id;
            gelm.EndElementId = endShape.BpmnElement.Id;

            // The method returns nothing; any result of adding the element depends on what
            // OnAddingElement does with these args.
            OnAddingElement(gelm);
        }

        /// <summary>
        /// Add a Connector element.
        /// </summary>
        /// <param name="startLocation">Start location</param>
        /// <param name="endLocation">End location</param>
        /// <param name="connectorType">Connector type</param>
        private void addConnectorElement(PointF startLocation, PointF endLocation, ConnectingObjectType connectorType)
        {
            //Start our line
            ConnectingShape connector = ShapeFactory.Default.Create(connectorType);
            // Unlike the shape overload, both ends are placed at free locations, so the event
            // carries points and position but no start or end element ids.
            connector.Start.Location = startLocation;
            connector.End.Location = endLocation;
            connector.InternalSetContainer(this);

            //Set position data			
            GraphicalProperties properties = new GraphicalProperties();
            properties.X = connector.FirstPoint.X;
            properties.Y = connector.FirstPoint.Y;

            GraphicalElementDescriptor connectorDescriptor = new GraphicalElementDescriptor();
            connectorDescriptor.Type = GraphicalElementType.Connector;
            connectorDescriptor.ConnectingObjectDescription = connector.BpmnConnectingObjectType;

            GraphicalElementEventArgs gelm = createGraphicalElementEventArgs();
            gelm.ElementType = connectorDescriptor;
            gelm.GraphicalProperties = properties;
            gelm.ConnectorPoints = connector.PointsList;

            OnAddingElement(gelm);
        }

        /// <summary>
        /// Align the moving element with its inner elements
        /// </summary>
        /// <param name="flowObjectShape"></param>
        /// <param name="inConnectors"></param>
        /// <param name="outConnectors"></param>
        private List<Element> alignMovingElement(FlowObjectShape flowObjectShape, List<ConnectingShape> inConnectors, List<ConnectingShape> outConnectors)
        {
            // Collects the neighbours reached through sequence flows for which
            // DoSmartAlign(flowObjectShape, neighbour) returns true; the list is empty, never
            // null, when nothing qualifies.
            List<Element> elementsToAlign = new List<Element>();
            //Making smart align
            if (inConnectors != null)
            {
                foreach (ConnectingShape connectorShape in inConnectors)
                {
                    // An incoming connector qualifies only if it is a sequence flow, is not an
                    // event connector and starts at a FlowObjectShape; a null inConnectors list is
                    // skipped entirely.
                    if (connectorShape.Start.DockedElement is FlowObjectShape && !(connectorShape is ConnectingEventShape) && connectorShape.BpmnConnectingObjectType == ConnectingObjectType.SequenceFlow)
                        if (DoSmartAlign(flowObjectShape, ((FlowObjectShape)connectorShape.Start.DockedElement)))
                            elementsToAlign.Add(connectorShape.Start.DockedElement);
                }
            }

            if (outConnectors != null)
            {
                foreach (ConnectingShape connectorShape in outConnectors)
                {
                    // Outgoing connectors use the same test on their end shape, so a neighbour
                    // linked both ways can be added twice.
                    if (connectorShape.End.DockedElement is FlowObjectShape && !(connectorShape is ConnectingEventShape) && connectorShape.BpmnConnectingObjectType == ConnectingObjectType.SequenceFlow)
                        if (DoSmartAlign(flowObjectShape, ((FlowObjectShape)connectorShape.End.DockedElement)))
                            elementsToAlign.Add(connectorShape.End.DockedElement);
                }
            }

            return elementsToAlign;
        }

        /// <summary>
        /// Allows to attach a file to an element
        /// </summary>
        /// <param name="idElement"></param>
        /// <param name="selectedElement"></param>
        private void attachFileToElement(Guid idElement, GraphicalElement selectedElement)
        {
            // With no selected element no dialog opens and nothing changes.
            if (selectedElement != null)
            {

                OpenFileDialog file = new OpenFileDialog();
                // If the dialog is cancelled nothing is attached.
                if (file.ShowDialog() == DialogResult.OK)
                {

                    PrireNor.PM.UI.Controls.CustomProperties.AttachmentProperty prop = new CustomProperties.AttachmentProperty();
                    prop.Element = selectedElement;
                    prop.Project = project;

                    // A null result from GetAttachedFile means nothing is stored for this file.
                    PrireNor.PM.CustomProperties.AttachmentPropertyValue element = prop.GetAttachedFile(file.FileName);
                    if (element != null)
                    {
                        // The value's CustomPropertyId is the idElement argument, while the
                        // dictionary key below is the selected element's own id.
                        element.CustomPropertyId = idElement;
                        List<PrireNor.PM.CustomProperties.CustomPropertyValue> attachments = new List<PrireNor.PM.CustomProperties.CustomPropertyValue>();
                        attachments.Add(element);

                        // The first attachment for an element creates a new one-item list under
                        // its id; later attachments are appended to the list already stored there.
                        if (!project.CustomProperties.ElementCustomProperties.ContainsKey(selectedElement.Id.Id))
                            project.CustomProperties.ElementCustomProperties.Add(selectedElement.Id.Id, attachments);
                        else
                        {
                            List<PrireNor.PM.CustomProperties.CustomPropertyValue> properties = project.CustomProperties.ElementCustomProperties[selectedElement.Id.Id] as List<PrireNor.PM.CustomProperties.CustomPropertyValue>;
                            properties.Add(element);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Check the element allow the displacement
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="value"></param>
        /// <param name="maxPoint"></param>
        /// <param name="x"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <returns></returns>
        private bool canMove(Elements elements, int value, int maxPoint, bool x, bool left, bool top)
        {
            // For each shape the edge that would lead after a shift of value pixels is computed: x
            // picks the horizontal axis, left or top picks the direction on it. The first shape
            // whose leading edge would cross 0 or maxPoint makes the method return false.
            PointF location;

            foreach (Element element in elements.Values)
            {
                if (element is Shape)
                {
                    // Elements that are not shapes are skipped; location starts at (0,0) and every
                    // combination of x, left and top overwrites it below.
                    location = new PointF();
                    if (x)
                    {
                        // Moving left tests the left edge: X=5 with value 10 gives -5, which fails
                        // the check against 0.
                        if (left)
                            location = new PointF(((Shape)element).Location.X - value, ((Shape)element).Location.Y);
                    }

                    // When moving right, the right edge plus value is tested against maxPoint,
                    // with X=100, Width=80 and value 10 giving 190.
                    if (x && !left)
                        location = new PointF(((Shape)element).Location.X + ((Shape)element).Width + value, ((Shape)element).Location.Y);

                    if (!x)
                    {
                        if (top)
                            location = new PointF(((Shape)element).Location.X, ((Shape)element).Location.Y - value);
                    }

                    // Moving down tests the bottom edge: Y=40, Height=60 and value 10 give 110,
                    // which is compared with maxPoint.
                    if (!x && !top)
                        location = new PointF(((Shape)element).Location.X, ((Shape)element).Location.Y + ((Shape)element).Height + value);

                    // The limit depends only on direction: 0 for left or up, maxPoint for right or
                    // down, with the same maxPoint used for both axes.
                    if (x)
                    {
                        if (left)
                        {
                            if (location.X < 0)
                                return false;
                        }
                        else
                        {
                            if (location.X > maxPoint)
                                return false;
                        }
                    }
                    else
                    {
                        if (top)
                        {
                            if (location.Y < 0)
                                return false;
                        }
                        else
                        {
                            if (location.Y > maxPoint)
                                return false;
                        }
                    }
                }
            }
            // Returns true when every shape passes, and also when the collection holds no shapes
            // at all.
            return true;
        }

        /// <summary>
        /// Capture the selected elements.
        /// </summary>
        private void captureSelection()
        {
            //Clear out our captured elements list
            capturedSelection = null;

            //Get our selected elements
            Elements es = SelectedElements();
            // capturedSelection stays null, not an empty list, when nothing is selected, so
            // readers must check for null.
            if (es.Count > 0)
            {
                //Add elements
                capturedSelection = new List<Element>();
                foreach (Element element in es.Values)
                {
                    capturedSelection.Add(element);
                }
            }
        }

        /// <summary>
        /// Change of element's colors
        /// </summary>
        /// <param name="BackgroundColor">BackgroundColor</param>
        /// <param name="Bordercolor">Bordercolor</param>
        /// <param name="element">Element</param>
        private void changeColor(Color BackgroundColor, Color Bordercolor, Element element)
        {
            // A null element is ignored and no color event is raised.
            if (element != null)
            {
                //Set position data			
                GraphicalProperties properties = new GraphicalProperties();
                // The border color is always sent, but the background color is sent only for
                // BaseShape elements; connectors get only a border.
                properties.BorderColor = Bordercolor;

                PrireNor.PM.BusinessEntities.EventArgs.GraphicalElementEventArgs gelm = createGraphicalElementEventArgs();
                if (element is BaseShape)
                {
                    BaseShape shape = (BaseShape)element;
                    // For a shape, the gradient and marker borders are set directly on the UI
                    // objects, while background and border go out only through the event args.
                    shape.GradientColor = System.Drawing.Color.White;

                    if (shape.Markers != null)
                    {
                        foreach (PrireNor.PM.UI.Shapes.Markers.BaseMarker marker in shape.Markers)
                        {
                            marker.BorderColor = Bordercolor;
                        }
                    }

                    properties.BackgroundColor = BackgroundColor;
                    gelm.GraphicalElement = ((BaseShape)element).BpmnElement;
                }
                else if (element is ConnectingEventShape)
                {
                    ((ConnectingEventShape)element).BpmnEvent.GraphicalProperties.BorderColor = Bordercolor;
                    // The event-connector branch is tested before the plain connector branch, so a
                    // matching element takes this path; its BPMN event's border color is written
                    // directly and the event points at its connecting object.
                    gelm.GraphicalElement = ((ConnectingEventShape)element).BpmnConnectingObject;
                }
                else if (element is ConnectingShape)
                {
                    gelm.GraphicalElement = ((ConnectingShape)element).BpmnConnectingObject;
                }
                gelm.GraphicalProperties = properties;

                // The event is raised even if no branch matched, in which case GraphicalElement is
                // left unset.
                OnChangingElementColor(gelm);

                // An expanded subprocess re-fetches its image from projectManager after the color
                // event; without a projectManager the old image stays.
                if (element is SubProcessShape)
                {
                    SubProcessShape subProcess = (SubProcessShape)element;
                    if (subProcess != null && subProcess.Expanded)
                        if (projectManager != null)
                            subProcess.SubProcessImage = projectManager.GetProcessImage(editedDiagram.Id, (SubProcess)subProcess.BpmnElement);
                }
            }
        }

        /// <summary>
        /// Change of Color to all Elements
        /// </summary>
        private void changeColorBlackWhite()
        {
            // The wait cursor, Suspend and Resume bracket the whole loop, and Refresh runs only
            // after Resume. Unlike changeColor, this method sets colors directly and raises no
            // OnChangingElementColor.
            Cursor = Cursors.WaitCursor;
            Suspend();
            foreach (Element element in Elements)
            {
                // Only shapes and connectors are blackened in this block; pools are handled
                // separately below.
                if (element is BaseShape || element is ConnectingEventShape || element is ConnectingShape)
                {
                    //Black And white mode
                    if (element is ConnectingEventShape)
                    {
                        ((ConnectingEventShape)element).BorderColor = Color.Black;
                        // An event connector gets a black border, both end markers filled black
                        // when present, and a black event detail marker when it has a BPMN event.
                        if (((ConnectingEventShape)element).End != null && ((ConnectingEventShape)element).End.Marker != null)
                        {
                            ((ConnectingEventShape)element).End.Marker.BorderColor = Color.Black;
                            ((ConnectingEventShape)element).End.Marker.BackColor = Color.Black;
                        }
                        if (((ConnectingEventShape)element).Start != null && ((ConnectingEventShape)element).Start.Marker != null)
                        {
                            ((ConnectingEventShape)element).Start.Marker.BorderColor = Color.Black;
                            ((ConnectingEventShape)element).Start.Marker.BackColor = Color.Black;
                        }
                        if (((ConnectingEventShape)element).BpmnEvent != null)
                        {
                            if (((ConnectingEventShape)element).BpmnEvent != null)
                            {
                                ((ConnectingEventShape)element).EventDetailMarker.BorderColor = Color.Black;
                            }
                        }
                    }

                    // Connectors get a black border and solid black start and end markers, unlike
                    // shape markers, which are filled white.
                    if (element is ConnectingShape)
                    {
                        ConnectingShape connectingShape = (ConnectingShape)element;
                        if (connectingShape != null)
                        {
                            connectingShape.BorderColor = Color.Black;
                            if (connectingShape.Start != null && connectingShape.Start.Marker != null)
                            {
                                connectingShape.Start.Marker.BorderColor = Color.Black;
                                connectingShape.Start.Marker.BackColor = Color.Black;
                            }
                            if (connectingShape.End != null && connectingShape.End.Marker != null)
                            {
                                connectingShape.End.Marker.BorderColor = Color.Black;
                                connectingShape.End.Marker.BackColor = Color.Black;
                            }
                        }
                    }

                    // Shapes become white with black borders through changeColorProperties.
                    if (element is BaseShape)
                        changeColorProperties((BaseShape)element);

                    // An expanded subprocess re-fetches its image after recoloring, when a
                    // projectManager exists.
                    if (element is SubProcessShape)
                    {
                        SubProcessShape subProcess = (SubProcessShape)element;
                        if (subProcess != null && subProcess.Expanded)
                            if (projectManager != null)
                                subProcess.SubProcessImage = projectManager.GetProcessImage(editedDiagram.Id, (SubProcess)subProcess.BpmnElement);
                    }
                }

                // A pool is recolored along with each of its milestones and lanes, so the nested
                // shapes come out white and black too.
                if (element is PoolShape)
                {
                    changeColorProperties((BaseShape)element);
                    PoolShape pool = (PoolShape)element;
                    foreach (MilestoneShape milestone in pool.Milestones)
                    {
                        changeColorProperties(milestone);
                    }

                    foreach (LaneShape lane in pool.Lanes)
                    {
                        changeColorProperties(lane);
                    }

                }
            }
            // In UserView mode ChangeMode is called again with the current mode and viewMode
            // before Resume and Refresh.
            if (mode == Modes.UserView)
                ChangeMode(mode, viewMode);
            Resume();
            this.Refresh();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Change properties to black and white
        /// </summary>
        /// <param name="shape"></param>
        private void changeColorProperties(BaseShape shape)
        {
            // A null shape is skipped. Fill and gradient become white and the border black; each
            // marker gets a white fill and a black border.
            if (shape != null)
            {
                shape.BackColor = Color.White;
                shape.BorderColor = Color.Black;
                shape.GradientColor = System.Drawing.Color.White;

                if (shape.Markers != null)
                {
                    foreach (PrireNor.PM.UI.Shapes.Markers.BaseMarker marker in shape.Markers)
                    {
                        marker.BackColor = Color.White;
                        marker.BorderColor = Color.Black;

                    }
                }
            }
        }

        /// <summary>
        /// Change the diagram size for open diagram
        /// </summary>
        private void changeDiagramSize(bool openDiagram)
        {

            // The size is measured from the origin to the far corner of the bounds of all
            // elements: bounds X=100, Width=300 give a width of 400.
            RenderList list = new RenderList();
            list.AddRange(Elements);
            RectangleF elementSize = list.GetBounds();

            RectangleF currentSize = new RectangleF(
                                    new PointF(0, 0),
                                    new SizeF(
                                        new PointF(elementSize.X + elementSize.Width, elementSize.Y + elementSize.Height)));

            // When opening, either dimension above MaxDiagramSize sets a square of MaxDiagramSize
            // on both sides; otherwise either dimension above WidthDiagram sets the content size
            // plus 50 on each side. The height test runs last and can replace the width result. If
            // neither test fires, DiagramSize stays as it was.
            if (openDiagram)
            {
                if (Convert.ToInt32(currentSize.Width) > MaxDiagramSize)
                    DiagramSize = new Size(MaxDiagramSize, MaxDiagramSize);
                else if (Convert.ToInt32(currentSize.Width) > WidthDiagram)
                    DiagramSize = new Size(Convert.ToInt32(currentSize.Width + 50), Convert.ToInt32(currentSize.Height + 50));

                if (Convert.ToInt32(currentSize.Height) > MaxDiagramSize)
                    DiagramSize = new Size(MaxDiagramSize, MaxDiagramSize);
                else if (Convert.ToInt32(currentSize.Height) > WidthDiagram)
                    DiagramSize = new Size(Convert.ToInt32(currentSize.Width + 50), Convert.ToInt32(currentSize.Height + 50));
            }
            else
            {
                // While editing, the canvas only grows: a side grows when the content comes within
                // 50 pixels of its edge, and is then reset to the content size plus 300, capped at
                // MaxDiagramSize.
                if (this.DiagramSize.Width <= MaxDiagramSize)
                {
                    if (this.DiagramSize.Width - 50 < currentSize.Width)
                    {
                        // With Width 1000 and content width 980, 950 < 980, so the new width is
                        // 1280, or MaxDiagramSize if that is smaller.
                        int newWidth = Convert.ToInt32(currentSize.Width) + 300;
                        if (newWidth > MaxDiagramSize)
                            newWidth = MaxDiagramSize;

                        this.DiagramSize = new Size(newWidth, this.DiagramSize.Height);
                    }
                }

                // The height is checked separately with the same 50 and 300 margins, keeping the
                // width just set.
                if (this.DiagramSize.Height <= MaxDiagramSize)
                {
                    if (this.DiagramSize.Height - 50 < currentSize.Height)
                    {
                        int newHeight = Convert.ToInt32(currentSize.Height) + 300;
                        if (newHeight > MaxDiagramSize)
                            newHeight = MaxDiagramSize;

                        this.DiagramSize = new Size(this.DiagramSize.Width, newHeight);
                    }
                }
            }
        }

        #endregion //Miscellaneous

        /// <summary>
        /// Creates a common GraphicalElementEventArgs element.
        /// </summary>
        /// <returns></returns>
        private PrireNor.PM.BusinessEntities.EventArgs.GraphicalElementEventArgs createGraphicalElementEventArgs()
        {
            PrireNor.PM.BusinessEntities.EventArgs.GraphicalElementEventArgs args;
            // editedDiagram must be set before any event args are built, because its id is always
            // passed to the constructor.
            args = new PrireNor.PM.BusinessEntities.EventArgs.GraphicalElementEventArgs(editedDiagram.Id);

            // The subprocess id is set only when editedSubProcess is not null; otherwise
            // SubProcessId keeps its default.
            if (editedSubProcess != null)
            {
                args.SubProcessId = editedSubProcess.Id;
            }

            return args;
        }
        /// <summary>
        /// Edit the Texts
        /// </summary>
        /// <param name="element">Element</param>
        private void editElementText(Element element)
        {
            // Shapes edit their TextLabel and connectors their Label; any other element, or one
            // without a label, is ignored.
            if (element is BaseShape)
            {
                BaseShape shape = element as BaseShape;
                TextLabel label = shape.TextLabel;

                if (label != null)
                {
                    // A running edit is stopped before a new one starts. The new editor then
                    // selects the whole text, from 0 to its length, or sets only the start when
                    // the text is null.
                    StopEdit();
                    EditableLabelEdit edit = StartEdit(label) as EditableLabelEdit;

                    edit.SelectionStart = 0;
                    if (label.Text != null)
                    {
                        edit.SelectionEnd = label.Text.Length;
                    }
                }
            }
            else
            {
                ConnectingShape connector = element as ConnectingShape;
                if (connector != null)
                {
                    TextLabel label = connector.Label;

                    if (label != null)
                    {
                        StopEdit();
                        EditableLabelEdit edit = StartEdit(label) as EditableLabelEdit;

                        edit.SelectionStart = 0;
                        if (label.Text != null)
                        {
                            edit.SelectionEnd = label.Text.Length;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets a value to inidicate that exist a connector with specific params
        /// </summary>
        /// <param name="elementFrom"></param>
        /// <param name="elementTo"></param>
        /// <param name="connectorType"></param>
        /// <returns></returns>
        private bool existConnector(BaseShape elementFrom, BaseShape elementTo, ConnectingObjectType connectorType)
        {
            // Only outgoing connectors of the given type count. The end may be the target shape
            // itself or a port whose parent is that shape, and the search stops at the first
            // match.
            bool exist = false;
            foreach (ConnectingShape outConnector in elementFrom.OutConnectors)
            {
                if (outConnector.BpmnConnectingObjectType == connectorType)
                {
                    if (outConnector.End.Shape == elementTo || (outConnector.End.Port != null && outConnector.End.Port.Parent == elementTo))
                    {
                        exist = true;
                        break;
                    }
                }

            }

            // Returns false when elementFrom has no outgoing connectors of that type reaching
            // elementTo.
            return exist;
        }

        /// <summary>
        /// Gets the connector from specified Object id
        /// </summary>
        /// <param name="bpmnElementId">The element id.</param>
        /// <returns></returns>
        private ConnectingShape getConnector(PrireNor.PM.BPMN.Object bpmnElementId)
        {
            // A linear scan of Lines comparing ids with CompareTo; connectors without a BPMN
            // object are skipped. It returns the first match, or null.
            foreach (ConnectingShape tmpConnect in Lines.Values)
            {
                if (tmpConnect.BpmnConnectingObject != null && tmpConnect.BpmnConnectingObject.Id.CompareTo(bpmnElementId) == 0)
                    return tmpConnect;
            }

            return null;
        }

        /// <summary>
        /// Gets the connecting event shape by shape.
        /// </summary>
        /// <param name="obj">Event id.</param>
        /// <returns></returns>
        private List<ConnectingEventShape> getConnectingEventShapeByShape(PrireNor.PM.BPMN.Object obj)
        {
            // Scans all Elements, not just Lines, collecting every event connector whose BPMN
            // event targets an element whose id equals obj. It returns an empty list when there is
            // none.
            List<ConnectingEventShape> list = new List<ConnectingEventShape>();

            foreach (Element eventElement in Elements)
            {
                if (eventElement is ConnectingEventShape)
                {
                    ConnectingEventShape connectorEvent = (ConnectingEventShape)eventElement;
                    if (connectorEvent.BpmnEvent.Target != null && connectorEvent.BpmnEvent.Target.Id == obj)
                    {
                        list.Add(connectorEvent);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Gets the connector event with specified Object id
        /// </summary>
        /// <param name="eventId">Event id.</param>
        /// <returns></returns>
        private ConnectingEventShape getConnectorEvent(PrireNor.PM.BPMN.Object eventId)
        {
            // Only event connectors in Lines whose BPMN event is not null are compared; the first
            // with an equal id is returned, or null if there is none.
            foreach (ConnectingShape tmpConnect in Lines.Values)
            {
                if (tmpConnect is ConnectingEventShape)
                {
                    ConnectingEventShape connectorEvent = (ConnectingEventShape)tmpConnect;

                    if (connectorEvent.BpmnEvent != null && connectorEvent.BpmnEvent.Id.CompareTo(eventId) == 0)
                        return connectorEvent;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the editing label.
        /// </summary>
        /// <returns></returns>
        private EditableLabelEdit getEditingLabel()
        {
            // Only the first child control is examined; if it is not an EditableLabelEdit the
            // result is null even when another child is one.
            if (Controls.Count > 0)
            {
                EditableLabelEdit label = Controls[0] as EditableLabelEdit;
                if (label != null)
                    return label;
            }

            return null;
        }

        /// <summary>
        /// Gets the group from specified location
        /// </summary>
        /// <param name="location">Current location.</param>
        /// <returns>The group</returns>
        private GroupShape getGroupFromLocation(PointF location)
        {
            // Returns the first group in the enumeration order of Shapes whose rectangle contains
            // the point, so with overlapping groups the earlier one wins; the result is null if no
            // group matches.
            foreach (BaseShape tmpShape in Shapes.Values)
            {
                if (tmpShape is GroupShape)
                {
                    if (tmpShape.Rectangle.Contains(location))
                        return (GroupShape)tmpShape;
                }
            }

            return null;
        }
        /// <summary>
        /// Get a pool from specified a location
        /// </summary>
        /// <param name="location">Current location.</param>
        /// <returns>The pool</returns>
        private PoolShape getPoolFromLocation(PointF location)
        {
            // Returns the first pool in the enumeration order of Shapes whose rectangle contains
            // the point, or null if none does.
            foreach (BaseShape tmpShape in Shapes.Values)
            {
                if (tmpShape is PoolShape)
                {
                    if (tmpShape.Rectangle.Contains(location))
                        return (PoolShape)tmpShape;
                }
            }

            return null;
        }

        /// <summary>
        /// Get a pool from specified a label location
        /// </summary>
        /// <param name="location">Current location.</param>
        /// <returns>The pool</returns>
        private PoolShape getPoolFromLabel(PointF location)
        {
            foreach (BaseShape tmpShape in Shapes.Values)
            {
                // The label location is relative to its shape and is offset by the shape's
                // location: a shape at (200,50) with a label at (0,10) sized 30 by 100 covers X
                // 200–230 and Y 60–160.
                RectangleF rectLabel = new RectangleF(tmpShape.GetLabelLocation(), tmpShape.GetLabelSize());
                rectLabel.X += tmpShape.Location.X;
                rectLabel.Y += tmpShape.Location.Y;
                // A label rectangle is built for every shape, but only pools are tested, so a
                // point on any other shape's label never matches.
                if (tmpShape is PoolShape && rectLabel.Contains(location))
                    return (PoolShape)tmpShape;
            }

            return null;
        }
    }
}
