using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Interfaces;
using PrireNor.PM.UI.Controls.Common;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// Writes the documentation of a project: for every chosen diagram its picture and the chosen
    /// elements with their name, type, description and chosen properties. Each format derives from
    /// it and writes the collected content; an error is thrown to the caller.
    /// </summary>
    public abstract class DocumentationGenerator
    {
        #region Instance Variables

        private IProgressTracker progressTracker;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a generator.
        /// </summary>
        /// <param name="owner">The window holding the project; it draws sub-process pictures the image table lacks.</param>
        protected DocumentationGenerator(IProjectManager owner)
        {
            this.Owner = owner;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the file (Word, PDF) or folder (HTML) written.
        /// </summary>
        public string ExportPath { get; set; }

        /// <summary>
        /// Gets or sets the server published to (SharePoint, wiki).
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets the user name on the server.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Gets or sets the password on the server.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the SharePoint document library.
        /// </summary>
        public string DocLibrary { get; set; }

        /// <summary>
        /// Sets the tracker that shows the progress (one step per process settings and per element).
        /// </summary>
        public IProgressTracker ProgressTracker
        {
            set { this.progressTracker = value; }
        }

        /// <summary>
        /// Gets the window holding the project.
        /// </summary>
        protected IProjectManager Owner { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the documentation.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="settings">The chosen diagrams, keyed by diagram id (Guid text); null for the whole project.</param>
        /// <param name="images">The pictures keyed by diagram or sub-process id (<c>Id.ToString()</c>); may be null.</param>
        /// <param name="automaticDescriptions">True to document every element of the diagrams with all its properties.</param>
        public void generate(Project project, Dictionary<string, DocumentationSettings> settings, Hashtable images, bool automaticDescriptions)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            if (string.IsNullOrEmpty(this.ExportPath))
            {
                throw new InvalidOperationException("No export path is set for the documentation.");
            }

            List<DocumentedDiagram> diagrams = new List<DocumentedDiagram>();
            foreach (BusinessProcessDiagram diagram in project.Diagrams)
            {
                DocumentationSettings diagramSettings = null;
                if (settings != null && !settings.TryGetValue(diagram.Id.Id.ToString(), out diagramSettings))
                {
                    continue;
                }
                diagrams.Add(collect(diagram, diagramSettings, images, automaticDescriptions || settings == null));
            }

            write(project, diagrams);
        }

        /// <summary>
        /// Writes the collected content in the generator's format.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="diagrams">The diagrams to write, in project order.</param>
        protected abstract void write(Project project, List<DocumentedDiagram> diagrams);

        #endregion

        #region Private methods

        private DocumentedDiagram collect(BusinessProcessDiagram diagram, DocumentationSettings settings, Hashtable images, bool everything)
        {
            DocumentedDiagram result = new DocumentedDiagram();
            result.Diagram = diagram;
            result.Title = string.IsNullOrEmpty(diagram.Name) ? "Diagram" : diagram.Name;
            result.Image = images != null ? images[diagram.Id.ToString()] as Image : null;

            Dictionary<string, List<string>> choice = null;
            if (!everything)
            {
                choice = DocumentationElements.ReadChoice(settings);
                foreach (ProcessDocSettings process in settings.Settings)
                {
                    step(1 + process.Elements.Count);
                }
            }

            foreach (List<GraphicalElement> process in DocumentationElements.GetProcesses(diagram))
            {
                foreach (GraphicalElement element in process)
                {
                    List<string> chosenProperties = null;
                    if (choice != null && !choice.TryGetValue(element.Id.Id.ToString(), out chosenProperties))
                    {
                        continue;
                    }

                    DocumentedElement documented = new DocumentedElement();
                    documented.Element = element;
                    documented.Title = DocumentationElements.GetTitle(element);
                    documented.TypeName = DocumentationElements.GetTypeName(element);
                    documented.Description = DocumentationElements.GetDescription(element, diagram);
                    foreach (string[] property in DocumentationElements.GetProperties(element, diagram))
                    {
                        if (chosenProperties == null || chosenProperties.Contains(property[0]))
                        {
                            documented.Properties.Add(new string[] { property[1], property[2] });
                        }
                    }
                    SubProcess subProcess = element as SubProcess;
                    if (subProcess != null)
                    {
                        documented.Image = getSubProcessImage(diagram, subProcess, images);
                    }
                    result.Elements.Add(documented);

                    if (everything)
                    {
                        step(1);
                    }
                }
            }
            return result;
        }

        private Image getSubProcessImage(BusinessProcessDiagram diagram, SubProcess subProcess, Hashtable images)
        {
            string key = subProcess.Id.ToString();
            if (images != null && images.ContainsKey(key))
            {
                return images[key] as Image;
            }
            if (this.Owner != null && subProcess is EmbeddedSubProcess)
            {
                return this.Owner.GetProcessImage(diagram.Id, subProcess);
            }
            return null;
        }

        private void step(int count)
        {
            if (this.progressTracker != null)
            {
                this.progressTracker.Value += count;
            }
        }

        #endregion
    }

    /// <summary>
    /// A diagram as the documentation shows it.
    /// </summary>
    public class DocumentedDiagram
    {
        private readonly List<DocumentedElement> elements = new List<DocumentedElement>();

        /// <summary>Gets or sets the diagram.</summary>
        public BusinessProcessDiagram Diagram { get; set; }

        /// <summary>Gets or sets the heading.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets the picture; null when there is none.</summary>
        public Image Image { get; set; }

        /// <summary>Gets the documented elements.</summary>
        public List<DocumentedElement> Elements
        {
            get { return this.elements; }
        }
    }

    /// <summary>
    /// An element as the documentation shows it.
    /// </summary>
    public class DocumentedElement
    {
        private readonly List<string[]> properties = new List<string[]>();

        /// <summary>Gets or sets the element.</summary>
        public GraphicalElement Element { get; set; }

        /// <summary>Gets or sets the name shown.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets the type in words.</summary>
        public string TypeName { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>Gets the chosen properties as (label, value).</summary>
        public List<string[]> Properties
        {
            get { return this.properties; }
        }

        /// <summary>Gets or sets the picture of a sub-process; null otherwise.</summary>
        public Image Image { get; set; }
    }
}
