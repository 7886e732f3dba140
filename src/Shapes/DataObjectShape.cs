/*
 * Draws a BPMN data object as an outline with a folded top-right corner. Its text is drawn below
 * the shape instead of inside, showing the name, with the state in brackets when one is set. It
 * accepts only DataObject elements and Artifact descriptors of the DataObject kind, and Clone goes
 * through the copy constructor.
 */
using System;
using PrireNor.PM.BPMN;
using Crainiate.ERM4;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using PrireNor.PM.Routing;
using PrireNor.PM.UI.Shapes.Markers;

namespace PrireNor.PM.UI.Shapes
{
    [Serializable()]
    public class DataObjectShape : ArtifactShape, ISerializable, ICloneable, IRoutingGroup
    {
        /// <summary>
        /// Typed store behind BpmnElement. The base constructors set it through the property before
        /// configuring the shape.
        /// </summary>
        private DataObject bpmnElement;
        public DataObjectShape(DataObject bpmnElement)
            : base(bpmnElement)
        {
        }

        public DataObjectShape(GraphicalElementDescriptor bpmnElementType)
            : base(bpmnElementType)
        {
        }

        public DataObjectShape(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public DataObjectShape(DataObjectShape prototype) : base((ArtifactShape)prototype) { }

        #region Public Properties
        public override GraphicalElement BpmnElement
        {
            get
            {
                return this.bpmnElement;
            }
            set
            {
                // Null is not a DataObject, so it is rejected along with every other element type.
                if (value is DataObject)
                {
                    this.bpmnElement = value as DataObject;
                }
                else
                {
                    throw new ArgumentException("The value for DataObjectShape.BpmnElement must be a valid BPMN.DataObject element.", "value");
                }
            }
        }
        #endregion

        protected override void OnConfigureElement()
        {
            if (this.Label == null)
            {
                this.Label = new TextLabel();
            }

            // Hiding the built-in label makes Text read and write outLabel, and makes
            // DisplayTextOutside draw the text beneath the shape.
            this.Label.Visible = false;

            // Must run before Text is set, because the base replaces outLabel with a new, empty
            // label.
            base.OnConfigureElement();

            if (this.bpmnElement != null)
            {
                // The default size replaces the size the base copied from the element's graphical
                // properties.
                this.Size = bpmnElement.DefaultGraphicalProperties.Size;
            }

            this.AllowScale = false;
            this.KeepAspect = true;
            this.Opacity = 150;

            DataObject bpmnDataObject = this.BpmnElement as DataObject;

            if (bpmnDataObject != null && bpmnDataObject.Name != null)
            {
                string objectName = bpmnDataObject.Name;

                if (bpmnDataObject.State != null && bpmnDataObject.State != string.Empty)
                {
                    // Example: name "Order" with state "Draft" gives "Order [Draft]". A null or
                    // empty state leaves the name alone, and a null name leaves the text empty.
                    objectName = String.Format("{0} [{1}]", objectName, bpmnDataObject.State);
                }

                this.Text = objectName;
            }
        }

        /// <summary>
        /// Traced for a 40 by 50 shape: the top edge runs to (30, 0), and a diagonal cuts the
        /// corner from (30, 0) to (40, 10). Lines from (30, 0) down to (30, 10) and across to (40,
        /// 10) draw the fold. GraphicsPath joins each line to the end of the previous one.
        /// </summary>
        protected override void UpdatePath()
        {
            GraphicsPath p = new GraphicsPath();
            // The fold is a fixed 10 pixels on each side, whatever the shape's size.
            int sectionSize = 10;
            p.AddLine(this.Width - sectionSize, 0, 0, 0);
            p.AddLine(0, this.Height, this.Width, this.Height);
            p.AddLine(this.Width, sectionSize, this.Width - sectionSize, 0);
            p.AddLine(this.Width - sectionSize, sectionSize, this.Width, sectionSize);
            p.CloseFigure();
            this.SetPath(p);
        }

        protected override bool ValidateBpmnElementType(GraphicalElementDescriptor bpnmElementType)
        {
            // Returns true only for an Artifact descriptor whose artifact kind is DataObject.
            if (bpnmElementType.Type == GraphicalElementType.Artifact && bpnmElementType.ArtifactDescription == ArtifactType.DataObject)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region ISerializable Members

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            // The copy constructor does not rerun configuration, so the clone keeps the copied
            // layout and label.
            return new DataObjectShape(this);
        }

        #endregion
    }
}
