using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.Exceptions;
using PrireNor.PM.CustomProperties;

namespace PrireNor.PM.Persistence
{
    /// <summary>
    /// Saves a project to its file and opens it again. The file is one header line
    /// "PrireNor Project &lt;format version&gt;" followed by the gzip-compressed serialized project
    /// together with the contents of its attached files, so the file is self-contained.
    /// </summary>
    public class PersistenceManager
    {
        #region Constants

        /// <summary>
        /// Version of the file format written by <see cref="persist"/>; other versions are refused.
        /// </summary>
        public const int FormatVersion = 1;

        private const string HeaderPrefix = "PrireNor Project ";
        private const int MaxHeaderLength = 64;

        #endregion

        #region Public methods

        /// <summary>
        /// Writes the whole project, with the contents of its attached files, to <c>project.Path</c>,
        /// creating the folder when it is missing.
        /// </summary>
        /// <param name="project">The project; its Path names the file.</param>
        /// <exception cref="OpenedAttachFileException">An attached file is open in another program.</exception>
        public void persist(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            if (string.IsNullOrEmpty(project.Path))
            {
                throw new ArgumentException("The project has no file path.", "project");
            }

            ProjectFileContent content = new ProjectFileContent();
            content.Project = project;
            foreach (string attachmentPath in getAttachmentPaths(project))
            {
                if (File.Exists(attachmentPath) && !content.AttachmentPaths.Contains(attachmentPath))
                {
                    content.AttachmentPaths.Add(attachmentPath);
                    content.AttachmentContents.Add(readAttachment(attachmentPath));
                }
            }

            string fullPath = Path.GetFullPath(project.Path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));

            // Written beside the target first, so a failed save leaves the previous file whole.
            string tempPath = fullPath + ".tmp";
            try
            {
                using (FileStream stream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] header = Encoding.ASCII.GetBytes(HeaderPrefix + FormatVersion + "\n");
                    stream.Write(header, 0, header.Length);
                    using (GZipStream zip = new GZipStream(stream, CompressionMode.Compress))
                    {
                        new BinaryFormatter().Serialize(zip, content);
                    }
                }
                File.Copy(tempPath, fullPath, true);
            }
            finally
            {
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
            }
        }

        /// <summary>
        /// Reads the project saved at <c>project.Path</c>. Attached files that no longer exist at
        /// their path are written out under <see cref="Project.TEMP_PATH"/> and the values point there.
        /// </summary>
        /// <param name="project">A project holding the Path of the file and the Name to show.</param>
        /// <returns>The loaded project, with the given Path (and Name, when given).</returns>
        /// <exception cref="FileNotFoundException">The file does not exist.</exception>
        /// <exception cref="OldVersionFileException">The file is not of the current format version.</exception>
        public Project load(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            if (string.IsNullOrEmpty(project.Path) || !File.Exists(project.Path))
            {
                throw new FileNotFoundException("The project file does not exist.", project.Path);
            }

            ProjectFileContent content;
            using (FileStream stream = new FileStream(project.Path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int version = readFormatVersion(stream);
                if (version != FormatVersion)
                {
                    throw new OldVersionFileException(string.Format(
                        "The project file has format version {0}; this program reads version {1}.", version, FormatVersion));
                }

                using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new ProjectFileBinder();
                    content = formatter.Deserialize(zip) as ProjectFileContent;
                }
            }
            if (content == null || content.Project == null)
            {
                throw new SerializationException("The project file holds no project.");
            }

            Project loaded = content.Project;
            loaded.Path = project.Path;
            if (!string.IsNullOrEmpty(project.Name))
            {
                loaded.Name = project.Name;
            }
            restoreAttachments(loaded, content);
            return loaded;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads the header line; returns -1 when the file does not start with one (a file written
        /// before the format was versioned).
        /// </summary>
        private static int readFormatVersion(Stream stream)
        {
            StringBuilder header = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1 && b != '\n')
            {
                if (header.Length >= MaxHeaderLength || b < 0x20 || b > 0x7E)
                {
                    return -1;
                }
                header.Append((char)b);
            }

            string line = header.ToString();
            int version;
            if (b != '\n' || !line.StartsWith(HeaderPrefix, StringComparison.Ordinal)
                || !int.TryParse(line.Substring(HeaderPrefix.Length), out version))
            {
                return -1;
            }
            return version;
        }

        /// <summary>
        /// Reads an attached file; one that another program holds open raises OpenedAttachFileException.
        /// </summary>
        private static byte[] readAttachment(string path)
        {
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (MemoryStream memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
            catch (IOException e)
            {
                throw new OpenedAttachFileException(string.Format("The attached file {0} is open in another program.", path), e);
            }
        }

        /// <summary>
        /// Writes out the attached files missing at their saved path and points their values at the copies.
        /// </summary>
        private static void restoreAttachments(Project project, ProjectFileContent content)
        {
            for (int i = 0; i < content.AttachmentPaths.Count; i++)
            {
                string savedPath = content.AttachmentPaths[i];
                if (File.Exists(savedPath))
                {
                    continue;
                }

                string folder = Path.Combine(Path.Combine(Project.TEMP_PATH, "Attachments"), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                string copyPath = Path.Combine(folder, Path.GetFileName(savedPath));
                File.WriteAllBytes(copyPath, content.AttachmentContents[i]);

                foreach (CustomPropertyValue value in getAttachmentValues(project))
                {
                    if (value.Content == savedPath)
                    {
                        value.Content = copyPath;
                    }
                }
            }
        }

        private static IEnumerable<string> getAttachmentPaths(Project project)
        {
            foreach (CustomPropertyValue value in getAttachmentValues(project))
            {
                if (!string.IsNullOrEmpty(value.Content))
                {
                    yield return value.Content;
                }
            }
        }

        /// <summary>
        /// The custom property values that name an attached file: attachment values and values of
        /// File properties.
        /// </summary>
        private static List<CustomPropertyValue> getAttachmentValues(Project project)
        {
            List<Guid> fileProperties = new List<Guid>();
            foreach (Element element in project.CustomProperties.Elements)
            {
                foreach (CustomProperty property in element.CustomProperties)
                {
                    if (property.CustomPropertyType == CustomPropertyType.File)
                    {
                        fileProperties.Add(property.Id);
                    }
                }
            }

            List<CustomPropertyValue> attachmentValues = new List<CustomPropertyValue>();
            foreach (object values in project.CustomProperties.ElementCustomProperties.Values)
            {
                IEnumerable list = values as IEnumerable;
                if (list == null)
                {
                    continue;
                }
                foreach (object item in list)
                {
                    CustomPropertyValue value = item as CustomPropertyValue;
                    if (value != null && (value is AttachmentPropertyValue || fileProperties.Contains(value.CustomPropertyId)))
                    {
                        attachmentValues.Add(value);
                    }
                }
            }
            return attachmentValues;
        }

        #endregion

        #region Nested types

        /// <summary>
        /// What the project file holds after its header: the project and its attached files.
        /// </summary>
        [Serializable]
        internal sealed class ProjectFileContent
        {
            public Project Project;
            public List<string> AttachmentPaths = new List<string>();
            public List<byte[]> AttachmentContents = new List<byte[]>();
        }

        #endregion
    }
}
