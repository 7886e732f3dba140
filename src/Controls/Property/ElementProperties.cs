/*
 * Shows one row per editable property of a model element or diagram and writes the rows back into
 * the same object. Setting Element stores the object, and build clears the control, adds a label
 * and an input for each property the element's kind has, and sizes the control to fit the rows.
 * Each input is kept in a field that stays null when the kind lacks that property. Reading Element
 * runs apply, which tests those fields for null to know which rows exist and writes their values
 * into the stored object. Drop-down lists hold Choice entries that pair a model value with its
 * shown text, so the chosen value is read back without parsing text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PrireNor.PM.BPMN;
using DataObject = PrireNor.PM.BPMN.DataObject;
using PrireNor.PM.BusinessEntities;
using PrireNor.PM.BusinessLogic;
using PrireNor.PM.Resources.General;
using PrireNor.PM.Resources.UI;

namespace PrireNor.PM.UI.Controls.Property
{
    /// <summary>
    /// The properties of an element or a diagram, edited on the copy given in
    /// <see cref="Element"/>: the name and what the element's kind holds (data object state,
    /// task type, loop type, transaction and ad hoc, event trigger or result, gateway type and
    /// marker, sequence flow condition). Reading <see cref="Element"/> writes the edited values
    /// into that copy and returns it.
    /// </summary>
    public class ElementProperties : UserControl
    {
        #region Constants

        /// <summary>
        /// Vertical distance between rows. The n-th row (counting from 0) starts at n * 30, and the
        /// control's height is the row count times this.
        /// </summary>
        private const int RowHeight = 30;
        /// <summary>
        /// Width of the caption column. Inputs start at this x, and labels are 5 pixels narrower so
        /// that they do not touch the inputs.
        /// </summary>
        private const int LabelWidth = 120;
        /// <summary>
        /// Total width of the control. Each input gets ControlWidth - LabelWidth = 240 pixels
        /// before anchoring stretches it.
        /// </summary>
        private const int ControlWidth = 360;

        #endregion

        #region Instance Variables

        /// <summary>
        /// The object being edited. It is stored as given, so apply writes into the caller's
        /// object, not into a copy made here.
        /// </summary>
        private object element;
        /// <summary>
        /// Number of rows added since the last build. addRow uses it for the next row's top, and
        /// build uses it for the control's height.
        /// </summary>
        private int rows;
        /// <summary>
        /// This and the following input fields are null when the current element has no such
        /// property. apply relies on that null to skip a property, and on a non-null field to cast
        /// the element to the matching type.
        /// </summary>
        private ComboBox nameComboBox;
        private TextBox stateTextBox;
        private ComboBox taskTypeComboBox;
        private ComboBox loopTypeComboBox;
        private CheckBox transactionCheckBox;
        private CheckBox adHocCheckBox;
        private ComboBox eventDetailComboBox;
        private ComboBox gatewayTypeComboBox;
        private CheckBox markerCheckBox;
        private ComboBox conditionComboBox;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the diagram the element belongs to (pool names are kept unique in it).
        /// </summary>
        public BusinessProcessDiagram Diagram { get; set; }

        /// <summary>
        /// Gets or sets the sub-process being edited on the canvas, if any.
        /// </summary>
        public EmbeddedSubProcess SubProcess { get; set; }

        /// <summary>
        /// Gets or sets the project; its participants are offered as pool and lane names.
        /// Set it before <see cref="Element"/>.
        /// </summary>
        public Project Project { get; set; }

        /// <summary>
        /// Gets the edited element with the values of the form written into it, or sets the
        /// element (a <see cref="GraphicalElement"/> or a <see cref="BusinessProcessDiagram"/>,
        /// normally a clone) and builds the form for its kind.
        /// </summary>
        public object Element
        {
            // Each read writes the form into the element again. Reading twice writes the same
            // values twice, so the caller sees the latest edits on every read.
            get
            {
                apply();
                return this.element;
            }
            set
            {
                // Setting the element rebuilds the whole form. Project must already be set,
                // because build reads its participants only at this point.
                this.element = value;
                build();
            }
        }

        #endregion

        #region Building

        private void build()
        {
            // Removes the previous element's rows, so that setting Element again does not stack
            // rows below the old ones.
            this.Controls.Clear();
            this.rows = 0;
            // The width is set before the rows are added, so that their anchors follow the dialog.
            this.Width = ControlWidth;
            // Every input field is reset before the rows are built. Otherwise a field from a
            // previously edited element of another kind would stay non-null, and apply would cast
            // the new element to the wrong type.
            this.nameComboBox = null;
            this.stateTextBox = null;
            this.taskTypeComboBox = null;
            this.loopTypeComboBox = null;
            this.transactionCheckBox = null;
            this.adHocCheckBox = null;
            this.eventDetailComboBox = null;
            this.gatewayTypeComboBox = null;
            this.markerCheckBox = null;
            this.conditionComboBox = null;

            BPMNElement bpmnElement = this.element as BPMNElement;
            if (bpmnElement != null)
            {
                this.nameComboBox = new ComboBox();
                this.nameComboBox.Name = "nameComboBox";
                this.nameComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                // Only pools and lanes offer the project's participants. DropDown style still lets
                // the user type any other name.
                if ((bpmnElement is Pool || bpmnElement is Lane) && this.Project != null)
                {
                    foreach (string participant in this.Project.Participants)
                        this.nameComboBox.Items.Add(participant);
                }
                // A null name is shown as an empty box. apply then writes back the trimmed text,
                // which can be empty for kinds other than diagram and pool.
                this.nameComboBox.Text = bpmnElement.Name ?? string.Empty;
                addRow("Name", this.nameComboBox);
            }

            DataObject dataObject = this.element as DataObject;
            if (dataObject != null)
            {
                this.stateTextBox = new TextBox();
                this.stateTextBox.Name = "stateTextBox";
                this.stateTextBox.Text = dataObject.State ?? string.Empty;
                addRow("State", this.stateTextBox);
            }

            Task task = this.element as Task;
            // Reference tasks get no task type row, so apply leaves their TaskType untouched.
            if (task != null && !(task is ReferenceTask))
            {
                this.taskTypeComboBox = createComboBox("taskTypeComboBox", task.TaskType,
                    TaskType.None, ShapeTypeStrings.Task_None, TaskType.Service, ShapeTypeStrings.Task_Service,
                    TaskType.Receive, ShapeTypeStrings.Task_Receive, TaskType.Send, ShapeTypeStrings.Task_Send,
                    TaskType.User, ShapeTypeStrings.Task_User, TaskType.Script, ShapeTypeStrings.Task_Script,
                    TaskType.Manual, ShapeTypeStrings.Task_Manual);
                addRow(MenuStrings.TaskType, this.taskTypeComboBox);
            }

            Activity activity = this.element as Activity;
            if (activity != null)
            {
                this.loopTypeComboBox = createComboBox("loopTypeComboBox", activity.LoopType,
                    LoopType.None, ShapeTypeStrings.NoneLoop, LoopType.Standard, ShapeTypeStrings.StandardLoop,
                    LoopType.MultiInstance, ShapeTypeStrings.MultiInstanceLoop);
                addRow(ShapeTypeStrings.LoopType, this.loopTypeComboBox);
            }

            SubProcess subProcess = this.element as SubProcess;
            if (subProcess != null)
            {
                this.transactionCheckBox = createCheckBox("transactionCheckBox", subProcess.IsATransaction);
                addRow(MenuStrings.IsATransaction, this.transactionCheckBox);
                // Only embedded sub-processes have the ad hoc flag. Other sub-processes get just
                // the transaction row.
                EmbeddedSubProcess embedded = subProcess as EmbeddedSubProcess;
                if (embedded != null)
                {
                    this.adHocCheckBox = createCheckBox("adHocCheckBox", embedded.AdHoc);
                    addRow(MenuStrings.IsAdHoc, this.adHocCheckBox);
                }
            }

            Event evt = this.element as Event;
            if (evt != null)
            {
                buildEventDetail(evt);
            }

            Gateway gateway = this.element as Gateway;
            // Exclusive gateways get no type row. Every data-based gateway gets the marker row
            // whether or not it had the type row.
            if (gateway != null && !(gateway is ExclusiveGateway))
            {
                this.gatewayTypeComboBox = createComboBox("gatewayTypeComboBox", gateway.GatewayType,
                    GatewayType.Inclusive, ShapeTypeStrings.Gateway_Inclusive, GatewayType.Complex, ShapeTypeStrings.Gateway_Complex,
                    GatewayType.Parallel, ShapeTypeStrings.Gateway_Parallell);
                addRow(MenuStrings.GatewayType, this.gatewayTypeComboBox);
            }
            DataBasedGateway dataBased = this.element as DataBasedGateway;
            if (dataBased != null)
            {
                this.markerCheckBox = createCheckBox("markerCheckBox", dataBased.MarkerVisible);
                addRow(MenuStrings.ShowMarker, this.markerCheckBox);
            }

            SequenceFlow sequenceFlow = this.element as SequenceFlow;
            if (sequenceFlow != null)
            {
                // The texts of this list are literal strings, unlike the other rows, which take
                // their texts from the resource classes.
                this.conditionComboBox = createComboBox("conditionComboBox", sequenceFlow.ConditionType,
                    ConditionType.None, "None", ConditionType.Conditional, "Conditional", ConditionType.Default, "Default");
                addRow("Condition", this.conditionComboBox);
            }

            // The height is at least one row. For example, an element with only a name row gets 30
            // pixels, and an object that is not a BPMN element gets 30 pixels with no rows.
            this.Size = new Size(ControlWidth, Math.Max(1, this.rows) * RowHeight);
        }

        /// <summary>
        /// The trigger (start, intermediate) or result (end) offered as the canvas menus do.
        /// </summary>
        private void buildEventDetail(Event evt)
        {
            // Each case of the switch picks the current detail, the list of details the kind
            // allows, and the caption. Only end events change the caption to Result.
            EventDetailType current;
            object[] choices;
            string caption = MenuStrings.Trigger;
            switch (evt.EventType)
            {
                case EventType.Start:
                    current = ((StartEvent)evt).Trigger.EventDetailType;
                    choices = new object[] {
                        EventDetailType.None, ShapeTypeStrings.Event_None, EventDetailType.Message, ShapeTypeStrings.Event_Message,
                        EventDetailType.Timer, ShapeTypeStrings.Event_Timer, EventDetailType.Conditional, ShapeTypeStrings.Event_Conditional,
                        EventDetailType.Signal, ShapeTypeStrings.Event_Signal, EventDetailType.Multiple, ShapeTypeStrings.Event_Multiple };
                    break;
                case EventType.Intermediate:
                    IntermediateEvent intermediate = (IntermediateEvent)evt;
                    current = intermediate.Trigger.EventDetailType;
                    // An attached intermediate event offers no None or Link, but does offer Error
                    // and Cancel. A free one offers None and Link, and neither Error nor Cancel.
                    if (intermediate.IsAttached)
                    {
                        choices = new object[] {
                            EventDetailType.Message, ShapeTypeStrings.Event_Message, EventDetailType.Timer, ShapeTypeStrings.Event_Timer,
                            EventDetailType.Error, ShapeTypeStrings.Event_Error, EventDetailType.Cancel, ShapeTypeStrings.Event_Cancel,
                            EventDetailType.Compensate, ShapeTypeStrings.Event_Compensate, EventDetailType.Conditional, ShapeTypeStrings.Event_Conditional,
                            EventDetailType.Signal, ShapeTypeStrings.Event_Signal, EventDetailType.Multiple, ShapeTypeStrings.Event_Multiple };
                    }
                    else
                    {
                        choices = new object[] {
                            EventDetailType.None, ShapeTypeStrings.Event_None, EventDetailType.Message, ShapeTypeStrings.Event_Message,
                            EventDetailType.Timer, ShapeTypeStrings.Event_Timer, EventDetailType.Compensate, ShapeTypeStrings.Event_Compensate,
                            EventDetailType.Conditional, ShapeTypeStrings.Event_Conditional, EventDetailType.Link, ShapeTypeStrings.Event_Link,
                            EventDetailType.Signal, ShapeTypeStrings.Event_Signal, EventDetailType.Multiple, ShapeTypeStrings.Event_Multiple };
                    }
                    break;
                default:
                    // Every event type other than start and intermediate is treated as an end
                    // event, whose detail is its Result rather than a Trigger.
                    current = ((EndEvent)evt).Result.EventDetailType;
                    caption = MenuStrings.Result;
                    choices = new object[] {
                        EventDetailType.None, ShapeTypeStrings.Event_None, EventDetailType.Message, ShapeTypeStrings.Event_Message,
                        EventDetailType.Error, ShapeTypeStrings.Event_Error, EventDetailType.Cancel, ShapeTypeStrings.Event_Cancel,
                        EventDetailType.Compensate, ShapeTypeStrings.Event_Compensate, EventDetailType.Signal, ShapeTypeStrings.Event_Signal,
                        EventDetailType.Terminate, ShapeTypeStrings.Event_Terminate, EventDetailType.Multiple, ShapeTypeStrings.Event_Multiple };
                    break;
            }
            this.eventDetailComboBox = createComboBox("eventDetailComboBox", current, choices);
            addRow(caption, this.eventDetailComboBox);
        }

        /// <summary>
        /// A drop-down list of (value, text) pairs with the current value chosen; a current value
        /// outside the list is added so that it is kept.
        /// </summary>
        private static ComboBox createComboBox(string name, object current, params object[] valuesAndTexts)
        {
            // DropDownList style stops free typing, so the selected item is always one of the
            // Choice entries. This is what lets selected cast SelectedItem safely.
            ComboBox comboBox = new ComboBox();
            comboBox.Name = name;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // Arguments are read in pairs: an even index holds the value and the next index holds
            // its text. Two values with their texts make four arguments.
            for (int i = 0; i < valuesAndTexts.Length; i += 2)
            {
                comboBox.Items.Add(new Choice(valuesAndTexts[i], (string)valuesAndTexts[i + 1]));
            }
            // For example, if a task's type is not among the seven offered, a Choice showing that
            // value's ToString text is appended and selected, so that apply writes the same value
            // back unchanged.
            if (indexOf(comboBox, current) < 0)
            {
                comboBox.Items.Add(new Choice(current, current.ToString()));
            }
            comboBox.SelectedIndex = indexOf(comboBox, current);
            return comboBox;
        }

        private static int indexOf(ComboBox comboBox, object value)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                // Equals on the boxed values matches only the same type and value. An enum value
                // of another enum type is never found, even when its number is the same.
                if (((Choice)comboBox.Items[i]).Value.Equals(value))
                    return i;
            }
            return -1;
        }

        private static CheckBox createCheckBox(string name, bool value)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.Checked = value;
            return checkBox;
        }

        private void addRow(string caption, Control control)
        {
            // Rows are laid out top to bottom. For the third row (rows = 2), top is 60, the label
            // sits at y 64 so its text lines up with the 24-pixel input, and the input runs from x
            // 120 to 360.
            int top = this.rows * RowHeight;
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(0, top + 4, LabelWidth - 5, 20);
            control.SetBounds(LabelWidth, top, ControlWidth - LabelWidth, 24);
            // Anchoring to the right lets the input widen with the control. This works because
            // build set the control's width before the rows were added.
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(label);
            this.Controls.Add(control);
            this.rows++;
        }

        #endregion

        #region Applying

        /// <summary>
        /// Writes the form's values into the element; only changed values are written, so the
        /// loop and event details the element holds stay when their type is kept.
        /// </summary>
        private void apply()
        {
            // Objects that are not BPMN elements get no rows, so they are returned without any
            // change.
            BPMNElement bpmnElement = this.element as BPMNElement;
            if (bpmnElement == null)
                return;

            // The name box exists whenever the element is a BPMN element, since build always adds
            // it first for such elements.
            applyName(bpmnElement, this.nameComboBox.Text.Trim());

            if (this.stateTextBox != null)
                ((DataObject)this.element).State = this.stateTextBox.Text.Trim();

            if (this.taskTypeComboBox != null)
                ((Task)this.element).TaskType = (TaskType)selected(this.taskTypeComboBox);

            if (this.loopTypeComboBox != null)
            {
                Activity activity = (Activity)this.element;
                LoopType loopType = (LoopType)selected(this.loopTypeComboBox);
                // Changing the loop type drops both loop detail objects, so no stale standard or
                // multi-instance settings remain. When the type is kept, they stay as they are.
                if (activity.LoopType != loopType)
                {
                    activity.LoopType = loopType;
                    activity.StandardLoop = null;
                    activity.MultiInstanceLoop = null;
                }
            }

            if (this.transactionCheckBox != null)
                ((SubProcess)this.element).IsATransaction = this.transactionCheckBox.Checked;
            if (this.adHocCheckBox != null)
                ((EmbeddedSubProcess)this.element).AdHoc = this.adHocCheckBox.Checked;

            if (this.eventDetailComboBox != null)
            {
                Event evt = (Event)this.element;
                EventDetailType detailType = (EventDetailType)selected(this.eventDetailComboBox);
                // SetEventDetails runs only on an actual change. This keeps the trigger or result
                // data the event holds when the user leaves the detail type as it was.
                if (currentDetail(evt) != detailType)
                    ElementFactory.GetElementFactory().SetEventDetails(evt, detailType);
            }

            if (this.gatewayTypeComboBox != null)
                ((Gateway)this.element).GatewayType = (GatewayType)selected(this.gatewayTypeComboBox);
            if (this.markerCheckBox != null)
                ((DataBasedGateway)this.element).MarkerVisible = this.markerCheckBox.Checked;

            if (this.conditionComboBox != null)
                ((SequenceFlow)this.element).ConditionType = (ConditionType)selected(this.conditionComboBox);
        }

        /// <summary>
        /// A diagram or pool keeps its name when the new one is blank, and a pool also when
        /// another pool of the diagram has that name.
        /// </summary>
        private void applyName(BPMNElement bpmnElement, string name)
        {
            // Only diagrams and pools guard their names. Lanes and all other elements take the
            // trimmed text as typed, even when it is empty.
            if (bpmnElement is BusinessProcessDiagram || bpmnElement is Pool)
            {
                if (name.Length == 0)
                    return;
                if (bpmnElement is Pool && this.Diagram != null)
                {
                    foreach (Pool pool in this.Diagram.Pools)
                    {
                        // The pool's own entry in the diagram is skipped by comparing Ids. The
                        // name match is ordinal, so it is case-sensitive: "Sales" blocks "Sales"
                        // but not "sales".
                        if (pool.Id != bpmnElement.Id && string.Equals(pool.Name, name, StringComparison.Ordinal))
                            return;
                    }
                }
            }
            // For a refused pool name, the function returns before this line, so the pool keeps
            // its old name without any message.
            bpmnElement.Name = name;
        }

        /// <summary>
        /// The detail is read the same way buildEventDetail reads it, so apply compares like with
        /// like. Anything other than a start or intermediate event is read as an end event's
        /// Result.
        /// </summary>
        private static EventDetailType currentDetail(Event evt)
        {
            if (evt is StartEvent)
                return ((StartEvent)evt).Trigger.EventDetailType;
            if (evt is IntermediateEvent)
                return ((IntermediateEvent)evt).Trigger.EventDetailType;
            return ((EndEvent)evt).Result.EventDetailType;
        }

        private static object selected(ComboBox comboBox)
        {
            // SelectedItem is always a Choice here, because createComboBox sets a selected index
            // and DropDownList allows only list entries.
            return ((Choice)comboBox.SelectedItem).Value;
        }

        #endregion

        #region Nested types

        /// <summary>
        /// An entry of a drop-down list: a model value and its text.
        /// </summary>
        private class Choice
        {
            public Choice(object value, string text)
            {
                this.Value = value;
                this.Text = text;
            }

            public object Value { get; private set; }

            public string Text { get; private set; }

            /// <summary>
            /// ComboBox shows an item's ToString when no display member is set, so the list shows
            /// the text while Value holds the model value.
            /// </summary>
            public override string ToString()
            {
                return this.Text;
            }
        }

        #endregion
    }
}
