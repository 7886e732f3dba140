using System;
using System.Collections.Generic;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Pool, lane or milestone.
    /// </summary>
    [Serializable]
    public abstract class Swimlane : GraphicalElement
    {
        /// <summary>
        /// Gets the pool's shapes (not connecting objects) whose centre lies in this band of the
        /// pool, along the axis that position and size read (Y and Height for a lane, X and Width
        /// for a milestone).
        /// </summary>
        protected List<GraphicalElement> GetElementsInBand(Pool pool, Func<GraphicalProperties, float> position, Func<GraphicalProperties, float> size)
        {
            List<GraphicalElement> elements = new List<GraphicalElement>();
            if (pool != null && pool.ProcessRef != null)
            {
                float start = position(pool.GraphicalProperties) + position(this.GraphicalProperties);
                float end = start + size(this.GraphicalProperties);
                foreach (GraphicalElement element in pool.ProcessRef.GraphicalElements)
                {
                    float centre = position(element.GraphicalProperties) + size(element.GraphicalProperties) / 2;
                    if (!(element is ConnectingObject) && centre >= start && centre < end)
                    {
                        elements.Add(element);
                    }
                }
            }
            return elements;
        }
    }

    /// <summary>
    /// Participant of a diagram, running one process, divided into lanes and milestones.
    /// </summary>
    [Serializable]
    public class Pool : Swimlane
    {
        #region Fields

        private bool mainPool;
        private Process processRef = new Process();
        private List<Lane> lanes = new List<Lane>();
        private List<Milestone> milestones = new List<Milestone>();

        #endregion

        #region Properties

        /// <summary>Gets or sets whether this is the diagram's implicit pool, drawn without a shape.</summary>
        public bool MainPool
        {
            get { return this.mainPool; }
            set { this.mainPool = value; }
        }

        /// <summary>Gets or sets the process the pool runs.</summary>
        public Process ProcessRef
        {
            get { return this.processRef; }
            set { this.processRef = value; }
        }

        /// <summary>Gets the horizontal bands, top to bottom.</summary>
        public List<Lane> Lanes
        {
            get { return this.lanes; }
        }

        /// <summary>Gets the vertical bands, left to right.</summary>
        public List<Milestone> Milestones
        {
            get { return this.milestones; }
        }

        #endregion
    }

    /// <summary>
    /// Horizontal band of a pool; its position is relative to the pool.
    /// </summary>
    [Serializable]
    public class Lane : Swimlane
    {
        private Pool parentPool;

        /// <summary>Gets or sets the pool holding the lane.</summary>
        public Pool ParentPool
        {
            get { return this.parentPool; }
            set { this.parentPool = value; }
        }

        /// <summary>
        /// Gets the pool's shapes (not connecting objects) whose vertical centre lies in the lane.
        /// </summary>
        public List<GraphicalElement> GetElements()
        {
            return GetElementsInBand(this.parentPool, p => p.Y, p => p.Height);
        }
    }

    /// <summary>
    /// Vertical band of a pool; its position is relative to the pool.
    /// </summary>
    [Serializable]
    public class Milestone : Swimlane
    {
        private Pool parentPool;

        /// <summary>Gets or sets the pool holding the milestone.</summary>
        public Pool ParentPool
        {
            get { return this.parentPool; }
            set { this.parentPool = value; }
        }

        /// <summary>
        /// Gets the pool's shapes (not connecting objects) whose horizontal centre lies in the
        /// milestone.
        /// </summary>
        public List<GraphicalElement> GetElements()
        {
            return GetElementsInBand(this.parentPool, p => p.X, p => p.Width);
        }
    }
}
