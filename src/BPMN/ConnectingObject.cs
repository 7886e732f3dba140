using System;
using System.Collections.Generic;
using System.Drawing;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Line between two elements (or an element and a line); the subclass tells its kind.
    /// </summary>
    [Serializable]
    public abstract class ConnectingObject : GraphicalElement
    {
        #region Fields

        private List<PointF> points = new List<PointF>();
        private GraphicalElement sourceRef;
        private GraphicalElement targetRef;
        private string sourcePort;
        private string targetPort;

        #endregion

        #region Properties

        /// <summary>Gets the kind, given by the class.</summary>
        public abstract ConnectingObjectType ConnectingObjectType { get; }

        /// <summary>Gets or sets the route, first point at the source.</summary>
        public List<PointF> Points
        {
            get { return this.points; }
            set { this.points = value; }
        }

        /// <summary>Gets or sets the element the line leaves; null when loose.</summary>
        public GraphicalElement SourceRef
        {
            get { return this.sourceRef; }
            set { this.sourceRef = value; }
        }

        /// <summary>Gets or sets the element the line reaches; null when loose.</summary>
        public GraphicalElement TargetRef
        {
            get { return this.targetRef; }
            set { this.targetRef = value; }
        }

        /// <summary>Gets or sets the key of the source port; null when docked on the shape.</summary>
        public string SourcePort
        {
            get { return this.sourcePort; }
            set { this.sourcePort = value; }
        }

        /// <summary>Gets or sets the key of the target port; null when docked on the shape.</summary>
        public string TargetPort
        {
            get { return this.targetPort; }
            set { this.targetPort = value; }
        }

        #endregion
    }

    /// <summary>
    /// Order of flow objects inside a process.
    /// </summary>
    [Serializable]
    public class SequenceFlow : ConnectingObject
    {
        private ConditionType conditionType;

        /// <summary>Gets <see cref="BPMN.ConnectingObjectType.SequenceFlow"/>.</summary>
        public override ConnectingObjectType ConnectingObjectType
        {
            get { return ConnectingObjectType.SequenceFlow; }
        }

        /// <summary>Gets or sets whether the flow is conditional or default.</summary>
        public ConditionType ConditionType
        {
            get { return this.conditionType; }
            set { this.conditionType = value; }
        }
    }

    /// <summary>
    /// Message between two pools.
    /// </summary>
    [Serializable]
    public class MessageFlow : ConnectingObject
    {
        /// <summary>Gets <see cref="BPMN.ConnectingObjectType.MessageFlow"/>.</summary>
        public override ConnectingObjectType ConnectingObjectType
        {
            get { return ConnectingObjectType.MessageFlow; }
        }
    }

    /// <summary>
    /// Link of an artifact to another element.
    /// </summary>
    [Serializable]
    public class Association : ConnectingObject
    {
        /// <summary>Gets <see cref="BPMN.ConnectingObjectType.Association"/>.</summary>
        public override ConnectingObjectType ConnectingObjectType
        {
            get { return ConnectingObjectType.Association; }
        }
    }
}
