/*
 * Abstract base for shapes bound to BPMN flow objects. Its constructors pass straight to
 * BaseShape, and configuration adds one step: copying the flow object's name into the shape text.
 */
using System;
using Crainiate.ERM4;
using System.Drawing.Drawing2D;
using PrireNor.PM.BPMN;
using System.Runtime.Serialization;

namespace PrireNor.PM.UI.Shapes
{
	/// <summary>
	/// Summary description for FlowObjectShape.
	/// </summary>
    [Serializable]
    public abstract class FlowObjectShape : BaseShape, ISerializable
	{
        public FlowObjectShape(FlowObject bpmnElement) : base(bpmnElement)
        {
        }

        public FlowObjectShape(GraphicalElementDescriptor bpmnElementType) : base(bpmnElementType)
        {
        }

        public FlowObjectShape(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public FlowObjectShape(FlowObjectShape prototype) : base(prototype)
		{
        }

        #region Configuration

        protected override void OnConfigureElement()
        {
            // Base configuration runs before the name is copied.
            base.OnConfigureElement();

            // Set element's default name
            FlowObject flowObject = BpmnElement as FlowObject;
            // Text is overwritten only when the bound element is a FlowObject with a non-null
            // name, so an unnamed or non-flow element keeps the existing text.
            if (flowObject != null && flowObject.Name != null)
            {
                Text = flowObject.Name;
            }
        }

        #endregion

        #region ISerializable implementation

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
