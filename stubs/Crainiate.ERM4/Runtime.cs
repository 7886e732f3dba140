// Stand-in for the Crainiate.ERM4 diagram component: a small replacement written from this program's calls.
using System.Windows.Forms;
using Crainiate.ERM4.Editing;

namespace Crainiate.ERM4
{
    /// <summary>
    /// The rules a diagram asks while editing: whether a line end may dock, whether deleting is
    /// allowed, and which control edits labels.
    /// </summary>
    public class Runtime
    {
        /// <summary>Creates the default rules (deleting allowed).</summary>
        public Runtime()
        {
            Delete = true;
        }

        /// <summary>The diagram these rules belong to.</summary>
        public Diagram Diagram { get; internal set; }

        /// <summary>Whether elements may be deleted.</summary>
        public bool Delete { get; set; }

        /// <summary>
        /// Whether the line end being dragged may dock on the element under the mouse: a shape or a
        /// port that is not part of the line itself.
        /// </summary>
        public virtual bool CanDock(Diagram.MouseElements mouseElements)
        {
            Line line = mouseElements.MouseStartElement as Line;
            Element target = mouseElements.MouseMoveElement;
            if (line == null || target == null)
            {
                return false;
            }
            Port port = target as Port;
            Element owner = port != null ? port.Parent : target;
            return owner != line && (port != null || target is Shape);
        }

        /// <summary>Creates the control that edits a label.</summary>
        public virtual ILabelEdit CreateLabelEdit()
        {
            return new LabelEdit();
        }
    }

    /// <summary>A port that carries messages (kept for aliases).</summary>
    public class MessagePort : Port
    {
        /// <summary>A message port in the middle of a side.</summary>
        public MessagePort(PortOrientation orientation)
            : base(orientation)
        {
        }
    }
}

namespace Crainiate.ERM4.Editing
{
    /// <summary>An in-place label editor.</summary>
    public interface ILabelEdit
    {
        /// <summary>The edited text.</summary>
        string Text { get; set; }
    }

    /// <summary>The default label editor: a borderless multi-line text box.</summary>
    public class LabelEdit : TextBox, ILabelEdit
    {
        /// <summary>Creates the editor.</summary>
        public LabelEdit()
        {
            Multiline = true;
            BorderStyle = BorderStyle.FixedSingle;
        }
    }
}

namespace Crainiate.ERM4.Flowcharting
{
    /// <summary>A diagram for flowcharts.</summary>
    public class Flowchart : Diagram
    {
        /// <summary>Creates an empty flowchart.</summary>
        public Flowchart()
        {
        }
    }
}
