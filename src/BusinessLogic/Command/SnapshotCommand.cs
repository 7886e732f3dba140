using System;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessLogic.Command
{
    /// <summary>
    /// A command kept as two model states: undo restores the state before, redo the state after.
    /// </summary>
    public class SnapshotCommand : ICommand
    {
        private readonly Action undo;
        private readonly Action redo;

        /// <summary>
        /// Creates a command over the given diagram with the actions that restore each state.
        /// </summary>
        public SnapshotCommand(Object diagramId, Action undo, Action redo)
        {
            this.DiagramId = diagramId;
            this.undo = undo;
            this.redo = redo;
        }

        /// <summary>Gets the id of the diagram the command changed.</summary>
        public Object DiagramId { get; private set; }

        /// <summary>Restores the state before the command.</summary>
        public void Undo()
        {
            undo();
        }

        /// <summary>Restores the state after the command.</summary>
        public void Redo()
        {
            redo();
        }
    }
}
