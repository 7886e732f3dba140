using System;
using System.Collections.Generic;

namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// Element that documents a process without changing its flow.
    /// </summary>
    [Serializable]
    public abstract class Artifact : GraphicalElement
    {
    }

    /// <summary>
    /// Text note.
    /// </summary>
    [Serializable]
    public class Annotation : Artifact
    {
        private string text;

        /// <summary>Gets or sets the note text.</summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
    }

    /// <summary>
    /// Data used or produced by activities.
    /// </summary>
    [Serializable]
    public class DataObject : Artifact
    {
        private string state;

        /// <summary>Gets or sets the state shown after the name.</summary>
        public string State
        {
            get { return this.state; }
            set { this.state = value; }
        }
    }

    /// <summary>
    /// Frame around related elements.
    /// </summary>
    [Serializable]
    public class Group : Artifact
    {
        private List<GraphicalElement> graphicalElements = new List<GraphicalElement>();

        /// <summary>Gets the grouped elements.</summary>
        public List<GraphicalElement> GraphicalElements
        {
            get { return this.graphicalElements; }
        }
    }
}
