using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrireNor.PM.UI.Controls.Common
{
    /// <summary>
    /// A modal progress window that runs <see cref="ProcessMethod"/> once it is shown, on the window's
    /// thread (the work may render controls), and closes when it ends. The method reports its steps
    /// through the <see cref="IProgressTracker"/> it is given; an exception it throws is kept in
    /// <see cref="Exception"/> with <see cref="Failed"/> set.
    /// </summary>
    public class ProgressForm : Form, IProgressTracker
    {
        #region Instance Variables

        private readonly Label progressLabel;
        private readonly ProgressBar progressBar;
        private int minimum;
        private int maximum = 100;
        private int value;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the window.
        /// </summary>
        public ProgressForm()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 76);

            this.progressLabel = new Label();
            this.progressLabel.SetBounds(12, 10, 336, 20);

            this.progressBar = new ProgressBar();
            this.progressBar.SetBounds(12, 38, 336, 23);

            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.progressBar);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The value at the start of the work.
        /// </summary>
        public int Minimun
        {
            get { return this.minimum; }
            set { this.minimum = value; }
        }

        /// <summary>
        /// The value at the end of the work.
        /// </summary>
        public int Maximun
        {
            get { return this.maximum; }
            set { this.maximum = value; }
        }

        /// <summary>
        /// The text shown above the bar (also the caption).
        /// </summary>
        public string ProgressText
        {
            get { return this.progressLabel.Text; }
            set
            {
                this.progressLabel.Text = value;
                this.Text = value;
            }
        }

        /// <summary>
        /// The work to run.
        /// </summary>
        public Action<IProgressTracker> ProcessMethod { get; set; }

        /// <summary>
        /// True when the work threw.
        /// </summary>
        public bool Failed { get; private set; }

        /// <summary>
        /// What the work threw, or null.
        /// </summary>
        public Exception Exception { get; private set; }

        int IProgressTracker.Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                showValue();
            }
        }

        #endregion

        #region Methods

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Started after the window has painted itself.
            BeginInvoke(new MethodInvoker(runProcess));
        }

        private void runProcess()
        {
            this.Failed = false;
            this.Exception = null;
            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = Math.Max(1, this.maximum - this.minimum);
            ((IProgressTracker)this).Value = this.minimum;

            try
            {
                if (this.ProcessMethod != null)
                    this.ProcessMethod(this);
            }
            catch (Exception e)
            {
                this.Failed = true;
                this.Exception = e;
            }

            this.DialogResult = this.Failed ? DialogResult.Abort : DialogResult.OK;
        }

        private void showValue()
        {
            int position = Math.Min(Math.Max(this.value - this.minimum, 0), this.progressBar.Maximum);
            this.progressBar.Value = position;
            // The work holds the window's thread: pending paints are let through at each step.
            Application.DoEvents();
        }

        #endregion
    }
}
