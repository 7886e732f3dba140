using System;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Work done in a process: a task or a sub-process.
    /// </summary>
    [Serializable]
    public abstract class Activity : FlowObject
    {
        #region Fields

        private LoopType loopType;
        private StandardLoop standardLoop;
        private MultiInstanceLoop multiInstanceLoop;

        #endregion

        #region Properties

        /// <summary>Gets or sets the loop kind.</summary>
        public LoopType LoopType
        {
            get { return this.loopType; }
            set { this.loopType = value; }
        }

        /// <summary>Gets or sets the settings of a standard loop; null when none.</summary>
        public StandardLoop StandardLoop
        {
            get { return this.standardLoop; }
            set { this.standardLoop = value; }
        }

        /// <summary>Gets or sets the settings of a multi-instance loop; null when none.</summary>
        public MultiInstanceLoop MultiInstanceLoop
        {
            get { return this.multiInstanceLoop; }
            set { this.multiInstanceLoop = value; }
        }

        #endregion
    }

    /// <summary>
    /// Settings of a standard loop.
    /// </summary>
    [Serializable]
    public class StandardLoop
    {
    }

    /// <summary>
    /// Settings of a multi-instance loop.
    /// </summary>
    [Serializable]
    public class MultiInstanceLoop
    {
    }
}
