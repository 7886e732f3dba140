using System;
using System.Collections.Generic;

using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities.Actions;
using PrireNor.PM.CustomProperties;

namespace PrireNor.PM.BusinessEntities
{
    /// <summary>
    /// A modeler project: its diagrams, participants, custom properties, actions, documentation
    /// settings and preferences.
    /// </summary>
    [Serializable]
    public class Project
    {
        #region Constants

        /// <summary>
        /// Folder for the program's temporary files, under the user's temp folder; it ends with a
        /// directory separator.
        /// </summary>
        public static readonly string TEMP_PATH =
            System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PrireNorModeler") + System.IO.Path.DirectorySeparatorChar;

        #endregion

        #region Fields

        private BusinessProcessDiagramCollection diagrams = new BusinessProcessDiagramCollection();
        private List<string> participants = new List<string>();
        private ProjectCustomProperties customProperties = new ProjectCustomProperties();
        private ActionManager actionManager = new ActionManager();
        private List<string> selectedDiagramsInDocumentation = new List<string>();
        private List<DocumentationSettings> documentationSettings = new List<DocumentationSettings>();
        private ProjectPreferences projectPreferences = new ProjectPreferences();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the file the project is saved in; null or empty before the first save.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the project name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the diagrams, in tab order.
        /// </summary>
        public BusinessProcessDiagramCollection Diagrams
        {
            get { return this.diagrams; }
            set { this.diagrams = value; }
        }

        /// <summary>
        /// Gets the diagrams that hold a single process (the process diagrams).
        /// </summary>
        public List<BusinessProcessDiagram> ProcessDiagrams
        {
            get
            {
                List<BusinessProcessDiagram> processDiagrams = new List<BusinessProcessDiagram>();
                foreach (BusinessProcessDiagram diagram in this.diagrams)
                {
                    if (diagram.OnlyOneProcess)
                    {
                        processDiagrams.Add(diagram);
                    }
                }
                return processDiagrams;
            }
        }

        /// <summary>
        /// Gets or sets the names of the project's participants.
        /// </summary>
        public List<string> Participants
        {
            get { return this.participants; }
            set { this.participants = value; }
        }

        /// <summary>
        /// Gets the custom property definitions and values.
        /// </summary>
        public ProjectCustomProperties CustomProperties
        {
            get { return this.customProperties; }
        }

        /// <summary>
        /// Gets the actions of the elements.
        /// </summary>
        public ActionManager ActionManager
        {
            get { return this.actionManager; }
        }

        /// <summary>
        /// Gets or sets the ids (Guid text) of the diagrams chosen for the last documentation.
        /// </summary>
        public List<string> SelectedDiagramsInDocumentation
        {
            get { return this.selectedDiagramsInDocumentation; }
            set { this.selectedDiagramsInDocumentation = value; }
        }

        /// <summary>
        /// Gets or sets whether the documentation settings changed in the last documentation wizard.
        /// </summary>
        public bool ChangeDocumentationSettings { get; set; }

        /// <summary>
        /// Gets the documentation settings, one entry per diagram.
        /// </summary>
        public List<DocumentationSettings> DocumentationSettings
        {
            get { return this.documentationSettings; }
        }

        /// <summary>
        /// Gets or sets the project preferences.
        /// </summary>
        public ProjectPreferences ProjectPreferences
        {
            get { return this.projectPreferences; }
            set { this.projectPreferences = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds a diagram by its id.
        /// </summary>
        /// <param name="id">The diagram id as Guid text.</param>
        /// <returns>The diagram, or null when no diagram has that id.</returns>
        public BusinessProcessDiagram getDiagram(string id)
        {
            Guid guid;
            if (Guid.TryParse(id, out guid))
            {
                foreach (BusinessProcessDiagram diagram in this.diagrams)
                {
                    if (diagram.Id.Id == guid)
                    {
                        return diagram;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the documentation settings of a diagram.
        /// </summary>
        /// <param name="key">The diagram id as Guid text.</param>
        /// <returns>The stored settings, or new empty settings (not stored) when the diagram has none.</returns>
        public DocumentationSettings GetDocumentationSettings(string key)
        {
            Guid guid;
            if (Guid.TryParse(key, out guid))
            {
                foreach (DocumentationSettings settings in this.documentationSettings)
                {
                    if (settings.Element != null && settings.Element.Id.Id == guid)
                    {
                        return settings;
                    }
                }
            }
            return new DocumentationSettings();
        }

        /// <summary>
        /// Stores the documentation settings of a diagram, replacing those stored for the same diagram.
        /// </summary>
        /// <param name="settings">The settings; their Element names the diagram.</param>
        public void AddOrReplaceDocumentationSettings(DocumentationSettings settings)
        {
            for (int i = 0; i < this.documentationSettings.Count; i++)
            {
                BPMNElement element = this.documentationSettings[i].Element;
                if (element != null && settings.Element != null && element.Id == settings.Element.Id)
                {
                    this.documentationSettings[i] = settings;
                    return;
                }
            }
            this.documentationSettings.Add(settings);
        }

        #endregion
    }
}
