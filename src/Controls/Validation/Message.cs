using System;
using System.Collections.Generic;

using PrireNor.PM.BPMN;

namespace PrireNor.PM.UI.Controls.Validation
{
    /// <summary>
    /// Weight of a validation message.
    /// </summary>
    public enum MessageLevel
    {
        /// <summary>The model breaks a BPMN rule.</summary>
        Error,
        /// <summary>The model is allowed but probably not what was meant.</summary>
        Warning,
        /// <summary>A hint, such as a missing name.</summary>
        Information
    }

    /// <summary>
    /// One line of the validation panel, or a place to show: the elements it names and the diagram
    /// (and embedded sub-process, null for the diagram itself) whose canvas holds them.
    /// </summary>
    public class Message
    {
        #region Fields

        private List<GraphicalElement> elements = new List<GraphicalElement>();
        private BusinessProcessDiagram diagram;
        private EmbeddedSubProcess subProcess;
        private string text;
        private MessageLevel level;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty message, as the jumps to an element do.
        /// </summary>
        public Message()
        {
        }

        /// <summary>
        /// Creates a validation message.
        /// </summary>
        public Message(MessageLevel level, string text, BusinessProcessDiagram diagram, EmbeddedSubProcess subProcess, params GraphicalElement[] elements)
        {
            this.level = level;
            this.text = text;
            this.diagram = diagram;
            this.subProcess = subProcess;
            this.elements.AddRange(elements);
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the elements the message names (selected on double-click).</summary>
        public List<GraphicalElement> Elements
        {
            get { return this.elements; }
            set { this.elements = value; }
        }

        /// <summary>Gets or sets the diagram holding the elements.</summary>
        public BusinessProcessDiagram Diagram
        {
            get { return this.diagram; }
            set { this.diagram = value; }
        }

        /// <summary>Gets or sets the embedded sub-process whose canvas holds the elements; null for the diagram.</summary>
        public EmbeddedSubProcess SubProcess
        {
            get { return this.subProcess; }
            set { this.subProcess = value; }
        }

        /// <summary>Gets or sets the text shown in the panel.</summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        /// <summary>Gets or sets the weight of the message.</summary>
        public MessageLevel Level
        {
            get { return this.level; }
            set { this.level = value; }
        }

        #endregion
    }

    /// <summary>
    /// Data of <see cref="DiagramValidator.MessageDoubleClick"/>.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        private readonly Message message;

        /// <summary>
        /// Creates the data for a message.
        /// </summary>
        public MessageEventArgs(Message message)
        {
            this.message = message;
        }

        /// <summary>Gets the double-clicked message.</summary>
        public Message Message
        {
            get { return this.message; }
        }
    }
}
