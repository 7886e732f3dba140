/*
 * Shows a read-only two-column list of properties and values for one diagram element.
 * GenerateDocumentation clears the list and adds name and kind rows. It then runs a chain of
 * separate type tests, so an element that passes several of them gets rows from each. Last come
 * the attachment rows from the project. Enum values become text through
 * DocumentationElements.KeyText, using the key table that belongs to each property. Calling the
 * method again replaces all rows.
 */
using System.Drawing;
using System.Windows.Forms;

using PrireNor.PM.BPMN;
using DataObject = PrireNor.PM.BPMN.DataObject;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.CustomProperties;
using PrireNor.PM.Documentation.Generation;
using PrireNor.PM.Resources;
using PrireNor.PM.Resources.General;
using PrireNor.PM.Resources.UI;

namespace PrireNor.PM.UI.Controls
{
    /// <summary>
    /// The documentation of one element, read-only: its name, kind, the properties its kind
    /// holds and its attached files. The canvas shows it on a click in documentation mode.
    /// </summary>
    public class DocumentationForm : Form
    {
        #region Instance Variables

        /// <summary>
        /// Holds all rows; GenerateDocumentation fills it through add.
        /// </summary>
        private readonly ListView listView;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty form.
        /// </summary>
        public DocumentationForm()
        {
            this.listView = new ListView();
            this.listView.Name = "documentationListView";
            this.listView.View = View.Details;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView.Dock = DockStyle.Fill;
            this.listView.Columns.Add("Property", 130);
            this.listView.Columns.Add("Value", 300);

            // With DialogResult.Cancel and set as CancelButton, the button or the Escape key
            // closes a modally shown form.
            Button closeButton = new Button();
            closeButton.Text = MenuStrings.Close;
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Dock = DockStyle.Bottom;

            // The list is added before the button, so the bottom-docked button is laid out first
            // and the Fill list takes only the space above it.
            this.Controls.Add(this.listView);
            this.Controls.Add(closeButton);
            this.CancelButton = closeButton;
            this.ClientSize = new Size(460, 300);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the form with the documentation of an element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="project">The project holding its attachments; may be null.</param>
        public void GenerateDocumentation(GraphicalElement element, Project project)
        {
            // Rows are cleared even for a null element, so null leaves an empty list and the
            // previous title.
            this.listView.Items.Clear();
            if (element == null)
                return;

            // An unnamed element is titled by its kind text instead.
            this.Text = string.IsNullOrEmpty(element.Name) ? EnumStrings.GetElementType(element) : element.Name;
            add("Name", element.Name);
            add("Type", EnumStrings.GetElementType(element));

            // The enum is cast to int because KeyText looks the value up by number in the given
            // key table.
            if (element is Task)
                add(MenuStrings.TaskType, DocumentationElements.KeyText(DocumentationElements.TaskTypeKeys, (int)((Task)element).TaskType));
            // No loop row is added for LoopType.None.
            if (element is Activity && ((Activity)element).LoopType != LoopType.None)
                add(ShapeTypeStrings.LoopType, DocumentationElements.KeyText(DocumentationElements.LoopTypeKeys, (int)((Activity)element).LoopType));
            if (element is SubProcess)
            {
                add(MenuStrings.SubProcessType, DocumentationElements.KeyText(DocumentationElements.SubProcessTypeKeys, (int)((SubProcess)element).SubProcessType));
                if (((SubProcess)element).IsATransaction)
                    add(MenuStrings.IsATransaction, "Yes");
            }
            if (element is StartEvent)
                add(MenuStrings.Trigger, DocumentationElements.KeyText(DocumentationElements.EventDetailKeys, (int)((StartEvent)element).Trigger.EventDetailType));
            if (element is IntermediateEvent)
                add(MenuStrings.Trigger, DocumentationElements.KeyText(DocumentationElements.EventDetailKeys, (int)((IntermediateEvent)element).Trigger.EventDetailType));
            if (element is EndEvent)
                add(MenuStrings.Result, DocumentationElements.KeyText(DocumentationElements.EventDetailKeys, (int)((EndEvent)element).Result.EventDetailType));
            // Exclusive gateways take their text from the ExclusiveType table; other gateways use
            // GatewayType.
            if (element is Gateway)
                add(MenuStrings.GatewayType, element is ExclusiveGateway
                    ? DocumentationElements.KeyText(DocumentationElements.ExclusiveTypeKeys, (int)((ExclusiveGateway)element).ExclusiveType)
                    : DocumentationElements.KeyText(DocumentationElements.GatewayTypeKeys, (int)((Gateway)element).GatewayType));
            if (element is DataObject && !string.IsNullOrEmpty(((DataObject)element).State))
                add("State", ((DataObject)element).State);
            // Any condition type other than None and Default is shown as "Conditional".
            if (element is SequenceFlow && ((SequenceFlow)element).ConditionType != ConditionType.None)
                add("Condition", ((SequenceFlow)element).ConditionType == ConditionType.Default ? "Default" : "Conditional");

            // A null project simply adds no attachment rows.
            if (project != null)
            {
                // Each attachment gets its own row, all under the same label, showing the value's
                // Content.
                foreach (CustomPropertyValue value in ProjectElements.GetAttachments(project, element))
                    add(Messages.AttachmentsList, value.Content);
            }
        }

        #endregion

        #region Private methods

        private void add(string property, string value)
        {
            // A null value is shown as empty text.
            this.listView.Items.Add(new ListViewItem(new string[] { property, value ?? string.Empty }));
        }

        #endregion
    }
}
