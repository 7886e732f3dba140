using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.UI.Controls;
using PrireNor.PM.UI.Controls.Common;
using PrireNor.PM.UI.Controls.Property.Wizards;
using PrireNor.PM.UI.Shapes;

namespace PrireNor.Tests.Publishing
{
    /// <summary>
    /// Test helper: a started window whose project holds two diagrams drawn as the stencil and the
    /// new-diagram tab do (start event, a named task, end event, joined by sequence flows): "Check
    /// order" on Diagram 1 and "Ship goods" on Diagram 2. It answers the dialogs the publishing
    /// jobs open: a documentation wizard is set up by the test and closed with its OK button, a
    /// file dialog gets the path the test gives and its Save/Open button, message boxes and other
    /// dialogs are closed with OK (the text of message boxes is kept in Messages).
    /// </summary>
    internal sealed class TwoDiagrams : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private string oldDesktop;

        private TwoDiagrams()
        {
            this.Messages = new List<string>();
            this.Folder = Path.Combine(Path.GetTempPath(), "publishing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Folder);
        }

        public ModelerHost Host { get; private set; }

        /// <summary>A fresh folder for what the jobs write.</summary>
        public string Folder { get; private set; }

        /// <summary>Sets up a documentation wizard before its OK button is clicked.</summary>
        public Action<DocumentationWizard> Wizard { get; set; }

        /// <summary>The text of every message box shown.</summary>
        public List<string> Messages { get; private set; }

        /// <summary>The path typed into the next file dialogs.</summary>
        public string FilePath { get; set; }

        public Project Project
        {
            get { return this.Host.Get<ElementManager>("elementManager").Project; }
        }

        public static TwoDiagrams Start()
        {
            TwoDiagrams result = new TwoDiagrams();
            // A file dialog with no start folder opens on the desktop, which Mono wants to exist.
            result.oldDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", result.Folder);
            result.Host = ModelerHost.Start();
            result.Host.Answer = result.answer;
            result.draw("Check order");
            result.Host.Form.GetType().GetMethod("OnAddDiagram", Any).Invoke(result.Host.Form, null);
            result.Host.Pump(100);
            result.draw("Ship goods");
            return result;
        }

        /// <summary>The diagram's documentation tree of a wizard, to check or uncheck nodes.</summary>
        public static TreeView Tree(DocumentationWizard wizard)
        {
            return (TreeView)wizard.Controls.Find("documentationTree", true)[0];
        }

        public void Dispose()
        {
            this.Host.Dispose();
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", this.oldDesktop);
            Directory.Delete(this.Folder, true);
        }

        private void draw(string task)
        {
            BaseShape start = add(new StartEvent(), 100, 100);
            BaseShape activity = add(new PrireNor.PM.BPMN.Task(), 200, 85);
            BaseShape end = add(new EndEvent(), 360, 100);
            FlowObject renamed = (FlowObject)activity.BpmnElement.Clone();
            renamed.Name = task;
            GraphicalElementEventArgs args = new GraphicalElementEventArgs(this.Host.Diagram.EditedDiagram.Id);
            args.GraphicalElement = renamed;
            invoke("OnChangingElementProperties", args);
            connect(start, activity);
            connect(activity, end);
            this.Host.Pump(100);
        }

        private BaseShape add(GraphicalElement kind, float x, float y)
        {
            BaseShape prototype = ShapeFactory.Default.Create(kind);
            GraphicalProperties properties = prototype.GraphicalProperties;
            properties.X = x;
            properties.Y = y;
            GraphicalElementEventArgs args = new GraphicalElementEventArgs(this.Host.Diagram.EditedDiagram.Id);
            args.ElementType = prototype.BpmnElementType;
            args.GraphicalProperties = properties;
            invoke("OnAddingElement", args);
            return this.Host.Diagram[args.GraphicalElement.Id];
        }

        private void connect(BaseShape from, BaseShape to)
        {
            typeof(DiagramFlowChart).GetMethod("addConnectorElement", Any, null,
                new Type[] { typeof(BaseShape), typeof(BaseShape), typeof(ConnectingObjectType) }, null)
                .Invoke(this.Host.Diagram, new object[] { from, to, ConnectingObjectType.SequenceFlow });
        }

        private void invoke(string method, GraphicalElementEventArgs args)
        {
            typeof(DiagramFlowChart).GetMethod(method, Any, null, new Type[] { typeof(GraphicalElementEventArgs) }, null)
                .Invoke(this.Host.Diagram, new object[] { args });
        }

        private DialogResult? answer(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", Any);
            if (text != null)
            {
                this.Messages.Add((string)text.GetValue(form));
            }
            DocumentationWizard wizard = form as DocumentationWizard;
            if (wizard != null)
            {
                if (this.Wizard != null)
                {
                    this.Wizard(wizard);
                }
                ((Button)form.Controls.Find("okButton", true)[0]).PerformClick();
                return null;
            }
            if (form is ProgressForm)
            {
                return null;
            }
            if (form.GetType().DeclaringType == typeof(CommonDialog))
            {
                foreach (Control control in all(form))
                {
                    ComboBox box = control as ComboBox;
                    if (box != null && box.DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        box.Text = this.FilePath;
                    }
                }
                foreach (Control control in all(form))
                {
                    if (control is Button && (control.Text.Contains("Save") || control.Text.Contains("Open")))
                    {
                        ((Button)control).PerformClick();
                    }
                }
                return null;
            }
            return DialogResult.OK;
        }

        private static List<Control> all(Control parent)
        {
            List<Control> result = new List<Control>();
            foreach (Control child in parent.Controls)
            {
                result.Add(child);
                result.AddRange(all(child));
            }
            return result;
        }
    }

    /// <summary>
    /// Runs a server stand-in of stubs/ on a free port of 127.0.0.1 (user ana, password secret,
    /// files kept under the given folder) until disposed.
    /// </summary>
    internal sealed class ServerStandIn : IDisposable
    {
        private readonly System.Diagnostics.Process process;

        public ServerStandIn(string script, string store)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            this.Address = "http://127.0.0.1:" + port;

            ProcessStartInfo start = new ProcessStartInfo("python3", string.Format("\"{0}\" --user ana --password secret --port {1} --store \"{2}\"", scriptPath(script), port, store));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            this.process = System.Diagnostics.Process.Start(start);
            ManualResetEventSlim listening = new ManualResetEventSlim();
            this.process.OutputDataReceived += delegate { listening.Set(); };
            this.process.BeginOutputReadLine();
            if (!listening.Wait(10000))
            {
                this.process.Kill();
                throw new TimeoutException("The stand-in did not start: " + script);
            }
        }

        public string Address { get; private set; }

        public void Dispose()
        {
            this.process.Kill();
            this.process.WaitForExit();
            this.process.Dispose();
        }

        private static string scriptPath(string script, [CallerFilePath] string thisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "..", "stubs", script));
        }
    }
}
