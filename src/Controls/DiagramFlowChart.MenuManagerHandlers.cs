/*
 * Routes the flowchart's context-menu tool clicks to edits of the shared activeElement field. Most
 * handlers do not change the model directly. They build a GraphicalElementDescriptor or a cloned
 * BPMN element, wrap it in args from createGraphicalElementEventArgs, and raise
 * OnChangingElementType, OnChangingElementProperties, OnAttachingEvent or OnDoingRefactor, using
 * editedDiagram and editedSubProcess to say where the change applies. Helper methods detach shape
 * and connector handlers, copy a Formatting onto a TextLabel, and find the partner of a link
 * event. Actions are either passed to OS.OpenUrl or shown as a balloon tooltip, with balloonOld
 * tracking the last balloon so a new one closes it.
 */
#region Using directives

using PrireNor.PM.Util;
using PrireNor.PM.Resources;
using PrireNor.PM.Resources.UI;

// ERM engine
using Crainiate.ERM4;
using Crainiate.ERM4.Flowcharting;

// Infragistic
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

// AlphaFormTransformer
using AlphaFormTransformer;

// PrireNor BPM Suite
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Actions;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.UI.Logic;
using BPMNModeler = PrireNor.PM.UI;

// C#
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.IO;
using Port = PrireNor.PM.UI.Shapes.Port;

#endregion

namespace PrireNor.PM.UI.Controls
{
    public partial class DiagramFlowChart
         : Flowchart,
        IDiagramEvents,
        IElementEvents,
        IDiagramView
    {

        /// <summary>Unregisters the events.</summary>
        /// <param name="shape">The shape.</param>
        private void unRegisterEvents(BaseShape shape)
        {
            // Each removal builds a new delegate over the same handler method; delegates compare
            // equal by target and method, so -= detaches the handler that was added earlier.
            shape.LocationChanged -= new LocationChangedEventHandler(this.onShapeLocationChanged);
            shape.SizeChanged -= new SizeChangedEventHandler(this.onShapeSizeChanged);
            shape.TextChanged -= new EventHandler(this.onElementTextChanged);

            // Pools also raise lane and milestone text events, so those two handlers are detached
            // only after the type check.
            if (shape is PoolShape)
            {
                PoolShape pool = (PoolShape)shape;
                pool.LaneTextChanged -= new EventHandler<LaneShapeEventArgs>(this.onLaneTextChanged);
                pool.MilestoneTextChanged -= new EventHandler<MilestoneShapeEventArgs>(this.onMilestoneTextChanged);
            }
        }

        /// <summary>Unregisters the events.</summary>
        /// <param name="connector">The connector.</param>
        private void unRegisterEvents(ConnectingShape connector)
        {
            // Connectors carry only the invalid-element and text handlers, unlike shapes, which
            // also have location and size handlers.
            connector.ElementInvalid -= new EventHandler(onConnectorInvalid);
            connector.TextChanged -= new EventHandler(onElementTextChanged);
        }

        /// <summary>Updates the properties text label.</summary>
        /// <param name="text">The text.</param>
        /// <param name="format">The format.</param>
        private void updatePropertiesTextLabel(TextLabel text, Formatting format)
        {
            // A null label or a null format leaves the label untouched.
            if (text != null && format != null)
            {
                // Any exception is swallowed, for example the ArgumentException that new
                // FontFamily raises for a name that is not an installed family. Properties
                // assigned before the failure (alignment, color, size) stay on the label, and
                // FontName is not changed.
                try
                {
                    text.Alignment = format.Alignment;
                    text.Color = format.ColorFont;
                    text.FontSize = format.SizeFont;

                    bool availableItalic = false, availableBold = false, availableStrick = false,
                        availableUnderline = false;
                    FontFamily aux = new FontFamily(format.FontName);
                    // If the family offers a Regular face, the four style flags are copied from
                    // the format as they are.
                    if (aux.IsStyleAvailable(FontStyle.Regular))
                    {
                        text.Bold = format.Bold;
                        text.Italic = format.Italic;
                        text.Strikeout = format.Strikeout;
                        text.Underline = format.Underline;
                    }
                    else
                    {
                        // Without a Regular face, each style the family supports is forced on, and
                        // each unsupported one takes the format's flag. For example, a family
                        // offering only Bold and Italic gets Bold and Italic true, while Strikeout
                        // and Underline follow the format.
                        availableBold = aux.IsStyleAvailable(FontStyle.Bold);
                        availableItalic = aux.IsStyleAvailable(FontStyle.Italic);
                        availableStrick = aux.IsStyleAvailable(FontStyle.Strikeout);
                        availableUnderline = aux.IsStyleAvailable(FontStyle.Underline);

                        if (availableBold)
                        {
                            text.Bold = true;
                        }
                        else
                        {
                            text.Bold = format.Bold;
                        }

                        if (availableItalic)
                        {
                            text.Italic = true;
                        }
                        else
                        {
                            text.Italic = format.Italic;
                        }

                        if (availableStrick)
                        {
                            text.Strikeout = true;
                        }
                        else
                        {
                            text.Strikeout = format.Strikeout;
                        }

                        if (availableUnderline)
                        {
                            text.Underline = true;
                        }
                        else
                        {
                            text.Underline = format.Underline;
                        }
                    }

                    // The font name is assigned last, after size and styles are set.
                    text.FontName = format.FontName;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns the shape of the link event paired with eventShape: the one event of the
        /// opposite direction (catch for a throw, throw for a catch) that shares the same non-empty
        /// link name in the same element list. It returns null when the name is empty, when no
        /// element list is found, or when there are zero or several candidates; a throw named A
        /// facing two catch events named A gets null.
        /// </summary>
        private BaseShape getShapeLink(EventShape eventShape)
        {
            BaseShape result = null;

            // The element is cast to IntermediateEvent; a first trigger that is not a
            // LinkEventDetail gives a null detail and a null result.
            IntermediateEvent link = (IntermediateEvent)eventShape.BpmnElement;
            bool isThrow = eventShape.EventDetailMarker.IsThrow;
            LinkEventDetail iDetail = link.Trigger[0] as LinkEventDetail;

            if (iDetail != null &&
                !string.IsNullOrEmpty(iDetail.Name))
            {
                List<BaseShape> linksThrow = new List<BaseShape>();
                List<BaseShape> linksCatch = new List<BaseShape>();
                List<GraphicalElement> elements = null;

                // Outside a sub-process, the search covers only the process of the pool that holds
                // this event; with no parent pool there is no search.
                if (EditedSubProcess == null)
                {
                    Pool pool = EditedDiagram.GetParentPool(link.Id);

                    if (pool != null)
                    {
                        elements = pool.ProcessRef.GraphicalElements;
                    }
                }
                else
                {
                    elements = EditedSubProcess.GraphicalElements;
                }

                if (elements != null)
                {
                    foreach (GraphicalElement element in elements)
                    {
                        // The event itself is skipped by reference, so it never pairs with itself.
                        if (element != link && element is IntermediateEvent)
                        {
                            IntermediateEvent linkElement = (IntermediateEvent)element;
                            if (linkElement.Trigger.EventDetailType == EventDetailType.Link)
                            {
                                // The cast is reached only for triggers whose detail type is Link.
                                LinkEventDetail xDetail = (LinkEventDetail)linkElement.Trigger[0];
                                // string.Compare here is case-sensitive, so names differing only
                                // in case do not match.
                                if (!string.IsNullOrEmpty(xDetail.Name) &&
                                    string.Compare(iDetail.Name, xDetail.Name) == 0)
                                {
                                    // Each match is fetched through the diagram's indexer by Id
                                    // and sorted by its own marker's throw flag.
                                    EventShape shape = this[linkElement.Id] as EventShape;
                                    if (shape.EventDetailMarker.IsThrow)
                                    {
                                        linksThrow.Add(shape);
                                    }
                                    else
                                    {
                                        linksCatch.Add(shape);
                                    }
                                }
                            }
                        }
                    }

                    // A unique partner is required; with two or more candidates, neither list
                    // yields a result.
                    if (isThrow && linksCatch.Count == 1)
                    {
                        result = linksCatch[0];
                    }
                    else if (!isThrow && linksThrow.Count == 1)
                    {
                        result = linksThrow[0];
                    }
                }
            }

            return result;
        }

        /// <summary>Set a info tooltip in mouse position</summary>
        /// <param name="tooltip">The tooltip.</param>
        /// <param name="element">The element.</param>
        /// <param name="p">The position.</param>
        private void setToolTipInfo(string tooltip, Element element, Point p)
        {
            // Nothing is shown for an empty string or while existTooltip is set.
            if (tooltip != "" && !existTooltip)
            {
                Balloon balloon = new Balloon();
                balloon.AllowDrop = false;
                balloon.AutoScroll = true;
                balloon.ShowInTaskbar = false;
                balloon.ForeColor = Color.FromArgb(8, 55, 114);
                balloon.Style = eBallonStyle.Balloon;
                balloon.BackColor = Color.FromArgb(227, 239, 255);
                balloon.BackColor2 = Color.FromArgb(175, 210, 255);
                balloon.BorderColor = Color.FromArgb(101, 147, 207);
                balloon.AlertAnimation = eAlertAnimation.BottomToTop;
                balloon.AutoSize = true;
                // Both the balloon and its label auto-size with caps. The label's 550x350 cap at
                // offset (10,19) ends at 560x369, inside the balloon's 600x400.
                balloon.MaximumSize = new Size(600, 400);

                LabelX label = new LabelX();
                label.BackColor = Color.FromArgb(8, 55, 114);
                label.Size = new Size(184, 20);
                label.BackColor = Color.Transparent;
                label.Text = tooltip;
                label.TextLineAlignment = StringAlignment.Near;
                label.WordWrap = true;
                label.AutoSize = true;
                label.Location = new Point(10, 19);
                label.Font = new Font("Segoe UI", 8.25F);
                label.MaximumSize = new Size(550, 350);

                // The balloon is owned by the parent form, and its tip points from the bottom of
                // the balloon.
                balloon.Owner = this.ParentForm;
                balloon.TipPosition = eTipPosition.Bottom;

                balloon.Controls.Add(label);
                // The balloon starts at the label's size, after the label is added to it.
                balloon.Size = label.Size;


                // The anchor rectangle takes the element's size. A null element, as in the
                // no-element branch of showActionValue, gives an empty size.
                Size size = element != null
                    ? new Size(Convert.ToInt32(element.Rectangle.Width), Convert.ToInt32(element.Rectangle.Height))
                    : Size.Empty;

                // Positive scroll offsets are subtracted so the point follows the scrolled view;
                // e.g. p.Y 500 with vertical scroll 120 becomes 380.
                if (this.VerticalScroll.Value > 0)
                {
                    p.Y = p.Y - this.VerticalScroll.Value;
                }

                if (this.HorizontalScroll.Value > 0)
                {
                    p.X = p.X - this.HorizontalScroll.Value;
                }

                PointToDiagram(p.X, p.Y);
                // The anchor rectangle starts at p and takes the element's size, or an empty size
                // when the element is null.
                Rectangle rectangle = new Rectangle(p, size);

                // The previously shown balloon is closed and replaced, so balloonOld always refers
                // to the latest one.
                if (balloonOld != null)
                {
                    balloonOld.Close();
                }
                balloonOld = balloon;
                balloon.Show(rectangle, false);
            }
        }

        /// <summary>Shows the action value.</summary>
        /// <param name="element">The element.</param>
        /// <param name="action">The action.</param>
        private void showActionValue(Element element, PrireNor.PM.BusinessEntities.Actions.Action action)
        {
            // Any balloon still open is closed before the action is handled.
            if (this.balloonOld != null)
            {
                this.balloonOld.Close();
            }
            this.Cursor = Cursors.Arrow;

            /*First is confirm the type and data */
            if (action.Type != ActionType.ActivityActionOpenWindow)
            {
                /* Validate the action types to do the display or selection */
                if (action.CustomProperty != null)
                {

                    // Actions that do not open a window are not shown as tooltips. With a
                    // CustomProperty, the DisplayName is passed to OS.OpenUrl; otherwise the
                    // Content is, and the method returns here.
                    PrireNor.PM.Util.OS.OpenUrl(action.DisplayName);
                }
                else
                {
                    PrireNor.PM.Util.OS.OpenUrl(action.Content);
                }
                return;
            }
            else
            {
                // Fallback point, 100 pixels in from the parent form's width and height; it is
                // used as is when there is no element.
                Point point = new Point(this.ParentForm.Width - 100, this.ParentForm.Height - 100);
                if (element != null)
                {
                    // The element's top-left is converted to screen coordinates and shifted by the
                    // scroll offsets. This point is then replaced by the zoom-adjusted one below.
                    int x = Convert.ToInt32(element.Rectangle.X);
                    int y = Convert.ToInt32(element.Rectangle.Y);
                    point = this.PointToScreen(new Point(x, y));
                    if (this.VerticalScroll.Value > 0)
                    {
                        point.Y = point.Y - this.VerticalScroll.Value;
                    }
                    if (this.HorizontalScroll.Value > 0)
                    {
                        point.X = point.X - this.HorizontalScroll.Value;
                    }

                    // Above 100% zoom, x grows by the zoom excess applied to the element's
                    // horizontal center, and y by the excess applied to its bottom edge. With
                    // X=100, Width=40 and Zoom=150, x = 100 + 120*50/100 = 160; with Y=50 and
                    // Height=30, y = 50 + 80*50/100 = 90.
                    if (this.Zoom > 100)
                    {
                        x = Convert.ToInt32(element.Rectangle.X + (element.Rectangle.X + (element.Rectangle.Width / 2)) * (this.Zoom - 100) / 100);
                        y = Convert.ToInt32(element.Rectangle.Y + (element.Rectangle.Y + element.Rectangle.Height) * (this.Zoom - 100) / 100);
                    }

                    // Below 100% zoom, the same terms are subtracted. With X=100, Width=40 and
                    // Zoom=50, x = 100 - 120*50/100 = 40; at exactly 100, x and y stay at the
                    // element's top-left.
                    if (this.Zoom < 100)
                    {
                        x = Convert.ToInt32(element.Rectangle.X - (element.Rectangle.X + (element.Rectangle.Width / 2)) * (100 - this.Zoom) / 100);
                        y = Convert.ToInt32(element.Rectangle.Y - (element.Rectangle.Y + element.Rectangle.Height) * (100 - this.Zoom) / 100);
                    }

                    // The adjusted point is converted to screen coordinates and shown with the
                    // action's DisplayName as the tooltip text.
                    point = this.PointToScreen(new Point(x, y));
                    this.setToolTipInfo(action.DisplayName, element, point);
                }
                else
                {
                    // With no element, the fallback point is used and the tooltip anchor gets an
                    // empty size.
                    this.setToolTipInfo(action.DisplayName, element, point);
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Attach a intermediate event in activity
        /// </summary>
        /// <param name="sender">MenuManage</param>
        /// <param name="e">tool event arg</param>
        private void onMenuManagerAttachEventToolClick(
            object sender,
            EventDetailEventArgs e)
        {
            // Only an activity shape whose element is an Activity gets an attached event; other
            // selections do nothing.
            if (activeElement is ActivityShape)
            {
                ActivityShape shape = (ActivityShape)activeElement;
                Activity activity = shape.BpmnElement as Activity;

                if (activity != null)
                {
                    //
                    // Create the event element
                    //
                    BaseShape targetElement = null;
                    // For an Error detail, an ErrorTask shape is requested at the shape's X plus
                    // half its width plus 50, and its Y plus one and a half heights plus 50. A
                    // shape at (200,100) sized 100x60 gives (300,240).
                    if (e.EventDetailType == EventDetailType.Error)
                    {
                        BaseShape errorProcess = PrireNor.PM.UI.Shapes.ShapeFactory.Default.Create(TaskType.ErrorTask);
                        if (errorProcess != null)
                        {
                            errorProcess.X = shape.X + shape.Width * 0.5f + 50.0f;
                            errorProcess.Y = shape.Y + shape.Height * 1.5f + 50.0f;

                            GraphicalProperties graphicalProperties = errorProcess.GraphicalProperties;
                            GraphicalElementEventArgs args = this.createGraphicalElementEventArgs();
                            args.GraphicalProperties = graphicalProperties;
                            args.ElementType = errorProcess.BpmnElementType;
                            // The task is added through OnAddingElement. If args.GraphicalElement
                            // is set afterwards, the new shape is found by its Id and becomes the
                            // connector's end.
                            this.OnAddingElement(args);

                            if (args.GraphicalElement != null)
                            {
                                targetElement = this[args.GraphicalElement.Id];
                            }
                        }

                    }

                    //
                    // Create connector
                    //
                    GraphicalElementDescriptor element = new GraphicalElementDescriptor();
                    // The descriptor describes the intermediate event to attach, carrying the
                    // detail type chosen in the menu.
                    element.Type = GraphicalElementType.FlowObject;
                    element.FlowObjectDescription.Type = FlowObjectType.Event;
                    element.FlowObjectDescription.EventDescription.Type = EventType.Intermediate;
                    element.FlowObjectDescription.EventDescription.EventDetailType = e.EventDetailType;

                    ConnectingShape connectorAttach = PrireNor.PM.UI.Shapes.ShapeFactory.Default.Create(ConnectingObjectType.AttachedElement);
                    // The connector starts at a free bottom port of the activity and gets this
                    // diagram as its container before its end is placed.
                    connectorAttach.Start.Port = (Port)shape.GetFreePort(PortOrientation.Bottom);
                    connectorAttach.InternalSetContainer(this);
                    if (targetElement != null)
                    {
                        // With an error task, the connector ends on that shape; otherwise the end
                        // is a free point.
                        connectorAttach.End.Shape = targetElement;
                    }
                    else
                    {
                        // The free end sits 100 to the right of and 150 below the start port.
                        connectorAttach.End.Location = new PointF(
                            connectorAttach.Start.Location.X + 100.0f,
                            connectorAttach.Start.Location.Y + 150.0f
                            );
                    }

                    // Only the connector's first point goes into the graphical properties; the
                    // full route is passed separately as ConnectorPoints.
                    GraphicalProperties gpConn = new GraphicalProperties();
                    gpConn.X = connectorAttach.FirstPoint.X;
                    gpConn.Y = connectorAttach.FirstPoint.Y;

                    // The args carry the diagram Id, the sub-process Id when one is being edited,
                    // the target activity, the descriptor, the start port key and, when there is a
                    // target, its element Id.
                    AttachedEventEventArgs connAttach =
                        new AttachedEventEventArgs(this.editedDiagram.Id);

                    if (this.editedSubProcess != null)
                    {
                        connAttach.SubProcessId = this.editedSubProcess.Id;
                    }

                    connAttach.Target = activity;
                    connAttach.ElementType = element;
                    connAttach.GraphicalProperties = gpConn;
                    connAttach.ConnectorPoints = connectorAttach.PointsList;
                    connAttach.StartPort = connectorAttach.Start.Port.Key;

                    if (targetElement != null &&
                        targetElement.BpmnElement != null)
                    {
                        connAttach.EndElementId = targetElement.BpmnElement.Id;
                    }

                    // The attachment is requested by raising OnAttachingEvent.
                    this.OnAttachingEvent(connAttach);
                }
            }
        }

        /// <summary>Change event detail.</summary>
        /// <param name="sender">MenuManage</param>
        /// <param name="e">tool event arg</param>
        private void onMenuManagerEventDetailToolClick(
            object sender,
            EventDetailEventArgs e)
        {
            // The event is cloned and the new detail is applied to the clone, not to the shape's
            // current element.
            Event newEvent = null;
            if (activeElement is EventShape)
            {
                EventShape shape = (EventShape)activeElement;
                newEvent = (Event)shape.BpmnElement.Clone();
            }
            else if (activeElement is ConnectingEventShape)
            {
                // Connecting event shapes expose their event through BpmnEvent rather than
                // BpmnElement.
                ConnectingEventShape shape = (ConnectingEventShape)activeElement;
                newEvent = (Event)shape.BpmnEvent.Clone();
            }

            // A selection that is neither kind of event shape leaves newEvent null, and nothing is
            // raised.
            if (newEvent != null)
            {
                ElementFactory.GetElementFactory().SetEventDetails(newEvent, e.EventDetailType);

                GraphicalElementEventArgs args = this.createGraphicalElementEventArgs();
                args.GraphicalElement = newEvent;
                this.OnChangingElementProperties(args);
            }
        }

        /// <summary>Changes the gateway type.</summary>
        /// <param name="sender">MenuManage</param>
        /// <param name="e">tool event arg</param>
        private void onMenuManagerGatewayTypeToolClick(
            object sender,
            GatewayTypeEventArgs e)
        {
            // The gateway's new type and exclusive type travel in a descriptor, alongside the
            // unchanged element, through OnChangingElementType.
            if (activeElement is GatewayShape)
            {
                Gateway shape = (Gateway)((GatewayShape)activeElement).BpmnElement;

                GraphicalElementDescriptor element = new GraphicalElementDescriptor();
                element.Type = GraphicalElementType.FlowObject;
                element.FlowObjectDescription.Type = FlowObjectType.Gateway;
                element.FlowObjectDescription.GatewayDescription.Type = e.GatewayType;
                element.FlowObjectDescription.GatewayDescription.ExclusiveType = e.ExclusiveType;

                GraphicalElementEventArgs args = this.createGraphicalElementEventArgs();
                args.GraphicalElement = shape;
                args.ElementType = element;

                this.OnChangingElementType(args);
            }
        }

        /// <summary>
        /// Go to reference
        /// </summary>
        /// <param name="sender">MenuManage</param>
        /// <param name="e">shape event arg</param>
        private void onMenuManagerGoToReferenceToolClick(object sender, ShapeEventArgs e)
        {
            // Selects the referenced element only when both the shape and its BPMN element are
            // present.
            if (e.Shape != null && e.Shape.BpmnElement != null)
            {
                this.SelectElement(e.Shape.BpmnElement);
            }
        }

        /// <summary>Go to parent process</summary>
        /// <param name="sender">MenuManage</param>
        /// <param name="e">element event arg</param>
        private void onMenuManagerGoToParentToolClick(object sender, GraphicalElementEventArgs e)
        {
        }

        /// <summary>Changes the type of the loop.</summary>
        /// <param name="sender">MenuManage</param>
        /// <param name="e">tool event arg</param>
        private void onMenuManagerLoopTypeToolClick(object sender, LoopTypeEventArgs e)
        {
            // Only activity shapes whose element is an Activity are handled.
            if (activeElement is ActivityShape)
            {
                Activity activity = ((ActivityShape)activeElement).BpmnElement as Activity;

                if (activity != null)
                {
                    // The clone gets the new loop type, and both loop detail objects are cleared,
                    // so settings from the previous loop kind are not carried into the request.
                    Activity clone = (Activity)activity.Clone();
                    clone.LoopType = e.LoopType;
                    clone.MultiInstanceLoop = null;
                    clone.StandardLoop = null;
                    
                    GraphicalElementEventArgs args = this.createGraphicalElementEventArgs();
                    args.GraphicalElement = clone;
                    this.OnChangingElementProperties(args);
                }
            }
        }

        /// <summary>Changes the type of the sub process.</summary>
        /// <param name="sender">MenuManage</param>
        /// <param name="e">tool event arg</param>
        private void onMenuManagerSubProcessTypeToolClick(object sender, SubProcessTypeEventArgs e)
        {
            // An embedded sub-process that holds elements asks for confirmation first. Other
            // sub-processes go straight to the type change below.
            if (activeElement is SubProcessShape)
            {
                SubProcess subProcess = (SubProcess)((SubProcessShape)activeElement).BpmnElement;

                if (subProcess is EmbeddedSubProcess)
                {
                    if (((EmbeddedSubProcess)subProcess).GraphicalElements.Count > 0)
                    {
                        if (e.SubProcessType == SubProcessType.Reusable)
                        {
                            DialogResult result = MessageBoxPrireNor.Show(
                                this,
                                Messages.EmbeddedToReusableConfirm,
                                Messages.SubProcessTypeCaption,
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question);

                            // Cancel aborts the change.
                            if (result == DialogResult.Cancel)
                            {
                                return;
                            }

                            // Yes turns the sub-process into a reusable process through an
                            // EmbeddedToReusableProcess refactor and returns. No falls through to
                            // a plain type change.
                            if (result == DialogResult.Yes)
                            {
                                RefactorEventArgs refactor = new RefactorEventArgs();
                                refactor.DiagramId = this.editedDiagram.Id;
                                refactor.Type = RefactorType.EmbeddedToReusableProcess;
                                refactor.Elements = new List<GraphicalElement>();
                                refactor.Elements.Add(subProcess);

                                if (this.editedSubProcess != null)
                                {
                                    refactor.SubProcessId = this.editedSubProcess.Id;
                                }

                                this.OnDoingRefactor(refactor);
                                return;
                            }
                        }
                        else
                        {
                            // Any target type other than Reusable asks a Yes/No question, and No
                            // aborts the change.
                            DialogResult result = MessageBoxPrireNor.Show(
                                this,
                                Messages.EmbeddedTypeChangeConfirm,
                                Messages.SubProcessTypeCaption,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question);

                            if (result == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                }

                // The descriptor describes a sub-process activity of the chosen sub-process type,
                // raised with the current element through OnChangingElementType.
                GraphicalElementDescriptor element = new GraphicalElementDescriptor();
                element.Type = GraphicalElementType.FlowObject;
                element.FlowObjectDescription.Type = FlowObjectType.Activity;
                element.FlowObjectDescription.ActivityDescription.Type = ActivityType.SubProcess;
                element.FlowObjectDescription.ActivityDescription.SubProcessType = e.SubProcessType;

                GraphicalElementEventArgs args = this.createGraphicalElementEventArgs();
                args.GraphicalElement = subProcess;
                args.ElementType = element;

                this.OnChangingElementType(args);
            }
            else if (activeElement is TaskShape)
            {
                // A task becomes a sub-process through a ChangeElementToSubProcess refactor, not
                // through a type change.
                TaskShape shape = (TaskShape)activeElement;
                Task graphicalElement = (Task)shape.BpmnElement;
                //Get and store the in and out connectors to keep this connections
                List<ConnectingShape> inConnectors = shape.InConnectors;
                // The connector lists are read from the old shape before the refactor, so they can
                // be reattached afterwards.
                List<ConnectingShape> outConnectors = shape.OutConnectors;

                //Call the refactor controller
                RefactorEventArgs refactor = new RefactorEventArgs();
                refactor.DiagramId = this.editedDiagram.Id;
                refactor.Type = RefactorType.ChangeElementToSubProcess;
                refactor.Elements = new List<GraphicalElement>();
                refactor.Elements.Add(graphicalElement);

                if (this.editedSubProcess != null)
                {
                    refactor.SubProcessId = this.editedSubProcess.Id;
                }

                this.OnDoingRefactor(refactor);

                //Get again the new sub process shape
                BaseShape newShape = this[graphicalElement.Id];

                // If a shape exists under that Id, incoming connectors get it as their end and
                // outgoing connectors get it as their start. With no shape found, the connectors
                // are left as they were.
                if (newShape != null)
                {
                    //Update the connectors
                    foreach (ConnectingShape inConn in inConnectors)
                    {
                        inConn.End.Shape = newShape;
                    }
                    foreach (ConnectingShape outConn in outConnectors)
                    {
                        outConn.Start.Shape = newShape;
                    }
                }
            }
        }

        /// <summary>Changes the type of the task.</summary>
        /// <param name="sender">MenuManage</param>
        /// <param name="e">tool event arg</param>
        private void onMenuManagerTaskTypeToolClick(object sender, TaskTypeEventArgs e)
        {
            // The task's new type travels in a descriptor, alongside the unchanged element,
            // through OnChangingElementType.
            if (activeElement is TaskShape)
            {
                Task shape = (Task)((TaskShape)activeElement).BpmnElement;

                GraphicalElementDescriptor element = new GraphicalElementDescriptor();
                element.Type = GraphicalElementType.FlowObject;
                element.FlowObjectDescription.Type = FlowObjectType.Activity;
                element.FlowObjectDescription.ActivityDescription.Type = ActivityType.Task;
                element.FlowObjectDescription.ActivityDescription.TaskType = e.TaskType;

                GraphicalElementEventArgs args = this.createGraphicalElementEventArgs();
                args.GraphicalElement = shape;
                args.ElementType = element;

                this.OnChangingElementType(args);
            }
        }

        /// <summary>
        /// Process click in any tool
        /// </summary>
        /// <param name="sender">MenuManage</param>
        /// <param name="e">tool event arg</param>
        private void onMenuManagerToolClick(object sender, ToolClickEventArgs e)
        {

            // Tool keys are matched exactly and are case-sensitive; a key with no case does
            // nothing.
            switch (e.Tool.Key)
            {
                case "EditText":
                    editElementText(activeElement);
                    break;

                case "MoveToDiagram":
                    moveToDiagram();
                    break;

                case "EditSubProcess":
                    editSubProcess();
                    break;

                case "ExpandCollapse":
                    expandCollapseSubProcess();
                    // After expanding or collapsing, the overview window's shared instance is
                    // refreshed.
                    PrireNor.PM.UI.Controls.Overview.FrmOverview.Instance.Refresh();
                    break;

                case "IsATransaction":
                    changeIsATransaction();
                    break;

                case "IsAdHoc":
                    changeIsAdHoc();
                    break;

                case "Remove":
                    // Remove acts only on a selected lane or milestone; any other active element
                    // is ignored.
                    if (activeElement is LaneShape)
                    {
                        removeLane();
                    }
                    else if (activeElement is MilestoneShape)
                    {
                        removeMilestone();
                    }
                    break;

                case "ReverseConnector":
                    reverseConnector();
                    break;

                case "MainPoolProperties":
                    showPoolProperties();
                    break;
                case "ElementProperties":
                    showProperties();
                    break;

                case "IsThrow":
                    changeIsThrow();
                    break;

                case "Cut":
                    // Cut and Copy are passed to DoCommand by lower-case name, while Paste goes
                    // through doPasteInPlace.
                    DoCommand("cut");
                    break;

                case "Copy":
                    DoCommand("copy");
                    break;

                case "Paste":
                    this.doPasteInPlace();
                    break;

                case "AttachFile":
                    this.manageAttachments();
                    break;

                case "ShowMarker":
                    changeShowMarker();
                    break;
            }
        }

        #region IDiagramView Members
        #endregion
    }
}
