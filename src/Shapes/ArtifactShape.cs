/*
 * Abstract base for artifact shapes. Each constructor and GetObjectData passes straight through to
 * BaseShape, so artifact shapes are configured, copied and serialized exactly as BaseShape does
 * it. The element constructor accepts only an Artifact.
 */
using System;
using PrireNor.PM.BPMN;
using System.Runtime.Serialization;

namespace PrireNor.PM.UI.Shapes
{
    [Serializable()]
    public abstract class ArtifactShape : BaseShape, ISerializable
    {
        public ArtifactShape(Artifact bpmnElement)
            : base(bpmnElement)
        {
        }

        public ArtifactShape(GraphicalElementDescriptor bpmnElementType)
            : base(bpmnElementType)
        {
        }
        public ArtifactShape(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public ArtifactShape(ArtifactShape prototype) : base((BaseShape)prototype) { }


        #region ISerializable Members

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
