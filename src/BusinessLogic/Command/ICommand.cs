using PrireNor.PM.BPMN;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessLogic.Command
{
    /// <summary>
    /// A change of the model that can be undone and done again.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Gets the id of the diagram the command changed; null for project-wide changes.
        /// </summary>
        Object DiagramId { get; }

        /// <summary>
        /// Puts the model back as it was before the command.
        /// </summary>
        void Undo();

        /// <summary>
        /// Makes the command's change again.
        /// </summary>
        void Redo();
    }
}
