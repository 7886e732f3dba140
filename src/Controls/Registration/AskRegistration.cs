/*
 * Builds the registration question as a control: a message label, three radio buttons and a
 * reminder drop-down, all at fixed positions. The radio buttons share this control as their
 * parent, so checking one clears the others. The drop-down is enabled only while "remind me later"
 * is checked. The caller reads the answer through RegisterType and, for a later reminder, through
 * RegisterReminderDate, which casts the drop-down's index to the enum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Registration
{
    /// <summary>
    /// Asks the user to register now, to enter the code of an earlier registration, or to be
    /// reminded later (tomorrow, next week or in a fortnight).
    /// </summary>
    public class AskRegistration : UserControl
    {
        #region Instance Variables

        private readonly RadioButton rbRegister;
        private readonly RadioButton rbValidate;
        private readonly RadioButton rbLater;
        private readonly ComboBox cbReminder;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the question with "register now" chosen and "tomorrow" as the reminder.
        /// </summary>
        public AskRegistration()
        {
            Label message = new Label();
            message.Text = "Register your copy of PrireNor Modeler to use support and templates.";
            message.Location = new Point(0, 0);
            message.Size = new Size(380, 34);

            // The tops step by 26 pixels (40, 66, 92), and the reminder drop-down sits at 91 so it
            // lines up with the third radio.
            this.rbRegister = createRadio("rbRegister", "Register now", 40);
            this.rbValidate = createRadio("rbValidate", "I have registered: enter my mail and code", 66);
            this.rbLater = createRadio("rbLater", "Remind me later:", 92);
            this.rbRegister.Checked = true;

            this.cbReminder = new ComboBox();
            this.cbReminder.Name = "cbReminder";
            this.cbReminder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbReminder.Items.AddRange(new object[] { "Tomorrow", "Next week", "In two weeks" });
            // The item order must match the member order of RegisterRemiderDate, because the index
            // is cast to the enum here and in RegisterReminderDate: index 0 "Tomorrow" is
            // Tomorrow, and index 2 "In two weeks" is FortNight.
            this.cbReminder.SelectedIndex = (int)RegisterRemiderDate.Tomorrow;
            this.cbReminder.Location = new Point(140, 91);
            this.cbReminder.Size = new Size(140, 21);
            // It starts disabled because rbRegister is checked. The handler only runs when
            // rbLater's check changes, so this starting state has to be set by hand.
            this.cbReminder.Enabled = false;
            this.rbLater.CheckedChanged += delegate(object sender, EventArgs e)
            {
                this.cbReminder.Enabled = this.rbLater.Checked;
            };

            this.Controls.AddRange(new Control[] { message, this.rbRegister, this.rbValidate, this.rbLater, this.cbReminder });
            this.Size = new Size(380, 120);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The chosen answer.
        /// </summary>
        public RegistrationType RegisterType
        {
            get
            {
                // Later is tested first. When neither rbLater nor rbValidate is checked, the
                // answer falls back to RegisterUser.
                if (this.rbLater.Checked)
                    return RegistrationType.Later;
                return this.rbValidate.Checked ? RegistrationType.ValidateUser : RegistrationType.RegisterUser;
            }
        }

        /// <summary>
        /// When to ask again, for <see cref="RegistrationType.Later"/>.
        /// </summary>
        public RegisterRemiderDate RegisterReminderDate
        {
            // This cast gives a value even when rbLater is not checked, so the result only means
            // something for Later.
            get { return (RegisterRemiderDate)this.cbReminder.SelectedIndex; }
        }

        #endregion

        #region Methods

        private static RadioButton createRadio(string name, string text, int top)
        {
            RadioButton radio = new RadioButton();
            radio.Name = name;
            radio.Text = text;
            radio.Location = new Point(0, top);
            radio.AutoSize = true;
            return radio;
        }

        #endregion
    }
}
