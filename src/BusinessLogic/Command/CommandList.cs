using System;
using System.Collections.Generic;

namespace PrireNor.PM.BusinessLogic.Command
{
    /// <summary>
    /// Undo and redo stacks of commands.
    /// </summary>
    public class CommandList
    {
        #region Fields

        private readonly List<ICommand> undo = new List<ICommand>();
        private readonly List<ICommand> redo = new List<ICommand>();

        #endregion

        #region Events

        /// <summary>
        /// Raised when a command is added, undone or redone, or the list is cleared.
        /// </summary>
        public event EventHandler ListModified;

        #endregion

        #region Properties

        /// <summary>Gets the command the next undo reverts; null when none.</summary>
        public ICommand UndoCommand
        {
            get { return undo.Count > 0 ? undo[undo.Count - 1] : null; }
        }

        /// <summary>Gets the command the next redo makes again; null when none.</summary>
        public ICommand RedoCommand
        {
            get { return redo.Count > 0 ? redo[redo.Count - 1] : null; }
        }

        /// <summary>Gets whether there is a command to undo.</summary>
        public bool CanUndo
        {
            get { return undo.Count > 0; }
        }

        /// <summary>Gets whether there is a command to redo.</summary>
        public bool CanRedo
        {
            get { return redo.Count > 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a command that has just been done; the redo stack is emptied.
        /// </summary>
        public void Add(ICommand command)
        {
            undo.Add(command);
            redo.Clear();
            onListModified();
        }

        /// <summary>
        /// Undoes the last command.
        /// </summary>
        public void DoUndo()
        {
            ICommand command = UndoCommand;
            if (command != null)
            {
                undo.RemoveAt(undo.Count - 1);
                redo.Add(command);
                command.Undo();
                onListModified();
            }
        }

        /// <summary>
        /// Does the last undone command again.
        /// </summary>
        public void DoRedo()
        {
            ICommand command = RedoCommand;
            if (command != null)
            {
                redo.RemoveAt(redo.Count - 1);
                undo.Add(command);
                command.Redo();
                onListModified();
            }
        }

        /// <summary>
        /// Forgets every command.
        /// </summary>
        public void Clear()
        {
            undo.Clear();
            redo.Clear();
            onListModified();
        }

        private void onListModified()
        {
            if (ListModified != null)
            {
                ListModified(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
