using System;
using Crainiate.ERM4;
using System.Runtime.Serialization;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes.Markers;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using PrireNor.PM.UI.Controls;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Shapes
{
    /// <summary>
    /// Shape for a BPMN task. It adds the task type marker and stores its Task element under the
    /// key "BpmnElement" for serialization.
    /// </summary>
    [Serializable()]
    public class TaskShape : ActivityShape, ISerializable, ICloneable
    {
        //Stores the markers for the task types
        private TaskTypeMarker taskTypeMarker;

        #region Private Attributes
        /// <summary>
        /// BPMN task element of the shape
        /// </summary>
        private BPMN.Task bpmnElement;

        #endregion

        #region Constructors
        /// <summary>
        /// External constructor for TaskShape. Must provide a BPMN element object.
        /// </summary>
        /// <param name="bpmnElement">BPMN element interface instance</param>
        public TaskShape(BPMN.Task bpmnElement)
            : base(bpmnElement)
        { }
        /// <summary>
        /// External constructor for TaskShape. Must provide a BPMN element object type descriptor.
        /// </summary>
        /// <param name="bpmnElementType">
        /// BPMN element object types descriptor.
        /// </param>
        public TaskShape(GraphicalElementDescriptor bpmnElementType)
            : base(bpmnElementType)
        { }
        /// <summary>
        /// Deserialization constructor for TaskShape.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming Context</param>
        public TaskShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Getting the serialization value for the BPMN element
            this.bpmnElement = (BPMN.Task)info.GetValue("BpmnElement", typeof(BPMN.Task));
            this.Markers.Add(this.TaskTypeMarker);
            this.SetUpMarkers();
        }
        /// <summary>
        /// Copy constructor for TaskShape
        /// </summary>
        public TaskShape(TaskShape prototype)
            : base(prototype)
        {
            this.Markers.Add(this.TaskTypeMarker);
            this.SetUpMarkers();
        }
        #endregion 

        #region Properties

        /// <summary>
        /// Gets or sets the BPMN element object. The value can not be null and must be of type BPMN.Task.
        /// </summary>
        public override GraphicalElement BpmnElement
        {
            get
            {
                // May be null when the shape is built from a type descriptor or a prototype, since
                // neither constructor shown assigns the field.
                return bpmnElement;
            }
            set
            {
                // Check if is a valid value
                if (value is BPMN.Task)
                {
                    // Markers are updated right away so the task type and loop markers reflect the
                    // new element.
                    this.bpmnElement = value as BPMN.Task;
                    // Update the markers
                    this.SetUpMarkers();
                }
                else
                {
                    // Null also ends up here, since "is" fails for a null value.
                    throw new ArgumentException("The value for BpmnElement must be a valid BPMN.Task element.", "BpmnElement");
                }
            }
        }
        /// <summary>
        /// Return the subprocess property
        /// </summary>
        public override bool IsSubProcess
        {
            get { return false; }
        }
        /// <summary>
        /// Gets or sets the TaskShape minimum size.
        /// </summary>
        public override System.Drawing.SizeF MinimumSize
        {
            get
            {
                // Fixed limits: the setters ignore the given value and always store 30x30 and
                // 300x180.
                return new SizeF(30, 30);
            }
            set
            {
                base.MinimumSize = new SizeF(30, 30);
            }
        }
        /// <summary>
        /// Gets or sets the TaskShape maximum size.
        /// </summary>
        public override System.Drawing.SizeF MaximumSize
        {
            get
            {
                return new SizeF(300, 180);
            }
            set
            {
                base.MaximumSize = new SizeF(300, 180);
            }
        }

        /// <summary>
        /// Gets the Task type marker for the Task shape
        /// </summary>
        protected virtual TaskTypeMarker TaskTypeMarker
        {
            get
            {
                if (this.taskTypeMarker == null)
                {
                    this.taskTypeMarker = new TaskTypeMarker();
                }
                this.taskTypeMarker.BorderColor = this.BorderColor;
                // Location is recalculated on every read, pinning the marker 20 px in from the
                // right edge as the width changes.
                this.taskTypeMarker.Location = new PointF(this.Width - 20, 5);
                return this.taskTypeMarker;
            }
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Setup the Task type markerer
        /// </summary>
        public override void SetUpMarkers()
        {
            //Update the type of the task
            if (this.bpmnElement != null)
            {
                // The task type must be set before base.SetUpMarkers, which centres the visible
                // ActivityMarkers by their current state.
                this.TaskTypeMarker.TaskType = this.bpmnElement.TaskType;
            }
            else
            {
                this.TaskTypeMarker.TaskType = TaskType.NotSpecified;
            }
            base.SetUpMarkers();
        }
        /// <summary>
        /// Configure de element default properties
        /// </summary>
        protected override void OnConfigureElement()
        {
            // Execute the parent implementation
            base.OnConfigureElement();

            // Asign the default values
            AllowScale = true;
            this.KeepAspect = false;
            // Added after the base has added the loop and compensation markers, which sets this
            // marker's place in the Markers list.
            this.Markers.Add(this.TaskTypeMarker);
        }
        /// <summary>
        /// Validate if the bpmnElement it's valid
        /// </summary>
        /// <param name="bpnmElementType"></param>
        /// <returns></returns>
        protected override bool ValidateBpmnElementType(GraphicalElementDescriptor bpnmElementType)
        {
            // Only a flow object that is an activity of type task is accepted.
            if (bpnmElementType.Type == GraphicalElementType.FlowObject &&
                bpnmElementType.FlowObjectDescription.Type == FlowObjectType.Activity &&
                bpnmElementType.FlowObjectDescription.ActivityDescription.Type == ActivityType.Task)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// OnSizeChaned avent handler for task shape
        /// </summary>
        /// <param name="rect">Rectagle size changes</param>
        protected override void OnSizeChanged(RectangleF rect)
        {
            base.OnSizeChanged(rect);

            // Reset the task type marker location
            this.taskTypeMarker = this.TaskTypeMarker;
        }
        /// <summary>
        /// Sets the object data with properties to be serialized
        /// </summary>
        /// <param name="info">Serialization Information</param>
        /// <param name="context">Streaming Context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Setting the serialization value for the BPMN element
            info.AddValue("BpmnElement", this.bpmnElement);
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// Clones the IShape object
        /// </summary>
        /// <returns>Returns the cloned object</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which does not assign the task element
            // field here.
            return new TaskShape(this);
        }
        #endregion
    }
}
