using System;
using System.Collections.Generic;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Compound activity; the subclass tells where its contents live.
    /// </summary>
    [Serializable]
    public abstract class SubProcess : Activity
    {
        private bool isATransaction;

        /// <summary>Gets the sub-process kind, given by the class.</summary>
        public abstract SubProcessType SubProcessType { get; }

        /// <summary>Gets or sets whether the sub-process is a transaction.</summary>
        public bool IsATransaction
        {
            get { return this.isATransaction; }
            set { this.isATransaction = value; }
        }
    }

    /// <summary>
    /// Sub-process whose elements and groups are kept inside it.
    /// </summary>
    [Serializable]
    public class EmbeddedSubProcess : SubProcess
    {
        #region Fields

        private bool adHoc;
        private List<GraphicalElement> graphicalElements = new List<GraphicalElement>();
        private List<Group> groups = new List<Group>();

        #endregion

        #region Properties

        /// <summary>Gets <see cref="BPMN.SubProcessType.Embedded"/>.</summary>
        public override SubProcessType SubProcessType
        {
            get { return SubProcessType.Embedded; }
        }

        /// <summary>Gets or sets whether the contents run in no fixed order.</summary>
        public bool AdHoc
        {
            get { return this.adHoc; }
            set { this.adHoc = value; }
        }

        /// <summary>Gets the flow objects, artifacts and connecting objects inside.</summary>
        public List<GraphicalElement> GraphicalElements
        {
            get { return this.graphicalElements; }
        }

        /// <summary>Gets the groups inside.</summary>
        public List<Group> Groups
        {
            get { return this.groups; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds a direct element or group of this sub-process by id; null when absent.
        /// </summary>
        public GraphicalElement GetGraphicalElement(Object id)
        {
            foreach (GraphicalElement element in this.graphicalElements)
            {
                if (element.Id == id)
                {
                    return element;
                }
            }
            foreach (Group group in this.groups)
            {
                if (group.Id == id)
                {
                    return group;
                }
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Sub-process that runs a process drawn in another diagram.
    /// </summary>
    [Serializable]
    public class ReusableSubProcess : SubProcess
    {
        private BusinessProcessDiagram diagramRef;
        private Process processRef;

        /// <summary>Gets <see cref="BPMN.SubProcessType.Reusable"/>.</summary>
        public override SubProcessType SubProcessType
        {
            get { return SubProcessType.Reusable; }
        }

        /// <summary>Gets or sets the diagram of the called process; null when none.</summary>
        public BusinessProcessDiagram DiagramRef
        {
            get { return this.diagramRef; }
            set { this.diagramRef = value; }
        }

        /// <summary>Gets or sets the called process; null when none.</summary>
        public Process ProcessRef
        {
            get { return this.processRef; }
            set { this.processRef = value; }
        }
    }

    /// <summary>
    /// Sub-process that refers to another sub-process.
    /// </summary>
    [Serializable]
    public class ReferenceSubProcess : SubProcess
    {
        private SubProcess subProcessRef;

        /// <summary>Gets <see cref="BPMN.SubProcessType.Reference"/>.</summary>
        public override SubProcessType SubProcessType
        {
            get { return SubProcessType.Reference; }
        }

        /// <summary>Gets or sets the referred sub-process; null when none.</summary>
        public SubProcess SubProcessRef
        {
            get { return this.subProcessRef; }
            set { this.subProcessRef = value; }
        }
    }
}
