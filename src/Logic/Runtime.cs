/*
 * Decides, while the user drags an end of a connecting line, whether that end may dock onto the
 * shape or line under the mouse. It applies BPMN flow rules first and falls back to the base
 * diagram runtime when they settle nothing. CanDock resolves the hovered element into a base shape
 * or a connecting shape, then branches on the kind of flow being dragged: sequence, message or
 * association. getElementPool decides whether a flow crosses pools by scanning the pools of the
 * edited diagram. The runtime also supplies the editable label editor and a directional router for
 * lines.
 */
using Crainiate.ERM4;
using Crainiate.ERM4.Editing;
using PrireNor.PM.UI.Shapes;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.Routing;
using PrireNor.PM.BPMN;
using Port = PrireNor.PM.UI.Shapes.Port;

namespace PrireNor.PM.UI.Logic
{
    /// <summary>
    /// This class specialises the Crainiate Runtime class CanDock to take into account
    /// the BPMN rules
    /// </summary>
    public class Runtime : Crainiate.ERM4.Runtime
    {
        #region Docking

        /// <summary>
        /// Returns true to allow docking. MouseStartSelectable is the line being dragged and
        /// MouseStartOrigin the end held (its Start or its End). MouseMoveSelectable is whatever
        /// lies under the mouse. Any case not settled here goes to base.CanDock, including dragging
        /// something that is not a connecting shape.
        /// </summary>
        public override bool CanDock(Diagram.MouseElements mouseElements)
        {
            // Get mouse elements
            BaseShape mouseMoveBaseShape = null;
            // At most one of these two is set. Both stay null when the hovered element is neither
            // a base shape nor a port, which leads to the base check at the end.
            ConnectingShape mouseMoveConnectingShape = null;

            if (mouseElements.MouseMoveSelectable is BaseShape)
            {
                mouseMoveBaseShape = (BaseShape)mouseElements.MouseMoveSelectable;
            }
            else if (mouseElements.MouseMoveSelectable is ConnectingShape)
            {
                // Dropping onto the body of a line is refused outright; a line can only be reached
                // through one of its ports, handled below.
                return false;
            }
            else if (mouseElements.MouseMoveSelectable is Port)
            {
                // A port counts as its parent, so hovering a shape's port or a line's port is
                // treated like hovering that shape or line.
                Port port = (Port)mouseElements.MouseMoveSelectable;

                if (port.Parent is BaseShape)
                {
                    mouseMoveBaseShape = (BaseShape)port.Parent;
                }
                else if (port.Parent is ConnectingShape)
                {
                    mouseMoveConnectingShape = (ConnectingShape)port.Parent;
                }
            }            

            // Shape is ConnectingShape
            if (mouseElements.MouseStartSelectable is ConnectingShape)
            {
                // From here on the dragged element is a line, and its flow type selects which BPMN
                // rules apply.
                ConnectingShape mouseStartConnectingShape = (ConnectingShape)mouseElements.MouseStartSelectable;
                Origin mouseStartOrigin = mouseElements.MouseStartOrigin;

                // Move object is BaseShape
                if (mouseMoveBaseShape != null)
                {
                    // Sequence flow
                    switch (mouseStartConnectingShape.BpmnConnectingObjectType)
                    {
                        // When the dragged end is the Start origin, the hovered shape becomes the
                        // flow's source, otherwise its target. oppositeOrigin is the other end,
                        // and its docked element is later used for the pool comparison.
                        case ConnectingObjectType.SequenceFlow:
                            // Sequence flows only connect flow objects, so pools, artifacts and
                            // other base shapes fall to the false at the end of this case.
                            if (mouseMoveBaseShape is FlowObjectShape && mouseStartOrigin != null)
                            {
                                Origin oppositeOrigin = null;
                                if (mouseStartOrigin == mouseStartConnectingShape.Start)
                                {
                                    // SequenceFlow is from a End Event
                                    if (mouseMoveBaseShape is EventShape && mouseMoveBaseShape.BpmnElement is EndEvent)
                                    {
                                        // An end event cannot be the source of a sequence flow.
                                        return false;
                                    }

                                    // SequenceFlow is from a Event with cancel trigger
                                    if (mouseStartConnectingShape is ConnectingEventShape)
                                    {
                                        // Flows leaving an attached event may only go to
                                        // activities. A cancel trigger further requires a
                                        // transaction sub-process.
                                        if (!(mouseMoveBaseShape is ActivityShape))
                                        {
                                            return false;
                                        }

                                        ConnectingEventShape connectingEvent = (ConnectingEventShape)mouseStartConnectingShape;
                                        // The first trigger's detail decides whether a transaction
                                        // is required. For example, a Cancel trigger dropped on a
                                        // plain task, or on a sub-process whose IsATransaction is
                                        // false, is refused.
                                        if (connectingEvent.BpmnEvent.Trigger[0].EventDetailType == EventDetailType.Cancel)
                                        {
                                            SubProcessShape subprocess = mouseMoveBaseShape as SubProcessShape;
                                            if (subprocess == null || !((SubProcess)subprocess.BpmnElement).IsATransaction)
                                            {
                                                return false;
                                            }
                                        }
                                    }

                                    oppositeOrigin = mouseStartConnectingShape.End;
                                }
                                else
                                {
                                    // SequenceFlow is from a Start Event
                                    if (mouseMoveBaseShape is EventShape && mouseMoveBaseShape.BpmnElement is StartEvent)
                                    {
                                        // A start event cannot be the target of a sequence flow.
                                        return false;
                                    }

                                    oppositeOrigin = mouseStartConnectingShape.Start;
                                }

                                // Line is undocked? that's OK                            
                                if (!mouseStartConnectingShape.Start.Docked && !mouseStartConnectingShape.End.Docked)
                                {
                                    // With neither end docked there is no opposite element whose
                                    // pool could be compared, so the flow is accepted.
                                    return true;
                                }

                                // If the diagram is not a DiagramFlowChart, control reaches the
                                // false after this block.
                                DiagramFlowChart diagramFlowChart = this.Diagram as DiagramFlowChart;
                                if (diagramFlowChart != null)
                                {
                                    // If we are editing a Sub-Process we can create any sequence flow            
                                    if (diagramFlowChart.EditedSubProcess != null)
                                    {
                                        // While a sub-process is edited, getElementPool would
                                        // return null for every element, so the pool test is
                                        // skipped and any sequence flow is allowed.
                                        return true;
                                    }

                                    // Check that we are not docking a SequenceFlow
                                    // from one pool to elements in another one
                                    BaseShape relatedElement = oppositeOrigin.DockedElement as BaseShape;
                                    // relatedElement is null when the opposite end sits on a line
                                    // rather than a shape. That case returns true, since
                                    // line-to-line docking is checked in the branch further down.
                                    if (relatedElement != null)
                                    {
                                        Pool fromPool = getElementPool(mouseMoveBaseShape.BpmnElement);
                                        Pool toPool = getElementPool(relatedElement.BpmnElement);
                                        // Two elements found in no pool both give null and so
                                        // count as the same pool. Elements in different pools
                                        // reach the false below.
                                        if (fromPool == toPool)
                                        {
                                            return true;
                                        }
                                    }
                                    // Attaching to ConnectingShape, we don't need to verify because we check ConnectingShapes at the end of this method
                                    else
                                    {
                                        return true;
                                    }
                                }
                            }

                            // Reached for a non-flow-object target, a missing origin, a
                            // non-flowchart diagram or a flow between different pools.
                            return false;
                        // Message flows need a pool, or a flow object that is not a gateway, under
                        // the mouse. Their pool test is the reverse of the sequence-flow one and
                        // requires different pools.
                        case ConnectingObjectType.MessageFlow:
                            mouseStartOrigin = mouseElements.MouseStartOrigin;
                            if (mouseStartOrigin != null)
                            {
                                // Verify FlowObject type
                                if (mouseMoveBaseShape is PoolShape || (mouseMoveBaseShape is FlowObjectShape && !(mouseMoveBaseShape is GatewayShape)))
                                {
                                    Origin oppositeOrigin = null;
                                    // Source side: a start event is refused and an intermediate
                                    // event needs a Message trigger. An end event is accepted only
                                    // with a Message result, and then true is returned at once
                                    // without the pool check.
                                    if (mouseStartOrigin == mouseStartConnectingShape.Start)
                                    {
                                        if (mouseMoveBaseShape.BpmnElement is StartEvent)
                                        {
                                            return false;
                                        }

                                        if (mouseMoveBaseShape.BpmnElement is IntermediateEvent)
                                        {
                                            IntermediateEvent intermediateEvent = ((IntermediateEvent)mouseMoveBaseShape.BpmnElement);
                                            if (intermediateEvent.Trigger.EventDetailType != EventDetailType.Message)
                                            {
                                                return false;
                                            }
                                        }

                                        if (mouseMoveBaseShape.BpmnElement is EndEvent)
                                        {
                                            EndEvent endEvent = ((EndEvent)mouseMoveBaseShape.BpmnElement);
                                            if (endEvent.Result.EventDetailType == EventDetailType.Message)
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }

                                        oppositeOrigin = mouseStartConnectingShape.End;
                                    }
                                    else
                                    {
                                        // The target side mirrors the source side. A start or
                                        // intermediate event is accepted immediately when its
                                        // trigger is Message and refused otherwise, and an end
                                        // event is always refused. Only activities and pools go on
                                        // to the pool check.
                                        if (mouseMoveBaseShape.BpmnElement is StartEvent)
                                        {
                                            StartEvent startEvent = ((StartEvent)mouseMoveBaseShape.BpmnElement);
                                            if (startEvent.Trigger.EventDetailType == EventDetailType.Message)
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }

                                        if (mouseMoveBaseShape.BpmnElement is IntermediateEvent)
                                        {
                                            IntermediateEvent intermediateEvent = ((IntermediateEvent)mouseMoveBaseShape.BpmnElement);
                                            if (intermediateEvent.Trigger.EventDetailType == EventDetailType.Message)
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }

                                        if (mouseMoveBaseShape.BpmnElement is EndEvent)
                                        {
                                            return false;
                                        }

                                        oppositeOrigin = mouseStartConnectingShape.Start;
                                    }

                                    // Line is undocked? that's OK                            
                                    if (!mouseStartConnectingShape.Start.Docked && !mouseStartConnectingShape.End.Docked)
                                    {
                                        // As for sequence flows, a line with no docked end skips
                                        // the pool comparison.
                                        return true;
                                    }

                                    DiagramFlowChart diagramFlowChart = this.Diagram as DiagramFlowChart;
                                    if (diagramFlowChart != null)
                                    {
                                        // Check that we are not docking a MessageFlow
                                        // in the same pool
                                        BaseShape relatedElement = oppositeOrigin.DockedElement as BaseShape;
                                        if (relatedElement != null)
                                        {
                                            Pool fromPool = getElementPool(mouseMoveBaseShape.BpmnElement);
                                            Pool toPool = getElementPool(relatedElement.BpmnElement);
                                            // Example: an activity in pool A linked to an activity
                                            // in pool B passes. Two activities both in pool A
                                            // reach the false below, as do two elements found in
                                            // no pool, since null equals null.
                                            if (fromPool != toPool)
                                            {
                                                return true;
                                            }
                                        }
                                        // Attaching to ConnectingShape, we don't need to verify this
                                        else
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                            return false;
                        // Associations dragged from a ConnectingEventShape may only reach
                        // activities and must stay within one pool, using the same pool test as
                        // sequence flows. Any other association accepts a flow object or artifact
                        // with no pool check.
                        case ConnectingObjectType.AssociationFlow:

                            // AssocitionFlow are from ConnectingEventShape to an Activity
                            if (mouseStartConnectingShape is ConnectingEventShape)
                            {
                                mouseStartOrigin = mouseElements.MouseStartOrigin;
                                if (mouseStartOrigin != null && mouseMoveBaseShape is ActivityShape)
                                {
                                    Origin oppositeOrigin = null;
                                    if (mouseStartOrigin == mouseStartConnectingShape.Start)
                                    {
                                        oppositeOrigin = mouseStartConnectingShape.End;
                                    }
                                    else
                                    {
                                        oppositeOrigin = mouseStartConnectingShape.Start;
                                    }

                                    // Line is undocked? that's OK                            
                                    if (!mouseStartConnectingShape.Start.Docked && !mouseStartConnectingShape.End.Docked)
                                    {
                                        return true;
                                    }

                                    DiagramFlowChart diagramFlowChart = this.Diagram as DiagramFlowChart;
                                    if (diagramFlowChart != null)
                                    {
                                        // Check that we are not docking a AssociationFlow
                                        // from one pool to elements in another one
                                        BaseShape relatedElement = oppositeOrigin.DockedElement as BaseShape;
                                        if (relatedElement != null)
                                        {
                                            Pool fromPool = getElementPool(mouseMoveBaseShape.BpmnElement);
                                            Pool toPool = getElementPool(relatedElement.BpmnElement);
                                            if (fromPool == toPool)
                                            {
                                                return true;
                                            }
                                        }
                                        // Attaching to ConnectingShape, we don't need to verify this
                                        else
                                        {
                                            return true;
                                        }
                                    }
                                }
                                // Also reached when the hovered shape is not an activity or the
                                // origin is missing.
                                return false;
                            }

                            // AssociationFlow are to FlowObjects and Artifacts 
                            if (mouseMoveBaseShape is FlowObjectShape || mouseMoveBaseShape is ArtifactShape)
                            {
                                // No pool comparison is made for these associations.
                                return true;
                            }

                            return false;
                        // Other connecting object types refuse pools and groups, and otherwise
                        // break out to base.CanDock.
                        default:
                            // Doesn't allow attach pools or groups to connecting shape
                            if (mouseElements.MouseMoveSelectable is PoolShape || mouseElements.MouseStartSelectable is PoolShape)
                            {
                                return false;
                            }
                            if (mouseElements.MouseMoveSelectable is GroupShape || mouseElements.MouseStartSelectable is GroupShape)
                            {
                                return false;
                            }
                            break;
                    }
                }
                // Move object is connecting shape
                else if (mouseMoveConnectingShape != null)
                {
                    // Doesn't allow attach connecting event shapes to connecting shape
                    if (mouseMoveConnectingShape is ConnectingEventShape || mouseStartConnectingShape is ConnectingEventShape)
                    {
                        // Attached-event lines neither dock onto another line nor receive one,
                        // whichever of the two is being dragged.
                        return false;
                    }

                    // Here the hovered element is a port of another line, and the dragged line's
                    // type decides the answer.
                    switch (mouseStartConnectingShape.BpmnConnectingObjectType)
                    {
                        // Sequence and message flows never end on another line.
                        case ConnectingObjectType.SequenceFlow:
                        case ConnectingObjectType.MessageFlow:
                            return false;
                        // An association may dock onto a sequence flow only when that flow's
                        // SourceRef and TargetRef are both activities.
                        case ConnectingObjectType.AssociationFlow:
                            // Associations may only dock to sequence flows between activities
                            if (mouseMoveConnectingShape.BpmnConnectingObjectType == ConnectingObjectType.SequenceFlow)
                            {
                                SequenceFlow sequenceFlow = (SequenceFlow)mouseMoveConnectingShape.BpmnConnectingObject;
                                if (sequenceFlow.SourceRef is Activity && sequenceFlow.TargetRef is Activity)
                                {
                                    // The association may not join two lines. If its other end
                                    // already sits on a connecting shape, the drop is refused; for
                                    // example, with End docked on one sequence flow, dragging
                                    // Start onto a second returns false.
                                    if (mouseStartOrigin == mouseStartConnectingShape.Start)
                                    {
                                        if (mouseStartConnectingShape.End.DockedElement is ConnectingShape)
                                        {
                                            return false;
                                        }
                                    }
                                    else if (mouseStartOrigin == mouseStartConnectingShape.End)
                                    {
                                        if (mouseStartConnectingShape.Start.DockedElement is ConnectingShape)
                                        {
                                            return false;
                                        }
                                    }
                                    return true;
                                }
                            }
                            // A non-sequence line under the mouse, or a sequence flow not between
                            // two activities, is refused. Line types outside this switch fall
                            // through to base.CanDock.
                            return false;
                    }
                }
            }

            // The base runtime handles every case not decided above, such as dragging a shape
            // rather than a line end.
            return base.CanDock(mouseElements);
        }

        #endregion

        #region Elements edition       

        /// <summary>
        /// Creates a new EditableLabelEdit instace, rather than the default Crainiate.ERM4.Editing.LabelEdit object.
        /// </summary>
        public override ILabelEdit CreateLabelEdit()
        {
            // Label edits use the application's editable editor instead of the library default.
            return new PrireNor.PM.UI.Controls.Editing.EditableLabelEdit();
        }

        #endregion

        #region Useful methods

        /// <summary>
        /// Analyzes the given element and determines to what pool it belongs to, within the current
        /// diagram
        /// </summary>
        /// <returns></returns>
        private Pool getElementPool(GraphicalElement element)
        {
            // Returns null when the diagram is not a DiagramFlowChart, has no edited diagram, or a
            // sub-process is being edited. In those cases any two elements compared by CanDock get
            // equal nulls.
            DiagramFlowChart flowChart = this.Diagram as DiagramFlowChart;
            if (flowChart != null && flowChart.EditedDiagram != null && flowChart.EditedSubProcess == null)
            {
                // Pools are scanned in order and the first match wins. An element equal to the
                // pool itself maps to that pool; otherwise each graphical element of the pool's
                // process is compared with ==. An element found nowhere yields null.
                foreach (Pool pool in flowChart.EditedDiagram.Pools)
                {
                    if (element == pool)
                    {
                        return pool;
                    }
                    foreach (GraphicalElement poolElement in pool.ProcessRef.GraphicalElements)
                    {
                        if (element == poolElement)
                        {
                            return pool;
                        }
                    }
                }
            }
            return null;
        }

        #endregion

        #region Router methods

        /// <summary>
        /// Static factory that gives each line its own DirectionalRouter bound to it.
        /// </summary>
        public static IRouter CreateRouter(Line line)
        {
            return new DirectionalRouter(line);
        }

        #endregion
    }
}
