namespace PrireNor.PM.BPMN
{
    /// <summary>
    /// What a mail sent from the modeler carries. The ribbon names the values by the item
    /// (Diagram, Xpdl, Image) and FrmModeler by the attachment, so each pair is one value.
    /// </summary>
    public enum SendOptions
    {
        /// <summary>The project file is attached.</summary>
        SendProjectAttached = 0,
        /// <summary>Same as <see cref="SendProjectAttached"/>.</summary>
        Diagram = SendProjectAttached,

        /// <summary>The project exported to XPDL is attached.</summary>
        SendProjectCompressed = 1,
        /// <summary>Same as <see cref="SendProjectCompressed"/>.</summary>
        Xpdl = SendProjectCompressed,

        /// <summary>A picture of each diagram is attached.</summary>
        SendDiagramsImages = 2,
        /// <summary>Same as <see cref="SendDiagramsImages"/>.</summary>
        Image = SendDiagramsImages
    }
}
