using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Crainiate.ERM4;
using Crainiate.ERM4.Flowcharting;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.Resources.UI;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.UI.Logic;
using PrireNor.PM.UI.Shapes;
using DataObject = PrireNor.PM.BPMN.DataObject;
using Image = System.Drawing.Image;

namespace PrireNor.PM.UI.Controls
{
    public partial class DiagramFlowChart : Flowchart, IDiagramEvents, IElementEvents, IDiagramView
    {
        /// <summary>
        /// The default diagram width; MaxDiagramSize below is the upper limit.
        /// </summary>
        private const int WidthDiagram = 3000;
        private const int MaxDiagramSize = 6000;

        static bool initialized = false;

        #region Commands Names

        public class CommandNames
        {
            public const string Copy = "copy";
            public const string Cut = "cut";
            public const string Paste = "paste";
            public const string SelectAll = "select all";
            public const string SelectAllButSwimlanes = "select all but swimlanes";
            public const string InvertSelection = "invert selection";
            public const string InvertSelectionButSwimlanes = "invert selection but swimlanes";
            public const string Delete = "delete";
        }

        #endregion

        /// <summary>
        /// Event called when the Text of the element has been updated
        /// </summary>
        /// <param name="sender">Shape that has been modified</param>
        /// <param name="e">Event arguments</param>
        private void onElementTextChanged(object sender, EventArgs e)
        {
            BaseShape shape = sender as BaseShape;
            GraphicalElementEventArgs args = createGraphicalElementEventArgs();
            if(shape != null && shape.BpmnElement != null)
            {
                if(shape.BpmnElement is FlowObject) //Change the name of the BPMN element
                {
                    // The element is cloned so the model only changes when the plugin applies the
                    // event, not through the shape's own reference.
                    FlowObject flowObject = (FlowObject)shape.BpmnElement.Clone();
                    // No change is sent when the text matches the stored name, which avoids an
                    // event when editing ends without an edit.
                    if(shape.Text.CompareTo(flowObject.Name) == 0)
                        return;
                    flowObject.Name = shape.TextLabel.Text;
                    args.GraphicalElement = flowObject;
                }
                else if(shape.BpmnElement is Annotation)
                {
                    Annotation annotation = (Annotation)shape.BpmnElement.Clone();
                    if(shape.Text.CompareTo(annotation.Text) == 0)
                        return;
                    annotation.Text = shape.TextLabel.Text;
                    args.GraphicalElement = annotation;
                }
                else if(shape.BpmnElement is Pool)
                {
                    Pool pool = (Pool)shape.BpmnElement.Clone();
                    //Only update the value on Model if the newly entered value differs from the one
                    //in the diagram shape
                    if(shape.Text.CompareTo(pool.Name) == 0)
                        return;

                    //Check if the pool name change cause a duplicate pool name
                    foreach(Pool poolTemp in editedDiagram.Pools)
                    {
                        // The clone is a different object from every pool in the diagram, so this
                        // check also matches the pool being renamed when the text equals its own
                        // stored name; the early return above has already left in that case.
                        if(poolTemp != pool && shape.Text.CompareTo(poolTemp.Name) == 0)
                        {
                            // A duplicate name is rejected by putting the old name back on the
                            // shape; the model is not told of any change.
                            shape.Text = pool.Name;
                            return;
                        }
                    }

                    //If the diagram only contains one process the pool name must not
                    //duplicate the name of another diagram
                    if(editedDiagram.OnlyOneProcess)
                    {
                        foreach(BusinessProcessDiagram diagram in project.Diagrams)
                        {
                            if(diagram != editedDiagram && shape.Text.CompareTo(diagram.Name) == 0)
                            {
                                shape.Text = pool.Name;
                                return;
                            }
                        }
                    }
                    
                    pool.Name = shape.Text;
                    args.GraphicalElement = pool;
                }
                else if(shape.BpmnElement is Group)
                {
                    Group group = (Group)shape.BpmnElement.Clone();
                    //Only update the value on Model if the newly entered value differs from the one
                    //in the diagram shape
                    if(shape.Text.CompareTo(group.Name) == 0)
                        return;
                    group.Name = shape.Text;
                    args.GraphicalElement = group;
                }
                else if(shape.BpmnElement is DataObject)
                {
                    DataObject dataobject = (DataObject)shape.BpmnElement.Clone();
                    
                    string name = shape.Text.Trim();
                    string state = string.Empty;

                    //Get data object name and state
                    int lastBracketPos = name.LastIndexOf("[");
                    // A bracket at position 0 is not treated as a state, so a text that starts
                    // with "[" stays the whole name with an empty state.
                    if(name.EndsWith("]") && lastBracketPos > 0)
                    {
                        //Get the new data object state
                        state = name.Substring(lastBracketPos + 1, name.Length - lastBracketPos - 2).Trim();
                        //Leave the name part
                        name = name.Substring(0, lastBracketPos).Trim();
                    }

                    //Only update the value on Model if the newly entered value differs from the one
                    //in the diagram shape
                    if(name.CompareTo(dataobject.Name) == 0 && state.CompareTo(dataobject.State) == 0)
                        return;

                    //Update name and state
                    dataobject.Name = name;
                    dataobject.State = state;
                    
                    args.GraphicalElement = dataobject;
                }
            }
            else if(sender is ConnectingShape)
            {
                ConnectingShape connectingShape = sender as ConnectingShape;
                if(connectingShape != null && connectingShape.BpmnConnectingObject != null)
                {
                    ConnectingObject connObject = (ConnectingObject)connectingShape.BpmnConnectingObject.Clone();
                    //Only update the value on Model if the newly entered value differs
                    //from the one in the diagram shape
                    if(connObject.Name != connectingShape.Label.Text)
                    {
                        connObject.Name = connectingShape.Label.Text;
                        args.GraphicalElement = connObject;
                    }
                }
            }

            //Notify the plugin that the element was changed
            if(args.GraphicalElement != null)
                OnChangingElementProperties(args);
        }

        /// <summary>
        /// Event called when the Text of the element has been updated
        /// </summary>
        /// <param name="sender">Shape that has been modified</param>
        /// <param name="e">Event arguments</param>
        private void onLaneTextChanged(object sender, LaneShapeEventArgs e)
        {
            PoolShape pool = sender as PoolShape;
            if(pool == null)
                return;

            LaneShape laneShape = e.LaneShape;
            if(laneShape == null || laneShape.BpmnElement == null)
                return;


            // The lane is cloned and renamed only when its text differs; the pool shape raises
            // this event for its lane.
            Lane lane = (Lane)laneShape.BpmnElement.Clone();
            if(laneShape.Text.CompareTo(lane.Name) == 0)
                return;

            lane.Name = laneShape.Text;

            GraphicalElementEventArgs args = createGraphicalElementEventArgs();
            args.GraphicalElement = lane;

            //Notify the plugin that the element was changed
            OnChangingElementProperties(args);
        }

        /// <summary>
        /// Event called when the Text of the element has been updated
        /// </summary>
        /// <param name="sender">Shape that has been modified</param>
        /// <param name="e">Event arguments</param>
        private void onMilestoneTextChanged( object sender, MilestoneShapeEventArgs e )
        {
            PoolShape pool = sender as PoolShape;
            if ( pool == null )
                return;

            MilestoneShape milestoneShape = e.MilestoneShape;
            if ( milestoneShape == null || milestoneShape.BpmnElement == null )
                return;

            // As for lanes, the milestone is cloned so the model changes only when the plugin
            // applies the event.
            Milestone milestone = ( Milestone ) milestoneShape.BpmnElement.Clone();
            if ( milestoneShape.Text.CompareTo( milestone.Name ) == 0 )
                return;

            milestone.Name = milestoneShape.Text;

            GraphicalElementEventArgs args = createGraphicalElementEventArgs();
            args.GraphicalElement = milestone;

            // Notify the plugin that the element was changed
            OnChangingElementProperties( args );
        }

        #region Events Handlers

        /// <summary>
        /// Event called when the shape has changed its position
        /// </summary>
        /// <param name="sender">Shape that was changed</param>
        /// <param name="e">Event arguments</param>
        private void onShapeLocationChanged(object sender, LocationChangedEventArgs e)
        {
            BaseShape shape = sender as BaseShape;
            if(shape != null)
            {
                GraphicalElementEventArgs args = createGraphicalElementEventArgs();

                // Get the changed element if it is a gui element
                args.GraphicalElement = shape.BpmnElement;

                // Get the new location
                GraphicalProperties graphicalProperties = new GraphicalProperties();
                // Only the position is set; the size fields keep their defaults in a location
                // change.
                graphicalProperties.X = shape.X;
                graphicalProperties.Y = shape.Y;

                args.GraphicalProperties = graphicalProperties;

                OnChangingElementLocation(args);
            }
        }

        /// <summary>
        /// Event called when the shape change its size
        /// </summary>
        /// <param name="sender">Shape that was changed</param>
        /// <param name="e">Event arguments</param>
        private void onShapeSizeChanged(object sender, SizeChangedEventArgs e)
        {
            BaseShape shape = sender as BaseShape;
            if(shape != null)
            {
                GraphicalElementEventArgs args = createGraphicalElementEventArgs();
                
                // Get the changed element if it depends of the shape type
                args.GraphicalElement = shape.BpmnElement;

                GraphicalProperties graphicalProperties = new GraphicalProperties();
                // A subprocess stores its contracted size as Width and Height and keeps a second,
                // expanded size; whichever state it is in now, the shape's current size is stored
                // for that state and the other size is kept.
                if(shape is SubProcessShape)
                {
                    SubProcessShape subprocessShape = (SubProcessShape)shape;
                    graphicalProperties.Width = subprocessShape.ContractedSize.Width;
                    graphicalProperties.Height = subprocessShape.ContractedSize.Height;
                    graphicalProperties.Expanded = subprocessShape.Expanded;

                    if(graphicalProperties.Expanded)
                    {
                        // When expanded, the live shape size is the expanded size, so it is taken
                        // from Width and Height here.
                        graphicalProperties.ExpandedWidth = subprocessShape.Width;
                        graphicalProperties.ExpandedHeight = subprocessShape.Height;
                    }
                    else
                    {
                        graphicalProperties.ExpandedWidth = subprocessShape.ExpandedSize.Width;
                        graphicalProperties.ExpandedHeight = subprocessShape.ExpandedSize.Height;
                    }
                }
                else
                {
                    graphicalProperties.Width = shape.Width;
                    graphicalProperties.Height = shape.Height;
                }

                args.GraphicalProperties = graphicalProperties;
                OnChangingElementSize(args);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Executes the Cut or Copy commands
        /// </summary>
        /// <param name="isCut">True if the command is Cut, False if the command is Copy</param>
        private void doCutCopyCommand(bool isCut)
        {
            Elements shapes = SelectedShapes();
            Elements lines = SelectedLines();
            List<GraphicalElement> selectedElements = new List<GraphicalElement>();

            // Populate the elements to be copied
            foreach(BaseShape shape in shapes.Values)
                selectedElements.Add((GraphicalElement)shape.BpmnElement.Clone());
            foreach(ConnectingShape line in lines.Values)
            {
                selectedElements.Add((GraphicalElement)line.BpmnConnectingObject.Clone());
                // A connecting event shape carries its own BPMN event as well as the connection,
                // so both are copied.
                if(line is ConnectingEventShape)
                    selectedElements.Add((GraphicalElement)((ConnectingEventShape)line).BpmnEvent.Clone());
            }

            // An empty selection leaves the clipboard untouched and sends no cut.
            if(selectedElements.Count == 0)
                return;

            // Get the image of the selected elements
            Image imageSelection = getSelectedElementsImage();

            WriteToClipBoard(selectedElements, imageSelection);

            if(isCut)
            {
                // Build event args
                ElementCollectionEventArgs args = new ElementCollectionEventArgs(this.editedDiagram.Id);
                if(this.editedSubProcess != null)
                    args.SubProcessId = this.editedSubProcess.Id;
                args.Elements = selectedElements;

                OnDoingCut(args);

                // Restart pasting offset
                ElementManager.PasteOffset = new PointF(0, 0);
            }
            else
                // Increment the paste offset
                ElementManager.PasteOffset = new PointF(20, 20);
        }

        /// <summary>
        /// Executes the Delete command
        /// </summary>
        private void doDeleteCommand()
        {
            // A lane or milestone that is the active element is removed on its own, and the rest
            // of the selection is ignored.
            if(activeElement is LaneShape)
            {
                removeLane();
                return;
            }

            if ( activeElement is MilestoneShape )
            {
                removeMilestone();
                return;
            }

            Elements selectedElements = SelectedElements();
            ArrayList shapes = new ArrayList(selectedElements.Values);

            #region Remove elements selection

            //Destroy information about selection
            foreach (Element element in selectedElements.Values) 
            {
                if (element is PoolShape) 
                {
                    PoolShape poolShape = (PoolShape)element;

                    //If the diagram only contains one process the pool can't be removed
                    if (editedDiagram.OnlyOneProcess) 
                    {
                        // With only one process the pool stays on the diagram; it is dropped from
                        // the list and also skipped again in the removal loop below.
                        shapes.Remove(poolShape);
                    } 
                    else 
                    {
                        Pool pool = poolShape.BpmnElement as Pool;

                        //If doesn't contains inner childs, don't ask
                        if (pool.ProcessRef.GraphicalElements.Count > 0) 
                        {
                            //Prepare options to select how to remove the pool
                            List<string> options = new List<string>();
                            options.Add(Messages.DeletePoolRecursive);
                            options.Add(Messages.DeleteJustPool);

                            //Create message to show
                            using(SelectionRadioList selectionList = new SelectionRadioList())
                            {
                                selectionList.Message = Messages.RemovePoolQuestion;
                                selectionList.DataSource = options;
                                selectionList.CheckSelected = true;

                                //Create panel with selectionList controls
                                using(ControlDialog dialog = new ControlDialog())
                                {
                                    //Configure appareance
                                    dialog.Text = Messages.ApplicationTitle;
                                    dialog.Control = selectionList;
                                    dialog.MaximizeBox = false;
                                    dialog.FormBorderStyle = FormBorderStyle.FixedDialog;

                                    DialogResult result = dialog.ShowDialog();

                                    if (result == DialogResult.OK) 
                                    {
                                        // Pool removed from shape collection
                                        shapes.Remove(poolShape);
                                        // Removing pool from selection
                                        removedContainedElements(poolShape, shapes);
                                        
                                        GraphicalElementEventArgs args = createGraphicalElementEventArgs();
                                        args.GraphicalElement = pool;

                                        // Check selection to define what will be removed
                                        string checkedOption = (string)selectionList.CheckedItem.DataValue;

                                        if (checkedOption == Messages.DeletePoolRecursive) 
                                        {
                                            args.Recursive = true;
                                        }
                                        else if (checkedOption == Messages.DeleteJustPool) 
                                        {
                                            //Do nothing, default behavior
                                        }

                                        OnRemovingElement(args);
                                    }
                                    else if (result == DialogResult.Cancel) 
                                    {
                                        //If user cancelled, stop removing
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (element is GroupShape) 
                {
                    GroupShape groupShape = (GroupShape)element;
                    Group group = groupShape.BpmnElement as Group;

                    //Only ask when it has childs
                    if (group.GraphicalElements.Count > 0) 
                    {

                        GraphicalElementEventArgs args = createGraphicalElementEventArgs();

                        DialogResult result = MessageBoxPrireNor.Show(
                            string.Format(Messages.RemoveContainerConfirm, Resources.General.ShapeTypeStrings.Group),
                            Messages.ApplicationTitle, 
                            MessageBoxButtons.YesNoCancel, 
                            MessageBoxIcon.Question
                        );

                        switch(result) 
                        {
                            case DialogResult.Cancel:
                                //If user cancelled, stop removing
                                return;
                            case DialogResult.Yes:
                                //Destroy group and children
                                args.Recursive = true;
                                break;
                            case DialogResult.No:
                                //Destroy just the group
                                break;

                        }

                        // Group removed from shape collection
                        shapes.Remove(groupShape);

                        // Removing group contents
                        removedContainedElements(groupShape, shapes);
                        
                        // Notify the associated plugin that a group is being removed
                        args.GraphicalElement = group;
                        OnRemovingElement(args);
                    }
                }
            }
            
            // Sorting with InvertedRenderListComparer fixes the order in which the removal
            // notifications below are raised for the remaining shapes.
            shapes.Sort(new InvertedRenderListComparer());

            #endregion

            #region Remove Shapes
            while(shapes.Count > 0)
            {
                Element elemToRemove = (Element)shapes[0];
                shapes.Remove(elemToRemove);

                // Notify the removed element
                GraphicalElementEventArgs args = createGraphicalElementEventArgs();

                // Get the changed element if it depends of the shape type
                if(elemToRemove is PoolShape && editedDiagram.OnlyOneProcess)
                {
                    // The pool of a diagram with only one process is not removed
                    continue;
                }

                if(elemToRemove is BaseShape)
                {
                    BaseShape shapeToRemove = (BaseShape)elemToRemove;
                    args.GraphicalElement = shapeToRemove.BpmnElement;
                }
                else if (elemToRemove is ConnectingShape)
                {
                    ConnectingShape lineToRemove = (ConnectingShape)elemToRemove;
                    args.GraphicalElement = lineToRemove.BpmnConnectingObject;
                }
                else 
                    continue;

                // Notify the associated plugin that an Element is being removed
                OnRemovingElement(args);
            }
            #endregion
        }

        /// <summary>
        /// Executes the Paste command
        /// </summary>
        /// <param name="pasteInPlace">
        /// True if the user wants to paste in the current mouse position, and should set the <see cref="lastClickedPoint"/>
        /// </param>
        private void doPasteCommand(bool pasteInPlace)
        {
            List<GraphicalElement> objectsToPaste = ReadFromClipboard();
            if(objectsToPaste != null)
            {
                PointF offset = ElementManager.PasteOffset;

                // Build event args
                PasteEventArgs args = new PasteEventArgs(this.editedDiagram.Id);
                if(this.editedSubProcess != null)
                    args.SubProcessId = this.editedSubProcess.Id;
                args.Elements = objectsToPaste;
                if(pasteInPlace)
                {
                    args.PasteInPlace = true;
                    args.PasteLocation = lastClickedPoint;
                }
                else
                    args.PasteOffset = offset;

                OnDoingPaste(args);

                // Paste in place uses the clicked point, so it does not move the offset.
                if(!pasteInPlace)
                {
                    // Update offset
                    offset.X += 20;
                    offset.Y += 20;
                    ElementManager.PasteOffset = offset;
                }
            }
        }

        /// <summary>
        /// Pastes the elements in the clipboard in the current mouse position
        /// </summary>
        private void doPasteInPlace()
        {
            try
            {
                // Drawing is suspended during the paste and resumed and refreshed in finally, even
                // when the paste throws.
                Suspend();
                Cursor = Cursors.WaitCursor;

                doPasteCommand(true);
            }
            catch 
            {
            }
            finally
            {
                Cursor = Cursors.Default;
                Resume();
                Refresh();
            }
        }

        /// <summary>
        /// Gets an image that contains the elements in the selection
        /// </summary>
        /// <returns>
        /// Bitmap that contains the elements selected
        /// </returns>
        private Image getSelectedElementsImage()
        {
            // Keep the current render
            IRender currentRender = Render;
            Image elementsImage = null;

            // The render and selection are swapped out only to draw the image; if drawing fails
            // the render is put back and null is returned.
            try
            {   //Captura de la imagen 
                usePrireNorLogo = true;
                // The selection is saved before it is unmarked so selection marks are not drawn in
                // the copied image.
                captureSelection();
                //Dessmarcar elementos seleccionados
                SelectElements(false);

                //Configurar un renderizador 
                SetRender(new Render());

                // Save clipboard image
                MemoryStream imageStream = new MemoryStream();
                // The diagram is saved as a metafile to the stream and read back as a bitmap for
                // the clipboard preview.
                Save(imageStream, SaveFormat.Metafile);
                //Crear la imagem desde el stream 
                elementsImage = new Bitmap(imageStream);
                //Marcar el flujo de que no se utiliza más la imagen
                usePrireNorLogo = false;
                restoreSelection();
                SetRender(currentRender);
                
            }
            catch(Exception)
            {
                SetRender(currentRender);
            }
            return elementsImage;
        }

        #endregion

        #region Propierties

        /// <summary>
        /// Indicates wheater the clipboar contains valid data to paste on the diagram 
        /// or not
        /// </summary>
        public static bool IsPasteDataPresent
        {
            get
            {
                DataFormats.Format format = DataFormats.GetFormat(
                    typeof(List<GraphicalElement>).FullName
                );
                IDataObject obj = Clipboard.GetDataObject();
                // The list of elements is stored under the full type name of
                // List<GraphicalElement>, so only data written by WriteToClipBoard is recognised.
                // Under Mono an empty clipboard gives no data object at all.
                return obj != null && obj.GetDataPresent(format.Name);
            }
        }

        #endregion
        
        #region Static methods

        private static void Initialize()
        {
            // The handle and highlight settings are set on Component.Instance, which every diagram
            // shares, so the flag makes this run once.
            if(!initialized)
            {
                // Configure the DiagramFlowChart
                GraphicsPath path = new GraphicsPath();
                // Selection handles are drawn as 7 by 7 circles.
                path.AddEllipse(0, 0, 7, 7);

                Component.Instance.DefaultHandlePath = path;

                // Highlighting path configuration
                Pen highlightPen = new Pen(Color.FromArgb(64, Color.DarkGreen), 8);
                highlightPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                highlightPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
                Component.Instance.HighlightPen = highlightPen;
                
                initialized = true;
            }
        }
        /// <summary>
        /// Reads from the clipboard the new elements
        /// </summary>
        /// <returns>
        /// The BPMN shapes read from the clipboard. Null if the clipboard is empty
        /// </returns>
        private static List<GraphicalElement> ReadFromClipboard()
        {
            List<GraphicalElement>  bpmnShapes = null;

            DataFormats.Format format = DataFormats.GetFormat(
                typeof(List<GraphicalElement>).FullName
            );
            IDataObject obj = Clipboard.GetDataObject();
            // When the clipboard holds no element list the result stays null and paste does
            // nothing.
            if(obj.GetDataPresent(format.Name))
            {
                bpmnShapes = (List<GraphicalElement>)obj.GetData(format.Name);
            }

            return bpmnShapes;
        }

        /// <summary>
        /// Writes the elements in the clipbard and the bitmap that contains the
        /// representing image.
        /// </summary>
        /// <param name="elements">Elements to be in the clipboard</param>
        /// <param name="selectedElementsImage">Bitmap that represents the elements to paste</param>
        private static void WriteToClipBoard(List<GraphicalElement> elements, Image selectedElementsImage)
        {
            DataFormats.Format format = DataFormats.GetFormat(
                typeof(List<GraphicalElement>).FullName
            );
            IDataObject obj = new System.Windows.Forms.DataObject();
            obj.SetData(format.Name, elements);
            // The bitmap is added so other applications can paste a picture of the selection.
            obj.SetData(DataFormats.Bitmap, selectedElementsImage);
            // Passing true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(obj, true);
        }

        private static ImageAttributes GetWaterMarkAttributes()
        {
            ImageAttributes imageAttrib = new ImageAttributes();
            
            ColorMap colorMaps = new ColorMap();
            //Transform all the 0xFF00FF00 to transparent color
            colorMaps.OldColor = Color.FromArgb(255, 0, 255, 0);
            colorMaps.NewColor = Color.FromArgb(0, 0, 0, 0);

            ColorMap[] colorMapTransparent = new ColorMap[]{colorMaps};
            imageAttrib.SetRemapTable(
                colorMapTransparent,
                ColorAdjustType.Bitmap
            );


            float[][] colorMatrixDef = {
                new float[] {1,    0,    0,    0,   0},
                new float[] {0,    1,    0,    0,   0},
                new float[] {0,    0,    1,    0,   0},
                new float[] {0,    0, 0, 0.5f,     0},
                new float[] {0,    0,    0,    0,   1}
            };

            ColorMatrix colMatrix = new ColorMatrix(colorMatrixDef); 

            imageAttrib.SetColorMatrix(
                colMatrix, 
                ColorMatrixFlag.Default, 
                ColorAdjustType.Bitmap
            );

            return imageAttrib;
        }

        /// <summary>
        /// Active Element in Edition mode from Aura User Interfase
        /// </summary>
        public static bool DraggingFromAura = false;
        #endregion

    }
}
