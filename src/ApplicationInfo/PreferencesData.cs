using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace PrireNor.PM.ApplicationInfo
{
    /// <summary>
    /// The user's preferences, kept as plain XML in preferences.xml under
    /// <see cref="UserSettingsProvider.LocalSettingsPath"/>. The file is read on first use (and again
    /// whenever that folder changes); a missing or unreadable file gives the defaults. Every setter
    /// that changes a value writes the file at once.
    /// </summary>
    public static class PreferencesData
    {
        #region Constants

        private const string FileName = "preferences.xml";
        private const string RootElement = "Preferences";
        private const string RecentProjectsElement = "RecentProjects";
        private const string ProjectElement = "Project";
        private const int MaxRecentProjects = 10;

        #endregion

        #region Static Variables

        private static readonly object sync = new object();
        private static string loadedFile;
        private static Dictionary<string, string> values = new Dictionary<string, string>();
        private static List<string> recentProjects = new List<string>();

        #endregion

        #region Properties

        /// <summary>
        /// True while an update of the program is under way.
        /// </summary>
        public static bool Update
        {
            get { return getBool("Update", false); }
            set { setValue("Update", toText(value)); }
        }

        /// <summary>
        /// The id of this installation, sent with the update check (empty until generated).
        /// </summary>
        public static string PrireNorModelerInstanceUID
        {
            get { return getString("PrireNorModelerInstanceUID", string.Empty); }
            set { setValue("PrireNorModelerInstanceUID", value); }
        }

        /// <summary>
        /// The culture name of the user interface.
        /// </summary>
        public static string Language
        {
            get { return getString("Language", "en"); }
            set { setValue("Language", value); }
        }

        /// <summary>
        /// The registered user's e-mail.
        /// </summary>
        public static string UserEmail
        {
            get { return getString("UserEmail", string.Empty); }
            set { setValue("UserEmail", value); }
        }

        /// <summary>
        /// The custom style colour as an ARGB integer, or "Blue" for the default.
        /// </summary>
        public static string StyleColor
        {
            get { return getString("StyleColor", "Blue"); }
            set { setValue("StyleColor", value); }
        }

        /// <summary>
        /// The edition mode (an ESupportedModes name).
        /// </summary>
        public static string Mode
        {
            get { return getString("Mode", "Basic"); }
            set { setValue("Mode", value); }
        }

        /// <summary>
        /// The style schema (an ESupportedStyles name).
        /// </summary>
        public static string StyleSchema
        {
            get { return getString("StyleSchema", "Blue"); }
            set { setValue("StyleSchema", value); }
        }

        /// <summary>
        /// True for the diagram view of connected objects, false for the elements list.
        /// </summary>
        public static bool ShowModeAuto
        {
            get { return getBool("ShowModeAuto", true); }
            set { setValue("ShowModeAuto", toText(value)); }
        }

        /// <summary>
        /// Snap elements to the grid.
        /// </summary>
        public static bool AlignGrid
        {
            get { return getBool("AlignGrid", false); }
            set { setValue("AlignGrid", toText(value)); }
        }

        /// <summary>
        /// Draw diagrams in black and white.
        /// </summary>
        public static bool BlackAndWhite
        {
            get { return getBool("BlackAndWhite", false); }
            set { setValue("BlackAndWhite", toText(value)); }
        }

        /// <summary>
        /// Draw the grid.
        /// </summary>
        public static bool ShowGrid
        {
            get { return getBool("ShowGrid", true); }
            set { setValue("ShowGrid", toText(value)); }
        }

        /// <summary>
        /// Use smart alignment guides.
        /// </summary>
        public static bool SmartAlign
        {
            get { return getBool("SmartAlign", true); }
            set { setValue("SmartAlign", toText(value)); }
        }

        /// <summary>
        /// Show the welcome screen.
        /// </summary>
        public static bool ShowWelcomeScreen
        {
            get { return getBool("ShowWelcomeScreen", true); }
            set { setValue("ShowWelcomeScreen", toText(value)); }
        }

        /// <summary>
        /// The user has registered.
        /// </summary>
        public static bool IsRegistered
        {
            get { return getBool("IsRegistered", false); }
            set { setValue("IsRegistered", toText(value)); }
        }

        /// <summary>
        /// The date of the next registration reminder, as the caller wrote it (empty: none).
        /// </summary>
        public static string RegisterReminderDate
        {
            get { return getString("RegisterReminderDate", string.Empty); }
            set { setValue("RegisterReminderDate", value); }
        }

        /// <summary>
        /// The program version that ran last (empty before the first run).
        /// </summary>
        public static string CurrentVersion
        {
            get { return getString("CurrentVersion", string.Empty); }
            set { setValue("CurrentVersion", value); }
        }

        /// <summary>
        /// The quick access toolbar layout (empty: the designed one).
        /// </summary>
        public static string QATLayout
        {
            get { return getString("QATLayout", string.Empty); }
            set { setValue("QATLayout", value); }
        }

        /// <summary>
        /// The last SharePoint server.
        /// </summary>
        public static string SharePointServer
        {
            get { return getString("SharePointServer", string.Empty); }
            set { setValue("SharePointServer", value); }
        }

        /// <summary>
        /// The last SharePoint user.
        /// </summary>
        public static string SharePointUser
        {
            get { return getString("SharePointUser", string.Empty); }
            set { setValue("SharePointUser", value); }
        }

        /// <summary>
        /// The last SharePoint document library.
        /// </summary>
        public static string SharePointDocLibrary
        {
            get { return getString("SharePointDocLibrary", string.Empty); }
            set { setValue("SharePointDocLibrary", value); }
        }

        /// <summary>
        /// The last wiki server.
        /// </summary>
        public static string WikiServer
        {
            get { return getString("WikiServer", string.Empty); }
            set { setValue("WikiServer", value); }
        }

        /// <summary>
        /// The last wiki user.
        /// </summary>
        public static string WikiUser
        {
            get { return getString("WikiUser", string.Empty); }
            set { setValue("WikiUser", value); }
        }

        /// <summary>
        /// The main window was maximized (at first start it is, as designed).
        /// </summary>
        public static bool Maximized
        {
            get { return getBool("Maximized", true); }
            set { setValue("Maximized", toText(value)); }
        }

        /// <summary>
        /// The main window's normal size (default 1024x768).
        /// </summary>
        public static Size WindowSize
        {
            get { return new Size(getInt("WindowWidth", 1024), getInt("WindowHeight", 768)); }
            set
            {
                setValue("WindowWidth", toText(value.Width));
                setValue("WindowHeight", toText(value.Height));
            }
        }

        /// <summary>
        /// The main window's normal location (default: centred on the primary screen).
        /// </summary>
        public static Point WindowLocation
        {
            get
            {
                if (getString("WindowX", null) != null && getString("WindowY", null) != null)
                    return new Point(getInt("WindowX", 0), getInt("WindowY", 0));

                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                Size size = WindowSize;
                return new Point(area.Left + Math.Max(0, (area.Width - size.Width) / 2),
                    area.Top + Math.Max(0, (area.Height - size.Height) / 2));
            }
            set
            {
                setValue("WindowX", toText(value.X));
                setValue("WindowY", toText(value.Y));
            }
        }

        /// <summary>
        /// The recently opened project paths, most recent first (at most ten). A copy.
        /// </summary>
        public static List<string> RecentProjects
        {
            get
            {
                lock (sync)
                {
                    ensureLoaded();
                    return new List<string>(recentProjects);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Puts a project path first in the recent list, drops its older entry and keeps ten.
        /// </summary>
        public static void AddRecentProject(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            lock (sync)
            {
                ensureLoaded();
                StringComparison comparison = Path.DirectorySeparatorChar == '\\'
                    ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                recentProjects.RemoveAll(delegate(string p) { return string.Equals(p, path, comparison); });
                recentProjects.Insert(0, path);
                if (recentProjects.Count > MaxRecentProjects)
                    recentProjects.RemoveRange(MaxRecentProjects, recentProjects.Count - MaxRecentProjects);
                save();
            }
        }

        private static string getString(string name, string defaultValue)
        {
            lock (sync)
            {
                ensureLoaded();
                string value;
                return values.TryGetValue(name, out value) ? value : defaultValue;
            }
        }

        private static bool getBool(string name, bool defaultValue)
        {
            bool result;
            return bool.TryParse(getString(name, null), out result) ? result : defaultValue;
        }

        private static int getInt(string name, int defaultValue)
        {
            int result;
            return int.TryParse(getString(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result)
                ? result : defaultValue;
        }

        private static string toText(bool value)
        {
            return value ? "true" : "false";
        }

        private static string toText(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stores a value and writes the file if it changed; null goes back to the default.
        /// </summary>
        private static void setValue(string name, string value)
        {
            lock (sync)
            {
                ensureLoaded();
                string old;
                bool present = values.TryGetValue(name, out old);
                if (value == null)
                {
                    if (!present)
                        return;
                    values.Remove(name);
                }
                else
                {
                    if (present && old == value)
                        return;
                    values[name] = value;
                }
                save();
            }
        }

        private static string preferencesFile()
        {
            return Path.Combine(UserSettingsProvider.LocalSettingsPath, FileName);
        }

        private static void ensureLoaded()
        {
            string file = preferencesFile();
            if (file == loadedFile)
                return;

            values = new Dictionary<string, string>();
            recentProjects = new List<string>();
            loadedFile = file;

            if (!File.Exists(file))
                return;

            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                {
                    if (node.NodeType != XmlNodeType.Element)
                        continue;

                    if (node.Name == RecentProjectsElement)
                    {
                        foreach (XmlNode project in node.SelectNodes(ProjectElement))
                            recentProjects.Add(project.InnerText);
                    }
                    else
                    {
                        values[node.Name] = node.InnerText;
                    }
                }
            }
            catch (XmlException)
            {
                resetValues();
            }
            catch (IOException)
            {
                resetValues();
            }
            catch (UnauthorizedAccessException)
            {
                resetValues();
            }
        }

        /// <summary>
        /// An unreadable file gives the defaults; it is replaced by the next change.
        /// </summary>
        private static void resetValues()
        {
            values.Clear();
            recentProjects.Clear();
        }

        private static void save()
        {
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = document.CreateElement(RootElement);
            document.AppendChild(root);

            List<string> names = new List<string>(values.Keys);
            names.Sort(StringComparer.Ordinal);
            foreach (string name in names)
            {
                XmlElement element = document.CreateElement(name);
                element.InnerText = values[name];
                root.AppendChild(element);
            }

            XmlElement recent = document.CreateElement(RecentProjectsElement);
            foreach (string path in recentProjects)
            {
                XmlElement project = document.CreateElement(ProjectElement);
                project.InnerText = path;
                recent.AppendChild(project);
            }
            root.AppendChild(recent);

            try
            {
                document.Save(loadedFile);
            }
            catch (IOException)
            {
                // The values stay in memory for this session.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        #endregion
    }
}
