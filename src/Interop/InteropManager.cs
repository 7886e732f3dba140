using System.IO;
using System.Xml.Linq;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;

namespace PrireNor.PM.Interop
{
    /// <summary>
    /// Exports a project to, and imports a diagram from, an interchange format.
    /// </summary>
    public class InteropManager
    {
        #region Fields

        private readonly InteropMode mode;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a manager for the given format.
        /// </summary>
        public InteropManager(InteropMode mode)
        {
            this.mode = mode;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the project's diagrams as one XPDL package, "&lt;project name&gt;.xpdl", in the folder.
        /// </summary>
        /// <param name="project">The project to export.</param>
        /// <param name="folder">An existing folder.</param>
        public void export(Project project, string folder)
        {
            XDocument document = new XpdlExporter().Export(project);
            document.Save(Path.Combine(folder, getFileName(project) + ".xpdl"));
        }

        /// <summary>
        /// Reads the first diagram of an XPDL package into a new diagram; sub-process calls are
        /// resolved against the file and then the project's processes.
        /// </summary>
        /// <param name="file">The XPDL file.</param>
        /// <param name="project">The project the diagram is imported into.</param>
        /// <returns>The new diagram, or null when the file holds no pool and no process.</returns>
        public BusinessProcessDiagram import(string file, Project project)
        {
            return new XpdlImporter(project).Import(XDocument.Load(file), Path.GetFileNameWithoutExtension(file));
        }

        #endregion

        #region Private methods

        private static string getFileName(Project project)
        {
            string name = project.Name;
            if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(project.Path))
            {
                name = Path.GetFileNameWithoutExtension(project.Path);
            }
            if (string.IsNullOrEmpty(name))
            {
                name = "Project";
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        #endregion
    }
}
