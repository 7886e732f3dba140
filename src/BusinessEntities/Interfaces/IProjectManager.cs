using System.Drawing;

using PrireNor.PM.BPMN;

using Object = PrireNor.PM.BPMN.Object;

namespace PrireNor.PM.BusinessEntities.Interfaces
{
    /// <summary>
    /// Services of the window that holds the project, offered to the diagram views.
    /// </summary>
    public interface IProjectManager
    {
        /// <summary>
        /// Draws the content of a sub-process (for the image of an expanded sub-process).
        /// </summary>
        /// <param name="diagramId">Id of the diagram holding the sub-process.</param>
        /// <param name="subProcess">The sub-process.</param>
        /// <returns>The image.</returns>
        Image GetProcessImage(Object diagramId, SubProcess subProcess);
    }
}
