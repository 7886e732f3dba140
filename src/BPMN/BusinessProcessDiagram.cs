using System;
using System.Collections.Generic;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// One diagram of a project: its pools (each running a process) and its groups. Elements
    /// inside embedded sub-processes are reached through the sub-processes.
    /// </summary>
    [Serializable]
    public class BusinessProcessDiagram : BPMNElement
    {
        #region Fields

        private List<Pool> pools = new List<Pool>();
        private List<Group> groups = new List<Group>();
        private bool onlyOneProcess;

        #endregion

        #region Properties

        /// <summary>Gets the pools.</summary>
        public List<Pool> Pools
        {
            get { return this.pools; }
        }

        /// <summary>Gets the groups drawn at the top level.</summary>
        public List<Group> Groups
        {
            get { return this.groups; }
        }

        /// <summary>Gets or sets whether the diagram holds a single, fixed pool.</summary>
        public bool OnlyOneProcess
        {
            get { return this.onlyOneProcess; }
            set { this.onlyOneProcess = value; }
        }

        #endregion

        #region Lookups

        /// <summary>
        /// Finds a top-level element by id: a pool, lane, milestone, group or process element
        /// (not the contents of embedded sub-processes). Null when absent.
        /// </summary>
        public GraphicalElement GetElement(Object id)
        {
            foreach (Group group in this.groups)
            {
                if (group.Id == id)
                {
                    return group;
                }
            }
            foreach (Pool pool in this.pools)
            {
                GraphicalElement element = findInPool(pool, id, false);
                if (element != null)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the pool that holds the element with the given id (a pool holds itself, its lanes,
        /// milestones, process elements and their nested contents). Null when absent.
        /// </summary>
        public Pool GetParentPool(Object id)
        {
            foreach (Pool pool in this.pools)
            {
                if (findInPool(pool, id, true) != null)
                {
                    return pool;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the pool marked as main pool; null when none.
        /// </summary>
        public Pool GetMainPool()
        {
            foreach (Pool pool in this.pools)
            {
                if (pool.MainPool)
                {
                    return pool;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the embedded sub-process that directly holds the element (matched by id); null
        /// when the element is at the top level or absent.
        /// </summary>
        public EmbeddedSubProcess GetParentSubProcess(GraphicalElement element)
        {
            if (element != null)
            {
                foreach (EmbeddedSubProcess subProcess in GetEmbeddedSubProcesses(true))
                {
                    if (subProcess.GetGraphicalElement(element.Id) != null)
                    {
                        return subProcess;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds an embedded sub-process at any depth by id; null when absent.
        /// </summary>
        public EmbeddedSubProcess GetEmbeddedSubProcess(Object id)
        {
            foreach (EmbeddedSubProcess subProcess in GetEmbeddedSubProcesses(true))
            {
                if (subProcess.Id == id)
                {
                    return subProcess;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets every embedded sub-process, at any depth.
        /// </summary>
        public List<EmbeddedSubProcess> GetEmbeddedSubProcesses()
        {
            return GetEmbeddedSubProcesses(true);
        }

        /// <summary>
        /// Gets the embedded sub-processes of the pools; with recursive, also those nested in them.
        /// </summary>
        public List<EmbeddedSubProcess> GetEmbeddedSubProcesses(bool recursive)
        {
            List<EmbeddedSubProcess> result = new List<EmbeddedSubProcess>();
            foreach (SubProcess subProcess in GetSubProcesses(recursive))
            {
                EmbeddedSubProcess embedded = subProcess as EmbeddedSubProcess;
                if (embedded != null)
                {
                    result.Add(embedded);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the sub-processes drawn on the diagram itself.
        /// </summary>
        public List<SubProcess> GetSubProcesses()
        {
            return GetSubProcesses(false);
        }

        /// <summary>
        /// Gets the sub-processes of the pools; with recursive, also those inside embedded
        /// sub-processes.
        /// </summary>
        public List<SubProcess> GetSubProcesses(bool recursive)
        {
            List<SubProcess> result = new List<SubProcess>();
            foreach (Pool pool in this.pools)
            {
                if (pool.ProcessRef != null)
                {
                    collectSubProcesses(pool.ProcessRef.GraphicalElements, recursive, result);
                }
            }
            return result;
        }

        #endregion

        #region Private methods

        private static GraphicalElement findInPool(Pool pool, Object id, bool nested)
        {
            if (pool.Id == id)
            {
                return pool;
            }
            foreach (Lane lane in pool.Lanes)
            {
                if (lane.Id == id)
                {
                    return lane;
                }
            }
            foreach (Milestone milestone in pool.Milestones)
            {
                if (milestone.Id == id)
                {
                    return milestone;
                }
            }
            return pool.ProcessRef != null ? findIn(pool.ProcessRef.GraphicalElements, null, id, nested) : null;
        }

        private static GraphicalElement findIn(List<GraphicalElement> elements, List<Group> groups, Object id, bool nested)
        {
            if (groups != null)
            {
                foreach (Group group in groups)
                {
                    if (group.Id == id)
                    {
                        return group;
                    }
                }
            }
            foreach (GraphicalElement element in elements)
            {
                if (element.Id == id)
                {
                    return element;
                }
            }
            if (nested)
            {
                foreach (GraphicalElement element in elements)
                {
                    EmbeddedSubProcess embedded = element as EmbeddedSubProcess;
                    if (embedded != null)
                    {
                        GraphicalElement found = findIn(embedded.GraphicalElements, embedded.Groups, id, true);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
            }
            return null;
        }

        private static void collectSubProcesses(List<GraphicalElement> elements, bool recursive, List<SubProcess> result)
        {
            foreach (GraphicalElement element in elements)
            {
                SubProcess subProcess = element as SubProcess;
                if (subProcess != null)
                {
                    result.Add(subProcess);
                    EmbeddedSubProcess embedded = subProcess as EmbeddedSubProcess;
                    if (recursive && embedded != null)
                    {
                        collectSubProcesses(embedded.GraphicalElements, true, result);
                    }
                }
            }
        }

        #endregion
    }
}
