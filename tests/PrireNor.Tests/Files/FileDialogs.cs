using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PrireNor.PM.BPMN;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessEntities.EventArgs;
using PrireNor.PM.BusinessLogic;

namespace PrireNor.Tests.Files
{
    /// <summary>
    /// Answers the file dialogs of the main window as a user would. Under Mono a file or folder
    /// dialog runs as a modal form whose "owner" is the dialog: it is taken to the file's folder,
    /// the name typed in its file-name box and its Open/Save (or OK) button clicked.
    /// </summary>
    internal static class FileDialogs
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Chooses the path in a file dialog, confirms a folder dialog on the folder it opened with,
        /// and closes any other dialog with the given result.
        /// </summary>
        internal static Func<Form, DialogResult?> Choose(string path, DialogResult others = DialogResult.Yes)
        {
            return form =>
            {
                FieldInfo ownerField = form.GetType().GetField("owner", Any);
                object owner = ownerField != null ? ownerField.GetValue(form) : null;
                if (owner is FileDialog)
                {
                    // The user goes to the folder first: Mono's dialog may open on a virtual
                    // folder (Desktop://, kept in ~/.mono/mwf_config), where a typed full path hangs.
                    object view = typeof(FileDialog).GetField("mwfFileView", Any).GetValue(owner);
                    view.GetType().GetMethod("ChangeDirectory", Any, null, new[] { typeof(object), typeof(string) }, null)
                        .Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
                    field<ComboBox>(owner, typeof(FileDialog), "fileNameComboBox").Text = Path.GetFileName(path);
                    field<Button>(owner, typeof(FileDialog), "openSaveButton").PerformClick();
                    return null;
                }
                if (owner is FolderBrowserDialog)
                {
                    field<Button>(owner, typeof(FolderBrowserDialog), "okButton").PerformClick();
                    return null;
                }
                return others;
            };
        }

        /// <summary>Adds a task to the selected diagram as the canvas does when one is dropped.</summary>
        internal static void AddTask(ModelerHost host, float x, float y)
        {
            GraphicalElementDescriptor task = new GraphicalElementDescriptor();
            task.Type = GraphicalElementType.FlowObject;
            task.FlowObjectDescription.Type = FlowObjectType.Activity;
            task.FlowObjectDescription.ActivityDescription.Type = ActivityType.Task;
            GraphicalProperties properties = new GraphicalProperties();
            properties.Location = new PointF(x, y);
            properties.Size = new SizeF(90, 60);
            host.Get<ElementManager>("elementManager").AddElement(new GraphicalElementEventArgs(host.Diagram.EditedDiagram.Id)
            {
                ElementType = task,
                GraphicalProperties = properties
            });
        }

        private static T field<T>(object owner, Type type, string name) where T : class
        {
            return (T)type.GetField(name, Any).GetValue(owner);
        }
    }
}
