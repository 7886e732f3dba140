using System;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Atomic activity.
    /// </summary>
    [Serializable]
    public class Task : Activity
    {
        private TaskType taskType;

        /// <summary>Gets or sets the task kind.</summary>
        public TaskType TaskType
        {
            get { return this.taskType; }
            set { this.taskType = value; }
        }
    }

    /// <summary>
    /// Task that refers to another task.
    /// </summary>
    [Serializable]
    public class ReferenceTask : Task
    {
        private Task taskRef;

        /// <summary>
        /// Creates a reference task.
        /// </summary>
        public ReferenceTask()
        {
            this.TaskType = TaskType.Reference;
        }

        /// <summary>Gets or sets the referred task; null when none.</summary>
        public Task TaskRef
        {
            get { return this.taskRef; }
            set { this.taskRef = value; }
        }
    }
}
