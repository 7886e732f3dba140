using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.Visio;
using PrireNor.PM.ApplicationInfo;

namespace PrireNor.PM.Visio
{
    /// <summary>
    /// The stencils Visio can use (Visio Basic Flowchart, and the .vss files in the Stencils
    /// folder of the user's settings), their masters read through Visio, and their mappings to
    /// element kinds, kept in visio_stencil_mapping.xml in the user's settings.
    /// </summary>
    public class StencilManager
    {
        #region Constants

        /// <summary>
        /// Name of the stencil Visio ships that is always offered.
        /// </summary>
        public const string DefaultStencilName = "Visio Basic Flowchart";

        private const string DefaultStencilFile = "BASFLO_U.VSS";
        private const string MappingFileName = "visio_stencil_mapping.xml";
        private const string StencilsFolderName = "Stencils";

        #endregion

        #region Fields

        private readonly List<VisioStencil> visioStencils = new List<VisioStencil>();
        private VisioStencil defaultVisioStencil;

        #endregion

        #region Constructors

        /// <summary>
        /// Lists the stencils, reads their masters with the running Visio and their mappings from
        /// the mapping file. Kinds without a saved master get the default one; when there is no
        /// mapping file yet, the defaults are written to it.
        /// </summary>
        internal StencilManager(Application application)
        {
            string mappingFile = MappingFile;
            XElement saved = File.Exists(mappingFile) ? XDocument.Load(mappingFile).Root : null;

            addStencil(application, new VisioStencil(DefaultStencilName, DefaultStencilFile), saved);
            string folder = Path.Combine(UserSettingsProvider.LocalSettingsPath, StencilsFolderName);
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.vss").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    if (find(name) == null)
                    {
                        try
                        {
                            addStencil(application, new VisioStencil(name, file), saved);
                        }
                        catch (Exception)
                        {
                            // A file Visio cannot open as a stencil is not offered.
                        }
                    }
                }
            }

            this.defaultVisioStencil = find(saved != null ? (string)saved.Attribute("DefaultStencil") : null) ?? this.visioStencils[0];
            if (saved == null)
            {
                SaveStencils();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the stencil used for export and import.
        /// </summary>
        public VisioStencil DefaultVisioStencil
        {
            get { return this.defaultVisioStencil; }
        }

        /// <summary>
        /// Chooses the stencil used for export and import by name; throws when no stencil has it.
        /// </summary>
        public string DefaultVisioStencilName
        {
            set
            {
                VisioStencil stencil = find(value);
                if (stencil == null)
                {
                    throw new ArgumentException("There is no Visio stencil named " + value + ".", "value");
                }
                this.defaultVisioStencil = stencil;
            }
        }

        /// <summary>
        /// Gets every stencil offered, the Visio Basic Flowchart first.
        /// </summary>
        public List<VisioStencil> VisioStencils
        {
            get { return this.visioStencils; }
        }

        private static string MappingFile
        {
            get { return Path.Combine(UserSettingsProvider.LocalSettingsPath, MappingFileName); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the chosen stencil and every stencil's mapping to visio_stencil_mapping.xml.
        /// </summary>
        public void SaveStencils()
        {
            XElement root = new XElement("VisioStencilMapping",
                new XAttribute("DefaultStencil", this.defaultVisioStencil.Name),
                this.visioStencils.Select(stencil => new XElement("Stencil",
                    new XAttribute("Name", stencil.Name),
                    new XAttribute("File", stencil.FileName),
                    stencil.Mapping.Select(entry => new XElement("Map",
                        new XAttribute("Element", entry.ElementKind),
                        new XAttribute("Master", entry.MasterName ?? string.Empty))))));
            new XDocument(root).Save(MappingFile);
        }

        private void addStencil(Application application, VisioStencil stencil, XElement saved)
        {
            Document document = application.Documents.OpenEx(stencil.FileName,
                (short)(VisOpenSaveArgs.visOpenRO | VisOpenSaveArgs.visOpenDocked));
            try
            {
                foreach (Master master in document.Masters)
                {
                    stencil.Masters.Add(master.Name);
                }
            }
            finally
            {
                document.Close();
            }

            XElement entry = saved == null ? null : saved.Elements("Stencil")
                .FirstOrDefault(e => string.Equals((string)e.Attribute("Name"), stencil.Name, StringComparison.OrdinalIgnoreCase));
            for (int i = 0; i < VisioElementKind.Defaults.GetLength(0); i++)
            {
                string kind = VisioElementKind.Defaults[i, 0];
                XElement map = entry == null ? null : entry.Elements("Map").FirstOrDefault(m => (string)m.Attribute("Element") == kind);
                string master = map != null ? (string)map.Attribute("Master") : defaultMaster(stencil, kind, VisioElementKind.Defaults[i, 1]);
                stencil.Mapping.Add(new VisioStencilMapping(kind, master));
            }
            this.visioStencils.Add(stencil);
        }

        private static string defaultMaster(VisioStencil stencil, string kind, string master)
        {
            return stencil.Masters.Find(m => string.Equals(m, master, StringComparison.OrdinalIgnoreCase))
                ?? stencil.Masters.Find(m => string.Equals(m.Replace(" ", string.Empty), kind, StringComparison.OrdinalIgnoreCase))
                ?? string.Empty;
        }

        private VisioStencil find(string name)
        {
            return this.visioStencils.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }
}
