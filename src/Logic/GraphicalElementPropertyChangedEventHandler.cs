using System;
using PrireNor.PM.BPMN;
using PrireNor.PM.UI.Shapes;

namespace PrireNor.PM.UI.Logic
{
    /// <summary>
    /// Event detail type arguments.
    /// </summary>
    public class EventDetailEventArgs : EventArgs
    {
        private EventDetailType eventDetailType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventDetailType">EventDetailType after the change</param>
        public EventDetailEventArgs(EventDetailType eventDetailType)
            : base()
        {
            this.eventDetailType = eventDetailType;
        }

        /// <summary>
        /// Gets or sets the event type
        /// </summary>
        public PrireNor.PM.BPMN.EventDetailType EventDetailType
        {
            get
            {
                return this.eventDetailType;
            }

            set
            {
                this.eventDetailType = value;
            }
        }
    }
    
    /// <summary>
    /// Task type descriptor arguments.
    /// </summary>
    public class TaskTypeEventArgs : EventArgs
    {
        private TaskType taskType;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="taskType">Task type descriptor.</param>
        public TaskTypeEventArgs(TaskType taskType)
            : base()
        {
            this.taskType = taskType;
        }

        /// <summary>
        /// Gets or sets the task type
        /// </summary>
        public PrireNor.PM.BPMN.TaskType TaskType
        {
            get
            {
                return this.taskType;
            }

            set
            {
                this.taskType = value;
            }
        }
    }

    
    /// <summary>
    /// Gateway type descriptor arguments.
    /// </summary>
    public class GatewayTypeEventArgs : EventArgs
    {
        private GatewayType gatewayType;
        private ExclusiveType exclusiveType;

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="gatewayType">Gateway type.</param>
        public GatewayTypeEventArgs(GatewayType gatewayType)
            : base()
        {
            this.gatewayType = gatewayType;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="exclusiveType">Exclusive type.</param>
        public GatewayTypeEventArgs(ExclusiveType exclusiveType)
            : base()
        {
            // Giving an exclusive subtype implies that the gateway type is Exclusive.
            this.gatewayType = GatewayType.Exclusive;
            this.exclusiveType = exclusiveType;
        }

        /// <summary>
        /// Gets or sets the gateway type
        /// </summary>
        public PrireNor.PM.BPMN.GatewayType GatewayType
        {
            get
            {
                return this.gatewayType;
            }

            set
            {
                this.gatewayType = value;
            }
        }

        /// <summary>
        /// Gets or sets the exclusive type
        /// </summary>
        public PrireNor.PM.BPMN.ExclusiveType ExclusiveType
        {
            get
            {
                return this.exclusiveType;
            }

            set
            {
                this.exclusiveType = value;
            }
        }

    }

    /// <summary>
    /// Sub-process type arguments.
    /// </summary>
    public class SubProcessTypeEventArgs : EventArgs
    {
        private SubProcessType subProcessType;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="subProcessType">Sub-process type.</param>
        public SubProcessTypeEventArgs(SubProcessType subProcessType)
            : base()
        {
            this.subProcessType = subProcessType;
        }

        /// <summary>
        /// Gets or sets the sub-process type
        /// </summary>
        public PrireNor.PM.BPMN.SubProcessType SubProcessType
        {
            get
            {
                return this.subProcessType;
            }

            set
            {
                this.subProcessType = value;
            }
        }
    }

    /// <summary>
    /// Loop type arguments.
    /// </summary>
    public class LoopTypeEventArgs : EventArgs
    {
        private LoopType loopType;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LoopTypeEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="loopType">Loop type.</param>
        public LoopTypeEventArgs(LoopType loopType)
            : base()
        {
            this.loopType = loopType;
        }

        /// <summary>
        /// Gets or sets the loop type
        /// </summary>
        public PrireNor.PM.BPMN.LoopType LoopType
        {
            get
            {
                return this.loopType;
            }

            set
            {
                this.loopType = value;
            }
        }
    }

    /// <summary>
    /// Carries the shape concerned by a shape-level event. With the parameterless constructor,
    /// Shape is null until it is set.
    /// </summary>
    public class ShapeEventArgs : EventArgs
    {
        private BaseShape shape;

        /// <summary>
        /// Constructor
        /// </summary>
        public ShapeEventArgs() : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="shape">Shape received in the event</param>
        public ShapeEventArgs(BaseShape shape) : base()
        {
            this.shape = shape;
        }

        public BaseShape Shape
        {
            get
            {
                return this.shape;
            }
            set
            {
                this.shape = value;
            }
        }
    }
}
