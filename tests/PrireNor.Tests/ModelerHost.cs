using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PrireNor.PM.ApplicationInfo;
using PrireNor.PM.UI;
using PrireNor.PM.UI.Controls;

namespace PrireNor.Tests
{
    /// <summary>
    /// Test helper: starts the main window as Program does, on a fresh preferences folder, and lets
    /// a test use it as a user would: click ribbon items by name and answer the dialogs it opens.
    /// Tests that use it join the "Preferences" collection.
    /// </summary>
    internal sealed class ModelerHost : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly string oldSettings;
        private readonly Timer answerer = new Timer();

        /// <summary>The main window.</summary>
        public FrmModeler Form { get; private set; }

        /// <summary>The preferences folder of this run.</summary>
        public string SettingsPath { get; private set; }

        /// <summary>The text of every modal dialog answered, in order.</summary>
        public List<string> Dialogs { get; private set; }

        /// <summary>
        /// Answers a modal dialog: returns the result to close it with, or null to leave it open for
        /// now. Without it every dialog is closed with No.
        /// </summary>
        public Func<Form, DialogResult?> Answer { get; set; }

        private ModelerHost()
        {
            this.Dialogs = new List<string>();
            this.oldSettings = Environment.GetEnvironmentVariable("PRIRENOR_SETTINGS_PATH");
            this.SettingsPath = Path.Combine(Path.GetTempPath(), "prirenor-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.SettingsPath);
            Environment.SetEnvironmentVariable("PRIRENOR_SETTINGS_PATH", this.SettingsPath);
        }

        /// <summary>
        /// Starts the window on fresh preferences (this version already run once), waits until it is
        /// shown and, since the test host's command line names no project, opens a new project from
        /// the ribbon when the start left the editor empty.
        /// </summary>
        public static ModelerHost Start(Action seedPreferences = null)
        {
            ModelerHost host = new ModelerHost();
            PreferencesData.CurrentVersion = "1.5.0.1";
            if (seedPreferences != null)
            {
                seedPreferences();
            }

            host.answerer.Interval = 50;
            host.answerer.Tick += host.onAnswererTick;
            host.answerer.Start();

            host.Form = new FrmModeler();
            host.Form.Show();
            host.Pump(300);
            if (host.Diagram == null)
            {
                host.Click("btnNew");
            }
            return host;
        }

        /// <summary>The diagram of the selected document tab.</summary>
        public DiagramFlowChart Diagram
        {
            get { return (DiagramFlowChart)typeof(FrmModelerBase).GetProperty("ActiveDiagram", Any).GetValue(this.Form, null); }
        }

        /// <summary>A control or item of the window by its field name.</summary>
        public T Get<T>(string name) where T : class
        {
            for (Type type = this.Form.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field.GetValue(this.Form) as T;
                }
            }
            throw new ArgumentException("No field " + name);
        }

        /// <summary>Clicks a ribbon, start-menu or toolbar item, then lets the window settle.</summary>
        public void Click(string itemName)
        {
            BaseItem item = this.Get<BaseItem>(itemName);
            typeof(BaseItem).GetMethod("RaiseClick", Any).Invoke(item, null);
            this.Pump(100);
        }

        /// <summary>Processes window messages for a while.</summary>
        public void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            while (DateTime.Now < end);
        }

        private void onAnswererTick(object sender, EventArgs e)
        {
            foreach (Form form in new List<Form>(Application.OpenForms.Count > 0 ? toList(Application.OpenForms) : new List<Form>()))
            {
                if (form == this.Form || !form.Modal || !form.Visible)
                {
                    continue;
                }
                DialogResult? result = this.Answer != null ? this.Answer(form) : DialogResult.No;
                if (result.HasValue)
                {
                    this.Dialogs.Add(form.Text + ": " + textOf(form));
                    form.DialogResult = result.Value;
                }
            }
        }

        private static List<Form> toList(FormCollection forms)
        {
            List<Form> list = new List<Form>();
            foreach (Form form in forms)
            {
                list.Add(form);
            }
            return list;
        }

        private static string textOf(Control control)
        {
            string text = string.Empty;
            foreach (Control child in control.Controls)
            {
                text += " " + child.Text + textOf(child);
            }
            return text.Trim();
        }

        /// <summary>Closes the window (dialogs it asks are answered No) and restores the environment.</summary>
        public void Dispose()
        {
            this.Answer = null;
            if (this.Form != null && !this.Form.IsDisposed)
            {
                this.Form.Close();
                this.Pump(100);
                this.Form.Dispose();
            }
            this.answerer.Stop();
            this.answerer.Dispose();
            foreach (Form form in toList(Application.OpenForms))
            {
                form.Close();
            }
            Environment.SetEnvironmentVariable("PRIRENOR_SETTINGS_PATH", this.oldSettings);
        }
    }
}
