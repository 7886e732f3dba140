/*
 * Context-menu actions for the flowchart control, plus the handler that runs when a connector on
 * the canvas is reported invalid. Most actions follow the same path: check the type of
 * activeElement, clone its BPMN element, then flip a flag or edit the clone in a modal
 * ControlDialog. The clone is handed to an event such as OnChangingElementProperties,
 * OnMovingProcess or OnRemovingElement; the shown code never writes to the original element. Two
 * actions change shapes directly: reverseConnector swaps a connector's ends between Suspend and
 * Resume, and expandCollapseSubProcess loads an image through projectManager before expanding.
 * onConnectorInvalid compares the connector's docking and route with its BPMN connecting object
 * and raises OnChangingConnector only when they differ. All of these read the shared fields
 * activeElement, editedDiagram, editedSubProcess and project.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessEntities.Interfaces;
using System.Web;
using PrireNor.PM.Resources;
using PrireNor.PM.BusinessLogic;
using System.IO;
using PrireNor.PM.Util;
using PrireNor.PM.UI.Shapes;
using Activity = PrireNor.PM.BPMN.Activity;
using DateTime = System.DateTime;
using PrireNor.PM.UI.Controls.Property;
using System.Xml.Serialization;
using Pool = PrireNor.PM.BPMN.Pool;
using Lane = PrireNor.PM.BPMN.Lane;
using PrireNor.PM.Resources.General;
using PrireNor.PM.BusinessEntities;

using PrireNor.PM.Resources.UI;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.Persistence;
using SequenceFlow = PrireNor.PM.BPMN.SequenceFlow;
using MessageFlow = PrireNor.PM.BPMN.MessageFlow;
using Association = PrireNor.PM.BPMN.Association;
using MessagePort = Crainiate.ERM4.MessagePort;
using Flowchart = Crainiate.ERM4.Flowcharting.Flowchart;
using ElementEventArgs = Crainiate.ERM4.ElementEventArgs;
using DataObject = PrireNor.PM.BPMN.DataObject;

namespace PrireNor.PM.UI.Controls
{
    /// <summary>
    /// Flowcharting Control
    /// </summary>
    public partial class DiagramFlowChart : Flowchart,
        IDiagramEvents,
        IElementEvents,
        IDiagramView
    {
        #region Context Menu

        /// <summary>
        /// Move process to another diagram.
        /// </summary>
        private void moveToDiagram()
        {
            // Only a pool shape can be moved; with any other active element, or none, the method
            // does nothing.
            if (activeElement is PoolShape)
            {
                PoolShape shape = (PoolShape)activeElement;
                List<BusinessProcessDiagram> destinationDiagrams = new List<BusinessProcessDiagram>();

                // Possible targets are all project diagrams that accept more than one process,
                // except the diagram being edited, which CompareTo on the Ids identifies when it
                // returns 0.
                foreach (BusinessProcessDiagram diagram in project.Diagrams)
                {
                    if (!diagram.OnlyOneProcess
                        && diagram.Id.CompareTo(editedDiagram.Id) != 0)
                    {
                        destinationDiagrams.Add(diagram);
                    }
                }

                using (var diagramRadioList = new SelectionRadioList())
                {
                    diagramRadioList.Message = Messages.SelectDiagramToMove;
                    // DisplayMember shows each diagram's name, and ValueMember makes the checked
                    // item's DataValue the diagram's Id, which is cast further down.
                    diagramRadioList.DisplayMember = "Name";
                    diagramRadioList.ValueMember = "Id";
                    diagramRadioList.DataSource = destinationDiagrams;
                    diagramRadioList.CheckSelected = true;
                    // The list is 18 pixels high per diagram, so four candidates give a 350 x 72
                    // list.
                    diagramRadioList.Size = new Size(350, 18 * destinationDiagrams.Count);
                    using (var controlDialog = new ControlDialog())
                    {
                        controlDialog.Text = Messages.MoveToDiagramCaption;
                        controlDialog.Control = diagramRadioList;
                        controlDialog.MaximizeBox = false;
                        controlDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                        // The move is raised only on OK; cancelling or closing the dialog leaves
                        // the model as it is.
                        if (controlDialog.ShowDialog() == DialogResult.OK)
                        {
                            // The event args carry the current diagram's Id as the source, the
                            // pool's BPMN element as the item to move, and the chosen diagram as
                            // NewContainerId.
                            GraphicalElementEventArgs e = new GraphicalElementEventArgs(editedDiagram.Id);
                            e.GraphicalElement = shape.BpmnElement;
                            e.NewContainerId = (PrireNor.PM.BPMN.Object)diagramRadioList.CheckedItem.DataValue;
                            OnMovingProcess(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes IsAdHoc property for embedded subprocess.
        /// </summary>
        private void changeIsAdHoc()
        {
            // Only a subprocess shape whose element is an EmbeddedSubProcess is toggled; the "as"
            // cast gives null for other subprocess kinds, which then do nothing.
            if (activeElement is SubProcessShape)
            {
                EmbeddedSubProcess tempSubProcess = ((SubProcessShape)activeElement).BpmnElement as EmbeddedSubProcess;

                if (tempSubProcess != null)
                {
                    // The flag is flipped on a clone, and the clone is what the change event
                    // carries.
                    EmbeddedSubProcess newSubProcess = (EmbeddedSubProcess)tempSubProcess.Clone();
                    newSubProcess.AdHoc = !newSubProcess.AdHoc;

                    GraphicalElementEventArgs e = this.createGraphicalElementEventArgs();
                    e.GraphicalElement = newSubProcess;
                    OnChangingElementProperties(e);
                }
            }
        }

        /// <summary>
        /// Changes IsThrow property for an event.
        /// </summary>
        private void changeIsThrow()
        {
            if (activeElement is EventShape)
            {
                // The "as" cast lets only intermediate events through; any other event kind yields
                // null and the method ends.
                IntermediateEvent tempEvent = ((EventShape)activeElement).BpmnElement as IntermediateEvent;

                if (tempEvent != null)
                {
                    IntermediateEvent newEvent = (IntermediateEvent)tempEvent.Clone();
                    GraphicalElementEventArgs e = this.createGraphicalElementEventArgs();
                    // The switch reads the trigger type from the original event but changes the
                    // clone's trigger, so the original detail objects are not touched here.
                    switch (tempEvent.Trigger.EventDetailType)
                    {
                        case EventDetailType.Message:
                            // With a single Message trigger, only the first detail is flipped; the
                            // cast relies on that detail being a MessageEventDetail.
                            MessageEventDetail tempMessage = (MessageEventDetail)newEvent.Trigger[0];
                            tempMessage.IsThrow = !tempMessage.IsThrow;
                            e.GraphicalElement = newEvent;
                            break;

                        case EventDetailType.Signal:
                            // The Signal case does the same as the Message case, with a
                            // SignalEventDetail as the first detail.
                            SignalEventDetail tempSignal = (SignalEventDetail)newEvent.Trigger[0];
                            tempSignal.IsThrow = !tempSignal.IsThrow;
                            e.GraphicalElement = newEvent;
                            break;

                        case EventDetailType.Multiple:
                            // For Multiple triggers, the event-level flag is inverted from the
                            // original's value and then copied onto every Message and Signal
                            // detail, so their flags match even if they differed before. For
                            // example, original IsThrow false gives clone true, and all message
                            // and signal details become true. Other detail types are left
                            // unchanged.
                            newEvent.IsThrow = !tempEvent.IsThrow;
                            // The details are set on the clone's trigger, not on the original
                            // event's.
                            foreach (EventDetail detail in newEvent.Trigger)
                            {
                                switch (detail.EventDetailType)
                                {
                                    case EventDetailType.Message:
                                        ((MessageEventDetail)detail).IsThrow = newEvent.IsThrow;
                                        break;
                                    case EventDetailType.Signal:
                                        ((SignalEventDetail)detail).IsThrow = newEvent.IsThrow;
                                        break;
                                }
                            }
                            e.GraphicalElement = newEvent;
                            break;
                    }

                    // The change is raised only when GraphicalElement is non-null; each of the
                    // three handled trigger types assigns the clone before reaching this check.
                    if (e.GraphicalElement != null)
                    {
                        OnChangingElementProperties(e);
                    }
                }
            }
        }

        /// <summary>
        /// Changes IsATransaction property for a subprocess.
        /// </summary>
        private void changeIsATransaction()
        {
            if (activeElement is SubProcessShape)
            {
                // Unlike changeIsAdHoc, any SubProcess is accepted here, not only embedded ones.
                SubProcess oldSubProcess = ((SubProcessShape)activeElement).BpmnElement as SubProcess;

                if (oldSubProcess != null)
                {
                     SubProcess newSubProcess = (SubProcess)oldSubProcess.Clone();
                     newSubProcess.IsATransaction = !newSubProcess.IsATransaction;

                    GraphicalElementEventArgs e = this.createGraphicalElementEventArgs();
                    e.GraphicalElement = newSubProcess;
                    OnChangingElementProperties(e);
                }
            }
        }

        /// <summary>
        /// Changes ShowMarker property for a gateway.
        /// </summary>
        private void changeShowMarker()
        {
            if (activeElement is GatewayShape)
            {
                // Only data-based gateways have their marker toggled; other gateway types give
                // null and are ignored.
                DataBasedGateway tempGateway = ((GatewayShape)activeElement).BpmnElement as DataBasedGateway;

                if (tempGateway != null)
                {
                    DataBasedGateway newGateway = (DataBasedGateway)tempGateway.Clone();
                    newGateway.MarkerVisible = !newGateway.MarkerVisible;

                    GraphicalElementEventArgs e = this.createGraphicalElementEventArgs();
                    e.GraphicalElement = newGateway;
                    OnChangingElementProperties(e);
                }
            }
        }

        /// <summary>
        /// Edit SubProcess.
        /// </summary>
        private void editSubProcess()
        {
            if (activeElement is SubProcessShape)
            {
                // The SubProcess check only guards the call; the event receives the shape itself
                // wrapped in the diagramming library's ElementEventArgs, not a clone of the BPMN
                // element.
                SubProcess subProcess = ((SubProcessShape)activeElement).BpmnElement as SubProcess;
                if (subProcess != null)
                {
                    OnSubProcessEdit(new ElementEventArgs(activeElement));
                }
            }
        }

        /// <summary>
        /// Expand/Collapse Subprocess.
        /// </summary>
        private void expandCollapseSubProcess()
        {
            if (activeElement is SubProcessShape)
            {
                SubProcessShape subProcessShape = (SubProcessShape)activeElement;
                // Collapsing needs nothing more, but expanding needs projectManager to supply the
                // image first. Without it, a collapsed subprocess stays collapsed and nothing is
                // reported.
                if (subProcessShape.Expanded)
                {
                    subProcessShape.Expanded = false;
                }
                else
                {
                    if (projectManager != null)
                    {
                        #region Set important properties

                        // The image is fetched for this diagram and subprocess before Expanded is
                        // set to true, so the shape already holds its picture when it switches to
                        // the expanded view.
                        subProcessShape.SubProcessImage = projectManager.GetProcessImage(
                            editedDiagram.Id,
                            (SubProcess)subProcessShape.BpmnElement);

                        #endregion

                        subProcessShape.Expanded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Remove lane.
        /// </summary>
        private void removeLane()
        {
            if ((activeElement is LaneShape))
            {
                LaneShape shape = (LaneShape)activeElement;
                // The cast assumes every LaneShape wraps a Lane as its BpmnElement.
                var tempLane = (Lane)shape.BpmnElement;
                var eventArgs = new GraphicalElementEventArgs(editedDiagram.Id);
                eventArgs.GraphicalElement = tempLane;

                // The question is asked only when the lane contains elements; an empty lane is
                // removed straight away with Recursive left at its default.
                if (tempLane.GetElements().Count > 0)
                {
                    var dialogResult = MessageBoxPrireNor.Show(
                        String.Format(Messages.RemoveContainerConfirm, ShapeTypeStrings.Lane),
                        Messages.ApplicationTitle,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Cancel stops the removal. Yes sets Recursive so the contained elements are
                    // removed too. No falls through and removes the lane with Recursive unchanged.
                    switch (dialogResult)
                    {
                        case DialogResult.Cancel:
                            return;

                        case DialogResult.Yes:
                            eventArgs.Recursive = true;

                            break;
                    }
                }

                OnRemovingElement(eventArgs);
            }
        }

        /// <summary>
        /// Remove Milestone
        /// </summary>
        private void removeMilestone()
        {
            if ((activeElement is MilestoneShape))
            {
                MilestoneShape shape = (MilestoneShape)activeElement;
                var tempMilestone = (Milestone)shape.BpmnElement;
                var eventArgs = new GraphicalElementEventArgs(editedDiagram.Id);
                eventArgs.GraphicalElement = tempMilestone;

                // Works like removeLane, but the confirmation text is formatted with the literal
                // name "Milestone" instead of a resource string.
                if (tempMilestone.GetElements().Count > 0)
                {
                    var dialogResult = MessageBoxPrireNor.Show(
                        String.Format(Messages.RemoveContainerConfirm, "Milestone"),
                        Messages.ApplicationTitle,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    switch (dialogResult)
                    {
                        case DialogResult.Cancel:
                            return;

                        case DialogResult.Yes:
                            eventArgs.Recursive = true;

                            break;
                    }
                }

                OnRemovingElement(eventArgs);
            }
        }

        /// <summary>
        /// Switch start and end points of an edge.
        /// </summary>
        private void reverseConnector()
        {
            if (activeElement is ConnectingShape)
            {
                ConnectingShape shape = (ConnectingShape)activeElement;

                #region Variable definition

                BaseShape startShape = null;
                BaseShape endShape = null;
                Port startPort = null;
                Port endPort = null;
                PointF startPoint;
                PointF endPoint;
                ArrayList points;

                #endregion

                #region Get parameters of the shape

                // Both ends are read before anything is reassigned, because the reverse step
                // writes to End first and would otherwise lose the old end data that Start then
                // needs.
                startPoint = shape.Start.Location;
                endPoint = shape.End.Location;
                points = shape.Points;

                // Each end is docked to a shape, docked to a port, or free at a location; a shape
                // wins over a port when both are present.
                if (shape.Start.Shape != null)
                {
                    startShape = (BaseShape)shape.Start.Shape;
                }
                else if (shape.Start.Port != null)
                {
                    startPort = (Port)shape.Start.Port;
                }
                if (shape.End.Shape != null)
                {
                    endShape = (BaseShape)shape.End.Shape;
                }
                else if (shape.End.Port != null)
                {
                    endPort = (Port)shape.End.Port;
                }

                #endregion

                #region Reverse

                // Suspend holds back updates while both ends are rewired; Resume releases them and
                // Refresh repaints the control afterwards.
                Suspend();
                // The old start becomes the new end, using whichever form of attachment it had:
                // shape, port, or a bare location.
                if (startShape != null)
                {
                    shape.End.Shape = startShape;
                }
                else if (startPort != null)
                {
                    shape.End.Port = startPort;
                }
                else
                {
                    shape.End.Location = startPoint;
                }

                // The old end becomes the new start in the same way.
                if (endShape != null)
                {
                    shape.Start.Shape = endShape;
                }
                else if (endPort != null)
                {
                    shape.Start.Port = endPort;
                }
                else
                {
                    shape.Start.Location = endPoint;
                }

                // The route points are reversed so the path runs from the new start; for example
                // [A, B, C] becomes [C, B, A] before SetRoutePoints applies it.
                points.Reverse();
                shape.SetRoutePoints(points);

                shape.Invalidate();
                Resume();
                Refresh();

                #endregion
            }
        }

        /// <summary>
        /// Show dialog to change Properties of the process.
        /// </summary>
        private void showPoolProperties()
        {
            // Pool properties always come from the diagram's main pool, whatever element is
            // active; if the diagram has no main pool, no dialog opens.
            Pool tempPool = editedDiagram.GetMainPool();

            if (tempPool != null)
            {
                using (var newPropertiesControl = new ElementProperties())
                {
                    // The dialog edits a clone, and on OK the control's Element property is read
                    // back, so the object that is raised is whatever the properties control holds
                    // at that point.
                    var newPool = (Pool)tempPool.Clone();
                    newPropertiesControl.Diagram = editedDiagram;
                    newPropertiesControl.SubProcess = editedSubProcess;
                    newPropertiesControl.Project = project;

                    newPropertiesControl.Element = newPool;

                    using (var controlDialog = new ControlDialog())
                    {
                        controlDialog.Text = Messages.ElementPropertiesCaption;
                        controlDialog.Control = newPropertiesControl;
                        controlDialog.MaximizeBox = false;
                        controlDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                        if (controlDialog.ShowDialog() == DialogResult.OK)
                        {
                            // The event args are built here directly from the diagram Id, not
                            // through createGraphicalElementEventArgs as in the other property
                            // actions.
                            GraphicalElementEventArgs e = new GraphicalElementEventArgs(editedDiagram.Id);
                            e.GraphicalElement = (GraphicalElement)newPropertiesControl.Element;

                            OnChangingElementProperties(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Show dialog to change Properties of the object or diagram.
        /// </summary>
        private void showProperties()
        {
            GraphicalElement bpmnElement = null;

            // Target selection: a selected node shape gives its BPMN element, and a selected
            // connector gives its event or connecting object. With nothing selected while inside a
            // subprocess, the subprocess itself is chosen; if nothing is chosen, the diagram is
            // edited further down.
            if (activeElement != null)
            {
                if (activeElement is BaseShape)
                {
                    bpmnElement = ((BaseShape)activeElement).BpmnElement;
                }
                else if (activeElement is ConnectingShape)
                {
                    // The connecting-event check comes first because such a shape is also a
                    // ConnectingShape, but its properties belong to the event and not to the
                    // connecting object.
                    if (activeElement is ConnectingEventShape)
                    {
                        bpmnElement = ((ConnectingEventShape)activeElement).BpmnEvent;
                    }
                    else
                    {
                        bpmnElement = ((ConnectingShape)activeElement).BpmnConnectingObject;
                    }
                }
            }
            else if (editedDiagram != null && editedSubProcess != null)
            {
                bpmnElement = editedSubProcess;
            }

            if (bpmnElement != null)
            {
                // Artifacts other than DataObject are skipped. Because bpmnElement is then
                // non-null, the diagram branch below is not reached either, so no dialog appears.
                if (!(bpmnElement is Artifact) || bpmnElement is DataObject)
                {
                    using (var newPropertiesControl = new ElementProperties())
                    {
                        var newElement = (GraphicalElement)((BPMNElement)bpmnElement).Clone();
                        newPropertiesControl.Diagram = editedDiagram;
                        newPropertiesControl.SubProcess = editedSubProcess;
                        newPropertiesControl.Project = project;

                        newPropertiesControl.Element = newElement;

                        using (var controlDialog = new ControlDialog())
                        {
                            controlDialog.Text = Messages.ElementPropertiesCaption;
                            controlDialog.Control = newPropertiesControl;
                            controlDialog.MaximizeBox = false;
                            controlDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                            if (controlDialog.ShowDialog() == DialogResult.OK)
                            {
                                GraphicalElementEventArgs e = this.createGraphicalElementEventArgs();
                                e.GraphicalElement = (GraphicalElement)newPropertiesControl.Element;
                                // When the element being edited is the subprocess currently open
                                // (compared by reference), SubProcessId is set to the subprocess
                                // that contains it. It is set to null when that subprocess sits
                                // directly in the diagram.
                                if (editedSubProcess != null && editedSubProcess == bpmnElement)
                                {
                                    var tempSubProcess = editedDiagram.GetParentSubProcess(bpmnElement);
                                    if (tempSubProcess != null)
                                    {
                                        e.SubProcessId = tempSubProcess.Id;
                                    }
                                    else
                                    {
                                        e.SubProcessId = null;
                                    }
                                }

                                OnChangingElementProperties(e);
                            }
                        }
                    }
                }
            }
            else if (editedDiagram != null)
            {
                using (var newPropertiesControl = new ElementProperties())
                {
                    // A clone of the diagram is edited, while the original diagram is still passed
                    // as Diagram to give the control its context.
                    var newDiagram = (BusinessProcessDiagram)((BPMNElement)editedDiagram).Clone();
                    newPropertiesControl.Diagram = editedDiagram;
                    newPropertiesControl.SubProcess = editedSubProcess;
                    newPropertiesControl.Project = project;

                    newPropertiesControl.Element = newDiagram;

                    using (var controlDialog = new ControlDialog())
                    {
                        controlDialog.Text = Messages.DiagramPropertiesCaption;
                        controlDialog.Control = newPropertiesControl;
                        controlDialog.MaximizeBox = false;
                        controlDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                        if (controlDialog.ShowDialog() == DialogResult.OK)
                        {
                            newDiagram = (BusinessProcessDiagram)newPropertiesControl.Element;
                            var e = new DiagramEventArgs(newDiagram);

                            OnChangingDiagramProperties(e);
                        }
                    }
                }
            }
        }
        #endregion

        #region "DiagramFlowChart events handlers"

        /// <summary>
        /// Handles the ConnectorInvalid event of the shape control.
        /// </summary>
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        private void onConnectorInvalid(object sender, EventArgs e)
        {
            // Senders that are not connecting shapes are ignored.
            var shape = sender as ConnectingShape;

            if (shape != null)
            {
                var connectingObjectEventArgs = new ConnectingObjectEventArgs();
                connectingObjectEventArgs.DiagramId = editedDiagram.Id;
                // The payload carries a clone of the connecting object, together with the new end
                // Ids, ports and points gathered below.
                connectingObjectEventArgs.ConnectingObject = (ConnectingObject)((BPMNElement)shape.BpmnConnectingObject).Clone();

                if (editedSubProcess != null)
                {
                    connectingObjectEventArgs.SubProcessId = editedSubProcess.Id;
                }

                // The flag collects every difference between the shape's current state and its
                // BPMN object; no event is raised unless something sets it.
                bool connectionChanged = false;

                #region Setup old connectors' ids

                if (shape.Start.Docked)
                {
                    if (shape.Start.DockedElement is BaseShape)
                    {
                        var startShape = (BaseShape)shape.Start.DockedElement;
                        // For an event connector, the start Id is the event's own Id, and a change
                        // is detected against the event's Target, the activity it is attached to,
                        // not against SourceRef.
                        if (shape is ConnectingEventShape)
                        {
                            var connectingEventShape = (ConnectingEventShape)shape;
                            connectingObjectEventArgs.StartElementId = connectingEventShape.BpmnEvent.Id;

                            if (startShape.BpmnElement != connectingEventShape.BpmnEvent.Target)
                            {
                                connectionChanged = true;
                            }
                        }
                        else
                        {
                            connectingObjectEventArgs.StartElementId = startShape.BpmnElement.Id;

                            if (startShape.BpmnElement != shape.BpmnConnectingObject.SourceRef)
                            {
                                connectionChanged = true;
                            }
                        }

                        // The port key is sent only when the start is docked on a port of that
                        // shape.
                        if (shape.Start.Port != null)
                        {
                            connectingObjectEventArgs.StartPort = shape.Start.Port.Key;
                        }
                    }
                    else if (shape.Start.DockedElement is ConnectingShape)
                    {
                        // A start docked on another connector is compared with SourceRef by its
                        // connecting object, and that connector's Id is sent as the start.
                        var endLine = (ConnectingShape)shape.Start.DockedElement;
                        connectingObjectEventArgs.StartElementId = endLine.BpmnConnectingObject.Id;

                        if (endLine.BpmnConnectingObject != shape.BpmnConnectingObject.SourceRef)
                        {
                            connectionChanged = true;
                        }

                        if (shape.Start.Port != null)
                        {
                            connectingObjectEventArgs.StartPort = shape.Start.Port.Key;
                        }
                    }
                }
                else
                {
                    // An undocked start counts as a change only if the model had a source. For an
                    // event connector, the event must also have had a Target.
                    if (shape.BpmnConnectingObject.SourceRef != null)
                    {
                        if (shape is ConnectingEventShape)
                        {
                            if (((ConnectingEventShape)shape).BpmnEvent.Target != null)
                            {
                                connectionChanged = true;
                            }
                        }
                        else
                        {
                            connectionChanged = true;
                        }
                    }

                    // An event connector still reports the event's Id as its start, even when the
                    // start is not docked.
                    if (shape is ConnectingEventShape && ((ConnectingEventShape)shape).BpmnEvent != null)
                    {
                        connectingObjectEventArgs.StartElementId =
                            ((ConnectingEventShape)shape).BpmnEvent.Id;
                    }
                }

                if (shape.End.Docked)
                {
                    if (shape.End.DockedElement is BaseShape)
                    {
                        var endShape = shape.End.DockedElement as BaseShape;
                        connectingObjectEventArgs.EndElementId = endShape.BpmnElement.Id;

                        if (shape.End.Port != null)
                        {
                            connectingObjectEventArgs.EndPort = shape.End.Port.Key;
                        }

                        // When the end has moved to a different element, markers are refreshed on
                        // both the new target shape and the old one. The old shape is found by Id
                        // through the control's indexer, and only when the old target is a
                        // FlowObject.
                        if (endShape.BpmnElement != shape.BpmnConnectingObject.TargetRef)
                        {
                            connectionChanged = true;

                            if (shape.BpmnConnectingObject.TargetRef is FlowObject)
                            {
                                BaseShape oldTargetShape = (BaseShape)this
                                    [((FlowObject)shape.BpmnConnectingObject.TargetRef).Id];

                                if (oldTargetShape != null)
                                {
                                    oldTargetShape.SetUpMarkers();
                                }
                            }

                            endShape.SetUpMarkers();
                        }
                    }
                    else if (shape.End.DockedElement is ConnectingShape)
                    {
                        var targetLine = (ConnectingShape)shape.End.DockedElement;
                        connectingObjectEventArgs.EndElementId = targetLine.BpmnConnectingObject.Id;

                        // An end docked on another connector is compared with TargetRef by that
                        // connector's connecting object; no markers are refreshed in this case.
                        if (targetLine.BpmnConnectingObject != shape.BpmnConnectingObject.TargetRef)
                        {
                            connectionChanged = true;
                        }

                        if (shape.End.Port != null)
                        {
                            connectingObjectEventArgs.EndPort = shape.End.Port.Key;
                        }
                    }
                }
                else if (shape.BpmnConnectingObject.TargetRef != null)
                {
                    // The end was detached from a target it had before, so the old target's
                    // markers are refreshed.
                    connectionChanged = true;
                    if (shape.BpmnConnectingObject.TargetRef is FlowObject)
                    {
                        BaseShape oldTargetShape = (BaseShape)this
                            [((FlowObject)shape.BpmnConnectingObject.TargetRef).Id];
                        if (oldTargetShape != null)
                        {
                            oldTargetShape.SetUpMarkers();
                        }
                    }
                }

                #endregion

                // The current route is copied into a new list so the event args hold their own set
                // of points.
                connectingObjectEventArgs.ConnectorPoints = new List<PointF>();
                foreach (PointF point in shape.Points)
                {
                    connectingObjectEventArgs.ConnectorPoints.Add(point);
                }

                #region Check if the points has changed

                // A different number of points counts as a change. Otherwise the points are
                // compared pair by pair with exact float equality, and the loop stops at the first
                // mismatch; for example, old [(0,0),(10,0)] against new [(0,0),(10,5)] stops at i
                // = 1.
                if (connectingObjectEventArgs.ConnectorPoints.Count
                    != shape.BpmnConnectingObject.Points.Count)
                {
                    connectionChanged = true;
                }
                else
                {
                    for (int i = 0; i < connectingObjectEventArgs.ConnectorPoints.Count; i++)
                    {
                        PointF oldPoint = shape.BpmnConnectingObject.Points[i];
                        PointF newPoint = connectingObjectEventArgs.ConnectorPoints[i];

                        if (oldPoint.X != newPoint.X
                            || oldPoint.Y != newPoint.Y)
                        {
                            connectionChanged = true;
                            break;
                        }
                    }
                }

                #endregion

                if (connectionChanged)
                {
                    #region Change properties for connector

                    // The connector change is raised before the attached event is updated.
                    OnChangingConnector(connectingObjectEventArgs);

                    #endregion

                    #region If event has attachment, this one should be changed

                    // For an event connector, a clone of the event gets as its Target the activity
                    // its start is docked on. Target becomes null when the start is docked on
                    // something other than a shape, is not docked, or is docked on a shape whose
                    // element is not an Activity.
                    if (shape is ConnectingEventShape)
                    {
                        var oldEvent = ((ConnectingEventShape)shape).BpmnEvent;
                        var newEvent = (IntermediateEvent)oldEvent.Clone();

                        if (shape.Start.DockedElement is BaseShape)
                        {
                            var oldShape = (BaseShape)shape.Start.DockedElement;
                            if (oldShape.BpmnElement is Activity)
                            {
                                newEvent.Target = (Activity)oldShape.BpmnElement;
                            }
                            else
                            {
                                newEvent.Target = null;
                            }
                        }
                        else
                        {
                            newEvent.Target = null;
                        }

                        // The new attachment is raised as an ordinary element property change,
                        // using the same helper-built args as the toggle actions.
                        var changeElementEvent = createGraphicalElementEventArgs();
                        changeElementEvent.GraphicalElement = newEvent;
                        OnChangingElementProperties(changeElementEvent);
                    }

                    #endregion
                }
            }
        }

        #endregion  
    }
}
