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
            List<GraphicalElement> elements = new List<GraphicalElement>();
            if (this.parentPool != null && this.parentPool.ProcessRef != null)
            {
                float top = this.parentPool.GraphicalProperties.Y + this.GraphicalProperties.Y;
                float bottom = top + this.GraphicalProperties.Height;
                foreach (GraphicalElement element in this.parentPool.ProcessRef.GraphicalElements)
                {
                    float centre = element.GraphicalProperties.Y + element.GraphicalProperties.Height / 2;
                    if (!(element is ConnectingObject) && centre >= top && centre < bottom)
                    {
                        elements.Add(element);
                    }
                }
            }
            return elements;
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
            List<GraphicalElement> elements = new List<GraphicalElement>();
            if (this.parentPool != null && this.parentPool.ProcessRef != null)
            {
                float left = this.parentPool.GraphicalProperties.X + this.GraphicalProperties.X;
                float right = left + this.GraphicalProperties.Width;
                foreach (GraphicalElement element in this.parentPool.ProcessRef.GraphicalElements)
                {
                    float centre = element.GraphicalProperties.X + element.GraphicalProperties.Width / 2;
                    if (!(element is ConnectingObject) && centre >= left && centre < right)
                    {
                        elements.Add(element);
                    }
                }
            }
            return elements;
        }
    }
}
