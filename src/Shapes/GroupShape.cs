/*
 * Draws a BPMN group artifact as a dashed, see-through rounded rectangle that scales freely, and
 * adds sixteen connection ports to it. The BpmnElement property accepts only Group elements, and
 * ValidateBpmnElementType accepts only descriptors of the Group artifact kind. OnConfigureElement
 * sets the look and the ports and copies the group's name into Text. UpdatePath rebuilds the
 * outline from the current Width and Height. The size limits are fixed, because both size
 * properties ignore any value given to them.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;

using Crainiate.ERM4;

using PrireNor.PM.BPMN;
using PrireNor.PM.Routing;

namespace PrireNor.PM.UI.Shapes
{
    [Serializable()]
    public class GroupShape : ArtifactShape, ISerializable, ICloneable, IRoutingGroup
    {
        /// <summary>
        /// Backing store for BpmnElement. It is typed as Group, so the setter's type check is what
        /// fills it.
        /// </summary>
        private Group bpmnElement;

        public GroupShape(Group bpmnElement)
            : base((Artifact)bpmnElement)
        { }

        public GroupShape(GraphicalElementDescriptor bpmnElementType)
            : base(bpmnElementType)
        { }

        //Serializable
        public GroupShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }


        public GroupShape(GroupShape prototype)
            : base(prototype)
        { }

        public override BPMN.GraphicalElement BpmnElement
        {
            get { return bpmnElement; }
            set
            {
                // A null value also fails this test and is rejected with the same
                // ArgumentException.
                if (value is Group)
                {
                    bpmnElement = value as Group;
                }
                else
                {
                    throw new ArgumentException("The value for GroupShape.BpmnElement must be a valid BPMN.Group element.", "value");
                }
            }
        }

        public override SizeF MinimumSize
        {
            get
            {
                // The getter always reports 110 x 80. The setter drops the given value and stores
                // that same size in the base, so the minimum cannot be changed from outside.
                return new SizeF(110.0f, 80.0f);
            }
            set
            {
                base.MinimumSize = new SizeF(110.0f, 80.0f);
            }
        }

        public override SizeF MaximumSize
        {
            get
            {
                // Same pattern as MinimumSize, with a fixed upper bound of 10000 x 10000 whatever
                // is assigned.
                return new SizeF(10000.0f, 10000.0f);
            }
            set
            {
                base.MaximumSize = new SizeF(10000.0f, 10000.0f);
            }
        }

        protected override void OnConfigureElement()
        {
            // The label is created if it is missing and hidden before base configuration runs, so
            // a group shows no separate label.
            if (Label == null)
            {
                Label = new TextLabel();
            }
            Label.Visible = false;

            base.OnConfigureElement();

            AllowScale = true;
            KeepAspect = false;
            BorderWidth = 2;
            BorderStyle = DashStyle.Dash;
            Opacity = 150;
            DrawBackground = false;
            DrawShadow = false;

            // Text is taken from the group's name only when a Group element is set and its name is
            // not null. Otherwise Text keeps its current value.
            Group group = this.BpmnElement as Group;
            if (group != null && group.Name != null)
            {
                Text = group.Name;
            }

            // Four ports per side at positions 10, 30, 70 and 90, keyed by the strings "5" to
            // "20". This method adds 16 ports.
            Ports.Add("5", new Port(PortOrientation.Top, 10));
            Ports.Add("6", new Port(PortOrientation.Top, 30));
            Ports.Add("7", new Port(PortOrientation.Top, 70));
            Ports.Add("8", new Port(PortOrientation.Top, 90));

            Ports.Add("9", new Port(PortOrientation.Bottom, 10));
            Ports.Add("10", new Port(PortOrientation.Bottom, 30));
            Ports.Add("11", new Port(PortOrientation.Bottom, 70));
            Ports.Add("12", new Port(PortOrientation.Bottom, 90));

            Ports.Add("13", new Port(PortOrientation.Left, 10));
            Ports.Add("14", new Port(PortOrientation.Left, 30));
            Ports.Add("15", new Port(PortOrientation.Left, 70));
            Ports.Add("16", new Port(PortOrientation.Left, 90));

            Ports.Add("17", new Port(PortOrientation.Right, 10));
            Ports.Add("18", new Port(PortOrientation.Right, 30));
            Ports.Add("19", new Port(PortOrientation.Right, 70));
            Ports.Add("20", new Port(PortOrientation.Right, 90));
        }

        protected override void UpdatePath()
        {
            GraphicsPath path = new GraphicsPath();
            // Corner radius of the rounded rectangle. Each arc's bounding box is 2 * segmentQ
            // square, and the straight edges stop segmentQ short of each corner. For a 110 x 80
            // shape the top edge runs from (10, 0) to (100, 0), and the top-right arc sits in the
            // box (90, 0, 20, 20), sweeping from 270 to 360 degrees to end at (110, 10).
            int segmentQ = 10;

            // top line
            path.AddLine(segmentQ, 0, Width - segmentQ, 0);

            // top right arc
            path.AddArc(Width - 2 * segmentQ, 0, 2 * segmentQ, 2 * segmentQ, 270, 90);

            // right line
            path.AddLine(Width, segmentQ, Width, Height - segmentQ);


            // bottom right arc
            path.AddArc(Width - 2 * segmentQ, Height - 2 * segmentQ, 2 * segmentQ, 2 * segmentQ, 0, 90);

            // bottom line
            path.AddLine(Width - segmentQ, Height, segmentQ, Height );


            // bottom left arc
            path.AddArc(0, Height - 2 * segmentQ, 2 * segmentQ, 2 * segmentQ, 90, 90);

            // left line
            path.AddLine(0, Height - segmentQ, 0, segmentQ);

            // top left arc
            path.AddArc(0, 0, 2 * segmentQ, 2 * segmentQ, 180, 90);
            // GraphicsPath joins each added line or arc to the previous one, so the eight pieces
            // form one closed outline. The straight edges keep a positive length only while Width
            // and Height exceed 20.
            path.CloseFigure();

            SetPath(path);
        }

        protected override bool ValidateBpmnElementType(GraphicalElementDescriptor bpnmElementType)
        {
            // Only a descriptor for the Group artifact passes. Any flow object or other artifact
            // kind is refused.
            if (bpnmElementType.Type == GraphicalElementType.Artifact && bpnmElementType.ArtifactDescription == ArtifactType.Group)
            {
                return true;
            }
            return false;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Nothing is written beyond what the base class writes.
            base.GetObjectData(info, context);
        }

        public override object Clone()
        {
            // Cloning goes through the copy constructor, which hands the prototype to the base.
            return new GroupShape(this);
        }
    }
}
